/*
 * Prism event with a bare string payload; subscribers receive no other data with it.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ApplicationWaitStarted : CompositePresentationEvent<String>
    {
        public ApplicationWaitStarted() {}
    }
}
