/*
 * Defines two Prism events. One carries the details for an LTL pickup: shipment, date, ready and
 * close times, and contact data. The other carries back a reply message with a success flag.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class CreateLTLPickupEvent : CompositePresentationEvent<CreateLTLPickupEventPayload>
    {
    }

    public class CreateLTLPickupReplyEvent : CompositePresentationEvent<CreateLTLPickupReplyPayload>
    {
    }

    public class CreateLTLPickupEventPayload
    {
        public Shipment Shipment { get; set; }
        public string Remarks { get; set; }
        public DateTime PickupDate { get; set; }
        public Time ReadyTime { get; set; }
        public Time CloseTime { get; set; }
        public string ContactName { get; set; }
        public string Email { get; set; }
        public Phone PhoneNumber { get; set; }

        public CreateLTLPickupEventPayload()
        {
            // Left null, so the publisher has to supply the shipment.
            Shipment = null;
            Remarks = "";
            PickupDate = DateTime.Now.Date;
            // Calls the parameterless Time constructor, so both times start at 08:00 AM until they
            // are set.
            ReadyTime = new Time();
            CloseTime = new Time();
            ContactName = "";
            Email = "";
            PhoneNumber = new Phone();
        }
    }

    public class CreateLTLPickupReplyPayload
    {
        public string Message { get; set; }
        public bool Status { get; set; }

        public CreateLTLPickupReplyPayload()
        {
            Message = "";
            // Status stays false until a reply marks success.
            Status = false;
        }
    }
}
