/*
 * View contract for the modify import records popup, adding DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IModifyImportRecordsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
