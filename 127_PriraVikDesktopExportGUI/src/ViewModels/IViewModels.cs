using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Export.GUI.ViewModels
{
    /// <summary>The export wizard popup, as the module registers it.</summary>
    public interface IExportWizardPopupViewModel : IViewModel { }

    /// <summary>The export mapping editor, as the module registers it.</summary>
    public interface IEditMappingPopupViewModel : IViewModel { }
}
