/*
 * Prism event whose payload is a single int.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class TemplateShipEvent : CompositePresentationEvent<int>
    {

    }
}
