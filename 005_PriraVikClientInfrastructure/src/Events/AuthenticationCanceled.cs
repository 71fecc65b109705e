/*
 * Prism event carrying a single string payload, obtained by type from the event aggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class AuthenticationCanceled : CompositePresentationEvent<String> 
		{
        public AuthenticationCanceled() {}
    }
}
