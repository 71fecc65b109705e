/*
 * Prism event whose subscribers receive only a string payload.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class ExitApplicationNotification : CompositePresentationEvent<String> 
		{
        public ExitApplicationNotification() {}
    }
}
