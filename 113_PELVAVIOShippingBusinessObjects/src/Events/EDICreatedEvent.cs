/*
 * Prism event whose payload pairs an EDI record string with a Shipment; both properties start
 * null.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class EDICreatedEvent : CompositePresentationEvent<EDICreatedPayload> { }

    public class EDICreatedPayload
    {
        public string EDIRecord { get; set; }
        public Shipment Shipment { get; set; }
    }
}
