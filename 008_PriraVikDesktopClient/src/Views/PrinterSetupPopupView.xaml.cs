/*
 * Code-behind for a popup that builds its XAML-defined content and keeps its view model as the
 * data context used by its bindings.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for PrinterSetupPopupView.xaml
    /// </summary>
    public partial class PrinterSetupPopupView : IPrinterSetupPopupView
    {
        public PrinterSetupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws if the data context is not an IViewModel, and null is returned
            // unchanged.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
