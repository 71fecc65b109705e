/*
 * Declares the Prism events for a CIC login: a request, its processed result, and a cancel that
 * carries a string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CICLoginCancel : CompositePresentationEvent<string>
    {
    }

    public class CICLoginProcessedEvent : CompositePresentationEvent<CICLoginPayload>
    {
    }

    public class CICLoginRequestedEvent : CompositePresentationEvent<CICLoginRequestPayload>
    {
    }

    
}
