using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Provider.Oracle.ViewModels
{
    /// <summary>
    /// The view model the module registers for the Oracle connection settings popup.
    /// </summary>
    public interface IConnectionSettingsPopupViewModel : IViewModel
    {
    }
}
