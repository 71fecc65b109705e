/*
 * Prism event carrying only a string payload to subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
		{
	public class ModuleUpdateEvent : CompositePresentationEvent<String>
		{
		public ModuleUpdateEvent() {}
		}
}
