/*
 * Code-behind for a WPF popup user control for integration settings, pairing its XAML with a view
 * model held in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    public partial class CallCSharpIntegrationSettingsPopupView : UserControl, ICallCSharpIntegrationSettingsPopupView
    {
        public CallCSharpIntegrationSettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Assigning a view model replaces the DataContext, so every binding in the XAML
            // resolves against it.
            set { this.DataContext = value; }
        }
    }
}
