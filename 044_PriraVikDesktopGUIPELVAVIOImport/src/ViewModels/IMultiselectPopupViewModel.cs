using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels
{
    /// <summary>
    /// The view model of the migration's import popup, as the module registers it.
    /// </summary>
    public interface IMultiselectPopupViewModel : IViewModel
    {
    }
}
