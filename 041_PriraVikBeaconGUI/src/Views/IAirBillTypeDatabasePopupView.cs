/*
 * View contract for the air bill type database popup, adding DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IAirBillTypeDatabasePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
