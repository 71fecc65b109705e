/*
 * Extends IView with a readable and settable integer DisplayIndex for this popup.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ODBCDatabase.Views
{
    public interface IODBCDSNPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
