using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ExcelOLEDB.ViewModels
{
    /// <summary>
    /// The view model registered for the Excel OLE DB setup popup.
    /// </summary>
    public interface IExcelOLEDBSetupPopupViewModel : IViewModel
    {
    }
}
