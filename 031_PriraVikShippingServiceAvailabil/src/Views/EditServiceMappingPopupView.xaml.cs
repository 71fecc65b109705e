/*
 * Code-behind for a XAML UserControl: apart from loading the markup, it only maps the view model
 * and a display index onto the control.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditServiceMappingPopupView.xaml
    /// </summary>
    public partial class EditServiceMappingPopupView : UserControl, IEditServiceMappingPopupView
    {
        public EditServiceMappingPopupView()
        {
            // Must run before any code touches elements named in the XAML.
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
