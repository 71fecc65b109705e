/*
 * Extends the IView contract for the setup popup with a readable and writable integer
 * DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Views
{
    public interface IExcelOLEDBSetupPopupView : IView
    {
        int DisplayIndex { get; set; } 
    }
}
