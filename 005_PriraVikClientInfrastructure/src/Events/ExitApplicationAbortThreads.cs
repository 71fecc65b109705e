/*
 * Prism event carrying only a string payload, fetched by type from the aggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class ExitApplicationAbortThreads : CompositePresentationEvent<String> 
		{
        public ExitApplicationAbortThreads() {}
    }
}
