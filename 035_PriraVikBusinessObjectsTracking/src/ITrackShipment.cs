/*
 * Declares Track, which takes one TrackRequest with the shared service parameters and returns a
 * list of TrackReply objects rather than a single reply.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using System.Collections.Generic;
namespace PriraVik.BusinessObjects.Tracking
{
    public interface ITrackShipment
    {
        List<TrackReply> Track(TrackRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");
    }
}
