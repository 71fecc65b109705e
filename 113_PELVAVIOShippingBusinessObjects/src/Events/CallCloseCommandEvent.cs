/*
 * Prism event type whose subscribers receive a single string payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class CallCloseCommandEvent : CompositePresentationEvent<string>
    {
	
    }
}
