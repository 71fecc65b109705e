/*
 * Stores the event aggregator, Unity container and logger given to the constructor, and defines
 * four fully qualified type names as strings for batch request and rating input models.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Xml.Serialization;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    public partial class CreateBatchProfile
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        /// <summary>
        /// These are namespace-qualified type names, so they match only the full name and not the
        /// short class name.
        /// </summary>
        private const string _BatchTrackRequestType = "PriraVik.Desktop.Tracking.Models.BatchTrackRequest";
        private const string _BatchRateTransitType = "PriraVik.Rating.BusinessObjects.Models.BatchInputLite";
        private const string _BatchTrackByReferenceType = "PriraVik.Desktop.Tracking.Models.BatchTrackByReferneceRequest";
        private const string _BatchTrackSPODType = "PriraVik.Desktop.Tracking.Models.BatchSPODRequest";

        /// <summary>
        /// Each argument is stored without a null check.
        /// </summary>
        public CreateBatchProfile(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }
    }
}
