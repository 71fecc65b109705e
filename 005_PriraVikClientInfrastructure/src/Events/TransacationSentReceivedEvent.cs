/*
 * Prism event whose subscribers receive a TransactionEventArgs payload.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class TransacationSentReceivedEvent : CompositePresentationEvent<TransactionEventArgs>
	{
		public TransacationSentReceivedEvent()
		{
		}
	}
}
