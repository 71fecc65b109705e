/*
 * Prism event whose subscribers receive a BatchRequestEvent payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class ViewBatchOptionsRequested : CompositePresentationEvent<BatchRequestEvent> 
		{
        public ViewBatchOptionsRequested() {}
    }
}
