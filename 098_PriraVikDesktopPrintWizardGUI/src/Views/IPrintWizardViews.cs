// The view contracts the print wizard's view models take (the
// mapping view's name is the one its view model uses).
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.PrintWizard.GUI.Views
{
    public interface IExportWizardPopupView : IView { }

    public interface IEditMappingPopupViewPopupView : IView { }

    public interface IBarcodePopupView : IView { }
}
