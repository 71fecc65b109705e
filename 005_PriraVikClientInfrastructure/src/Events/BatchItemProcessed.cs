/*
 * Prism event that hands each subscriber a BatchReply from the client BatchService namespace.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.BatchService;

namespace PriraVik.Client.Infrastructure.Events

	{
    public class BatchItemProcessed : CompositePresentationEvent<BatchReply> 
		{
        public BatchItemProcessed() {}
    }
}
