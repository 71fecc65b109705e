/*
 * View contract for the edit shipment popup, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IEditShipmentPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
