/*
 * Prism composite event whose payload is a single int value.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Integration.Business.Events
{
    public class IntegrationCreatedEvent : CompositePresentationEvent<int>
    {
    }

}
