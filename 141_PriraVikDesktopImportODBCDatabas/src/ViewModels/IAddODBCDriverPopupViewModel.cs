using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    /// <summary>
    /// The view model the module registers for the AddODBCDriver popup.
    /// </summary>
    public interface IAddODBCDriverPopupViewModel : IViewModel
    {
    }
}
