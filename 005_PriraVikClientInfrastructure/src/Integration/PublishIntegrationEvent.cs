/*
 * Prism event type that delivers a PublishIntegrationEventPayload to its subscribers through the
 * event aggregator.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class PublishIntegrationEvent : CompositePresentationEvent<PublishIntegrationEventPayload>
    {
       
    }
}
