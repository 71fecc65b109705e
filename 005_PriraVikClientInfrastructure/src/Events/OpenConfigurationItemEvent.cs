/*
 * Prism event with only a string payload.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class OpenConfigurationItemEvent : CompositePresentationEvent<String>
	{
		public OpenConfigurationItemEvent()
		{
		}
	}
}
