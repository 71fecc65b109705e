/*
 * Keeps no field for the view model: it lives in DataContext, so setting ViewModel and setting
 * DataContext are one operation.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditSpecialServiceConstraintsPopupView.xaml
    /// </summary>
    public partial class EditSpecialServiceConstraintsPopupView : UserControl, IEditSpecialServiceConstraintsPopupView
    {
        public EditSpecialServiceConstraintsPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Throws if DataContext holds a non-IViewModel object; null returns null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
