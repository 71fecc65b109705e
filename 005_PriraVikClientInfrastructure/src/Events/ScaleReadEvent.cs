/*
 * Prism event handing subscribers a ScaleResults payload from the client Services namespace.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class ScaleReadEvent : CompositePresentationEvent<ScaleResults> 
		{
        public ScaleReadEvent() { }
		}
}
