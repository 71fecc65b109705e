/*
 * Prism event carrying only a string payload to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
	public class OpenPopupViewByViewModelNameEvent : CompositePresentationEvent<string>
	{
		public OpenPopupViewByViewModelNameEvent()
		{
		}
	}
}
