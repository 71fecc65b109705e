// The view model interfaces that this module's view models
// implement and that its bootstrapper registers them under.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public interface ICSharpScriptPopupViewModel : IViewModel { }
    public interface IColumnSelectionPopupViewModel : IViewModel { }
    public interface IIntegrationMainPopupViewModel : IViewModel { }
    public interface ISelectImportGroupPopupViewModel : IViewModel { }
}
