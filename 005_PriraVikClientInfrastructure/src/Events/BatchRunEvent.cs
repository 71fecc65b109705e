/*
 * Prism event whose subscribers receive a BatchRunEventArgs payload.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class BatchRunEvent : CompositePresentationEvent<BatchRunEventArgs>
	{
		public BatchRunEvent()
		{
		}
	}
}
