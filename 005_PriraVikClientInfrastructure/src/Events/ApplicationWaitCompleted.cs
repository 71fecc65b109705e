/*
 * Prism event whose only payload is a string, published and subscribed through the aggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ApplicationWaitCompleted : CompositePresentationEvent<String>
    {
        public ApplicationWaitCompleted() {}
    }
}
