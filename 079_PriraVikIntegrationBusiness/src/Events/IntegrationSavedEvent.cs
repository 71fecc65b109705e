/*
 * Declares two Prism events: one carries a payload with a save time and an integration ID, the
 * other carries a string for saved mappings.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Integration.Business.Events
{
    public class IntegrationSavedEvent : CompositePresentationEvent<IntegrationSavedPayload>
    {
    }

    public class IntegrationMappingSaved : CompositePresentationEvent<string>
    {
    }

    public class IntegrationSavedPayload
    {
        public DateTime SaveTime { get; set; }
        public int IntegrationID { get; set; }

        public IntegrationSavedPayload()
        {
            // The local time is stamped when the payload is constructed, not when the event is
            // published.
            this.SaveTime = DateTime.Now;
            this.IntegrationID = -5;
        }

    }
}
