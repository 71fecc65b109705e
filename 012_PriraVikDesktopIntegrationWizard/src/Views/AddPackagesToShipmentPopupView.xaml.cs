/*
 * Code-behind for a WPF popup user control that adds packages to a shipment; it loads its XAML and
 * exposes its DataContext as the view model.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    /// <summary>
    /// Interaction logic for AddPackagesToShipmentPopupView.xaml
    /// </summary>
    public partial class AddPackagesToShipmentPopupView : UserControl, IAddPackagesToShipmentPopupView
    {
        public AddPackagesToShipmentPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A DataContext that is not an IViewModel makes this cast throw InvalidCastException,
            // while null is returned as null.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
