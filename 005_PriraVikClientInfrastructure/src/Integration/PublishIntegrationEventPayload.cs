/*
 * Payload for PublishIntegrationEvent: an event ID string, a Handled flag that starts false, and
 * optional extra data that starts null.
 */
using System;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class PublishIntegrationEventPayload
    {
        public string EventID { get; set; }

        public Boolean Handled { get; set; }

        public object AdditionalData { get; set; }

        public PublishIntegrationEventPayload()
        {
            this.EventID = "";
            this.Handled = false;
            this.AdditionalData = null;
        }
    }
}
