/*
 * Shipment tracking numbers view contract: IView plus a settable DisplayIndex integer.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
    public interface IShipmentTrackingNumbersView : IView
    {
        int DisplayIndex { get; set; }
    }
}
