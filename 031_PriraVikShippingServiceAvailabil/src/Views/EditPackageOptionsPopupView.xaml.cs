/*
 * Loads its XAML at construction and routes the view model through DataContext, which child
 * elements inherit for their bindings.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditPackageOptionsPopupView.xaml
    /// </summary>
    public partial class EditPackageOptionsPopupView : UserControl, IEditPackageOptionsPopupView
    {
        public EditPackageOptionsPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A null DataContext yields null here; a non-IViewModel value throws on the cast.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
