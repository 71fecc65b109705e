using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Export.GUI.Views
{
    /// <summary>The export wizard popup's view, as the module registers it.</summary>
    public interface IExportWizardPopupView : IView { }

    /// <summary>The export mapping editor's view, as the module registers it.</summary>
    public interface IEditMappingPopupViewPopupView : IView { }
}
