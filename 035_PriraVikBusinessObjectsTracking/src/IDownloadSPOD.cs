/*
 * Declares one Download call that maps an SPODRequest to an SPODReply, given injected services,
 * WSSettings and an optional JobGUID that defaults to empty.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.BusinessObjects.Tracking
{
    public interface IDownloadSPOD
    {
        SPODReply Download(SPODRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID ="" );
    }
}
