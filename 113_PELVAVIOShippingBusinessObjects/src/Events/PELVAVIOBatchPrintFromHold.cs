/*
 * Prism event carrying a list of Shipment items; the payload constructor creates an empty list so
 * publishers can add to Items directly.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOBatchPrintFromHold : CompositePresentationEvent<PELVAVIOBatchPrintFromHoldPayload> { }

    public class PELVAVIOBatchPrintFromHoldPayload
    {
        public System.Collections.Generic.List<Shipment> Items { get; set; }

        public PELVAVIOBatchPrintFromHoldPayload()
	    {
            Items = new System.Collections.Generic.List<Shipment>();
	    }
    }
}
