/*
 * Prism event carrying an OpenStatusEvent payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class StatusDialogOpen : CompositePresentationEvent<OpenStatusEvent> 
		{
        public StatusDialogOpen() {}
		}
}
