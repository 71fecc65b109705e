using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQLCompact.ViewModels
{
    /// <summary>
    /// The view model the module registers for the SQL Compact setup popup.
    /// </summary>
    public interface ISQLCompactSetupViewModel : IViewModel
    {
    }
}
