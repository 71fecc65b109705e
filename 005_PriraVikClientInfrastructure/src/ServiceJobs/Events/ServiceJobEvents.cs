using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Events
{
    /// <summary>
    /// The list of service jobs changed; the payload is the ID of the job added, changed or
    /// deleted.
    /// </summary>
    public class JobListUpdated : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// A line of a service job's log, for the screens that show a running job.
    /// </summary>
    public class ServiceLogMessage : CompositePresentationEvent<string>
    {
    }
}
