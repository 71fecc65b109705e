/*
 * Rerate setup popup contract adding a read-write DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    public interface IRerateActionSetupPopupView : IView
    {
        int DisplayIndex { get;  set;}

    }
}
