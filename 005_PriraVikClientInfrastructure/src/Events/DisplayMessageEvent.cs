/*
 * Prism event whose subscribers receive a Message object as payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class DisplayMessageEvent : CompositePresentationEvent<Message>
		{
        public DisplayMessageEvent() {	}
    }
}
