using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    /// <summary>
    /// The view model the module registers for the ODBCDSN popup.
    /// </summary>
    public interface IODBCDSNPopupViewModel : IViewModel
    {
    }
}
