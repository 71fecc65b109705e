using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    /// <summary>
    /// Published with the address item after it has been updated.
    /// </summary>
    public class PELVAVIOAddressUpdatedEvent : CompositePresentationEvent<PELVAVIOAddressItem> { }
}
