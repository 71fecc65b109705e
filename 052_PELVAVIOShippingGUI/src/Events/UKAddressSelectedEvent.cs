/*
 * Prism event whose payload is one UKAddress object.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UKAddressSelectedEvent : CompositePresentationEvent<UKAddress>
    {

    }
}
