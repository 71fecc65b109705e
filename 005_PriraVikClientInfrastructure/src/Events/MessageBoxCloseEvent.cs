/*
 * Prism event whose subscribers receive a single string payload.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
	public class MessageBoxCloseEvent : CompositePresentationEvent<string>
	{
		public MessageBoxCloseEvent()
		{
		}
	}
}
