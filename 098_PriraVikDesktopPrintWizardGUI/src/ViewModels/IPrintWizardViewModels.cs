// The view-model contracts of the print wizard's three popups.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels
{
    public interface IExportWizardPopupViewModel : IViewModel { }

    public interface IEditMappingPopupViewModel : IViewModel { }

    public interface IBarcodePopupViewModel : IViewModel { }
}
