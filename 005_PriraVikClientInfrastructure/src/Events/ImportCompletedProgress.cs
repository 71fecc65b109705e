/*
 * Prism event carrying an ImportCompletePayload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class ImportCompletedProgress : CompositePresentationEvent<ImportCompletePayload>
	{
		public ImportCompletedProgress()
		{
		}
	}
}
