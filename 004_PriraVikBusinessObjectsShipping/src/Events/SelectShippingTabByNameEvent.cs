/*
 * Declares a Prism event whose payload is a TabNames value.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class SelectShippingTabByNameEvent : CompositePresentationEvent<TabNames>
    {
    }
}
