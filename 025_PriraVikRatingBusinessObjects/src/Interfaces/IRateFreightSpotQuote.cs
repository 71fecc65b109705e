/*
 * Contract for turning a LORLEBEXRateRequest into a LORLEBEXRateReply; the Unity container, logger
 * and event aggregator arrive as arguments on each call.
 */
using Unity;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Rating.BusinessObjects.Interfaces;

public interface IRateFreightSpotQuote
{
    LORLEBEXRateReply Rate(LORLEBEXRateRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator);
}
