/*
 * Extends IView for the preassigned tracking number popup with a DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
    public interface IPreassignedTrackingNumberPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
