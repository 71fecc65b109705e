using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Before deleting a label from the bucket table we send the info to whoever is listening.
    /// </summary>
    public class BeforeDeleteEmailLabelEvent : CompositePresentationEvent<BeforeDeleteEmailLabelPayload>
    {
    }

    /// <summary>
    /// Continue starts as true, so the delete proceeds unless a subscriber sets it to false.
    /// </summary>
    public class BeforeDeleteEmailLabelPayload
    {
        public string TrackingNumber { get; set; }
        public ServiceType Service { get; set; }
        public bool Continue { get; set; }

        public BeforeDeleteEmailLabelPayload()
        {
            this.TrackingNumber = "";
            this.Service = ServiceType.NONE;
            this.Continue = true;
        }
    }
}
