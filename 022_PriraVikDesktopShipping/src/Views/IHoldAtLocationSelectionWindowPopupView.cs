/*
 * Extends IView for the hold-at-location selection popup with a DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
    public interface IHoldAtLocationSelectionWindowPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
