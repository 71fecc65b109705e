/*
 * Declares a Prism event whose subscribers receive a true or false payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class ToggleShowDebugEvent : CompositePresentationEvent<bool>
    {
    }
}
