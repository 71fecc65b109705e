/*
 * Prism event with a single string payload, fetched by type.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ModuleLoadedEvent : CompositePresentationEvent<String>
    {
        public ModuleLoadedEvent() {}
    }
}
