/*
 * Defines a Prism event whose payload pairs a Sender with a meter number.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class ChildMeterCreated : CompositePresentationEvent<ChildMeterCreatedPayload>
    {
    }

    public class ChildMeterCreatedPayload
    {
        public Sender Sender { get; set; }
        public string MeterNumber { get; set; }

        public ChildMeterCreatedPayload()
        {
            // Both start non-null, so subscribers can read them without null checks.
            Sender = new Sender();
            MeterNumber = "";
        }
    }
}
