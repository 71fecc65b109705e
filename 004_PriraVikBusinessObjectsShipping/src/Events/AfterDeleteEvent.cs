using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Published to tell the object listening for this event that the delete was completed;
    /// </summary>
    public class AfterDeleteEvent : CompositePresentationEvent<AfterDeleteEventPayload>
    {
    }

    public class AfterDeleteEventPayload
    {
        public DeleteReply Reply { get; set; }
        public DeleteShipment DeleteShipment { get; set; }

        /// <summary>
        /// Both values start as null, so subscribers must check them before use.
        /// </summary>
        public AfterDeleteEventPayload()
        {
            this.Reply = null;
            this.DeleteShipment = null;
        }
    }

}
