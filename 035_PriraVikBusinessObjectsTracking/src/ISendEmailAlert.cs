/*
 * Declares Notify, which takes a TrackingNotification plus container, logger, event aggregator and
 * WSSettings and returns a TrackingNotificationReply. JobGUID defaults to empty.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.BusinessObjects.Tracking
{
    public interface ISendEmailAlert
    {
       TrackingNotificationReply Notify(TrackingNotification r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");
    }
}
