/*
 * Prism event with a string payload and no other data.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class BatchStarted : CompositePresentationEvent<String> 
		{
        public BatchStarted() {}
    }
}
