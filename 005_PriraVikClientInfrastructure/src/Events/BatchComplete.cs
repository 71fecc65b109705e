/*
 * Prism event carrying a BatchCompleteEventArgs payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
	{
    public class BatchComplete : CompositePresentationEvent<BatchCompleteEventArgs> 
		{
        public BatchComplete() {}
    }
}
