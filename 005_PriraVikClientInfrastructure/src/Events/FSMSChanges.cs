/*
 * Declares four Prism events, each with a string payload: reloading the FSMS server list, viewing
 * it, setting a default, and attempting failover.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class FSMSServerListReloadEvent : CompositePresentationEvent<string>
    {   
    }

    public class FSMSServerLoadListViewerEvent : CompositePresentationEvent<string>
    {
    }

    public class FSMSServerSetDefaultEvent : CompositePresentationEvent<string>
    {
    }

    public class FSMSServerAttemptFailover : CompositePresentationEvent<string>
    {
    }
}
