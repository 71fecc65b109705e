/*
 * Prism event type carrying a PELVAVIOAddressItem as its payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOAddressAddedEvent : CompositePresentationEvent<PELVAVIOAddressItem> { }
}
