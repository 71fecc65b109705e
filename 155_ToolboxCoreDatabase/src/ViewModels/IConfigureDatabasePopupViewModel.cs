using PriraVik.Client.Infrastructure;

namespace ToolboxCoreDatabase.ViewModels
{
    /// <summary>
    /// The view model the module registers for the "Configure Toolbox Connection" popup.
    /// </summary>
    public interface IConfigureDatabasePopupViewModel : IViewModel
    {
    }
}
