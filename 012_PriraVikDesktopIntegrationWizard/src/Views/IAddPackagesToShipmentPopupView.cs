/*
 * Popup view contract adding a read-write DisplayIndex to the base IView.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    public interface IAddPackagesToShipmentPopupView : IView
    {
        int DisplayIndex { get;  set;}

    }
}
