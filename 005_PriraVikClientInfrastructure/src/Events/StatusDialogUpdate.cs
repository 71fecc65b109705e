/*
 * Prism event whose subscribers receive a StatusUpdateMessage.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class StatusDialogUpdate : CompositePresentationEvent<StatusUpdateMessage>
		{
		public StatusDialogUpdate() {}
	    }
}
