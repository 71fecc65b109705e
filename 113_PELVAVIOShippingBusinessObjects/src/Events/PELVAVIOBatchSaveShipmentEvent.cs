/*
 * Prism event type carrying a PELVAVIOBatchSaveShipmentPayload as its payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOBatchSaveShipmentEvent : CompositePresentationEvent<PELVAVIOBatchSaveShipmentPayload> { }
}
