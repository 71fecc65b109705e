/*
 * Code-behind for a popup that builds its XAML content and exposes the data context as its view
 * model so the XAML bindings read from it.
 */
namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for IntegrationScriptPopupView.xaml
    /// </summary>
    public partial class IntegrationScriptPopupView : IIntegrationScriptPopupView
    {
        public IntegrationScriptPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws if the data context is not an IViewModel, and null passes through
            // unchanged.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
