/*
 * Prism event with a single string payload, obtained through the event aggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class ExitRestartApplication : CompositePresentationEvent<String> 
		{
        public ExitRestartApplication() {}
    }
}
