using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQL.ViewModels
{
    /// <summary>
    /// The view model the module registers for the SQL Server setup popup.
    /// </summary>
    public interface ISQLServerSetupViewModel : IViewModel
    {
    }
}
