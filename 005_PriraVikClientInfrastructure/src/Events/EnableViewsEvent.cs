/*
 * Prism event with a plain string payload to subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class EnableViewsEvent : CompositePresentationEvent<String>
    {
        public EnableViewsEvent() {}
    }
}
