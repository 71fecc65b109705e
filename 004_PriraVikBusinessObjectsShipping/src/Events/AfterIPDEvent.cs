using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Published to tell the object listening for this event that the create call was completed;
    /// </summary>
    public class AfterIPDCreateEvent : CompositePresentationEvent<AfterIPDCreatePayload>
    {
    }

    /// <summary>
    /// Published to tell the object listening for this event that the confirm call was completed;
    /// </summary>
    public class AfterIPDConfirmEvent : CompositePresentationEvent<AfterIPDConfirmPayload>
    {
    }

    /// <summary>
    /// Published to tell the object listening for this event that the database has been updated;
    /// </summary>
    public class AfterIPDDatabaseEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Published to tell the object listening for this event that the delete was completed;
    /// </summary>
    public class AfterDeleteIPDEvent : CompositePresentationEvent<DeleteIPDPayload>
    {
    }

    /// <summary>
    /// Reply starts as null until the delete result is set.
    /// </summary>
    public class DeleteIPDPayload
    {
        public IPDReply Reply { get; set; }

        public DeleteIPDPayload()
        {
            this.Reply = null;
        }
    }


    /// <summary>
    /// Reply starts as null until the create result is set.
    /// </summary>
    public class AfterIPDCreatePayload
    {
        public IPDReply Reply { get; set; }

        public AfterIPDCreatePayload()
        {
            this.Reply = null;
        }
    }


    /// <summary>
    /// Reply starts as null until the confirm result is set.
    /// </summary>
    public class AfterIPDConfirmPayload
    {
        public IPDReply Reply { get; set; }

        public AfterIPDConfirmPayload()
        {
            this.Reply = null;
        }
    }
}
