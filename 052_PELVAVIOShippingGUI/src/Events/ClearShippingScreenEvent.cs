/*
 * Prism event with a string payload; subscribers receive whatever text the publisher passes.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class ClearShippingScreenEvent : CompositePresentationEvent<string>
    {
    }
}
