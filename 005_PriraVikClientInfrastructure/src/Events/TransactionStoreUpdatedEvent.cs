/*
 * Prism event carrying only a string payload, fetched by type.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class TransactionStoreUpdatedEvent : CompositePresentationEvent<String>
	{
		public TransactionStoreUpdatedEvent()
		{
		}
	}
}
