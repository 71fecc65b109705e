/*
 * Declares the Prism events for a web repository download: a cancel request carrying the
 * DownloadFile, progress updates, and completion and error notices. The completion and error
 * events share one argument type.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Client.Infrastructure.Events
{
    public class WebRepositoryAsyncCancelDownloadEvent : CompositePresentationEvent<DownloadFile>
    {
    }

    public class WebRepositoryAsyncProgressUpdateEvent : CompositePresentationEvent<AsyncProgressUpdateWebRepositoryEventArgs>
    {
    }

    public class WebRepositoryAsyncCompletedDownloadEvent
          : CompositePresentationEvent<AsyncCompletedWebRepositoryEventArgs>
    {
    }

    public class WebRepositoryAsyncErrorDownloadEvent
          : CompositePresentationEvent<AsyncCompletedWebRepositoryEventArgs>
    {
    }
}
