/*
 * Code-behind for a WPF rerate-action setup popup, storing its view model in DataContext for the
 * XAML bindings.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    public partial class RerateActionSetupPopupView : UserControl, IRerateActionSetupPopupView
    {
        public RerateActionSetupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A DataContext that does not implement IViewModel makes this getter throw
            // InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
