using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.RateValidation.Models;
using Unity;
using System;

namespace PriraVik.Desktop.RateValidation.Services
{
    public static class RegisterBatch
    {
        /// <summary>
        /// Registers the single-rate batch provider with the integration service, so
        /// IIntegrationService must already be resolvable from the container.
        /// </summary>
        public static void RegisterBatches(IUnityContainer _container)
        {
            Console.WriteLine("RVA: Register Batch Providers");
            IIntegrationService _integrationService = _container.Resolve<IIntegrationService>();

            // False here makes the batch run without spawning threads or timers.
            Boolean ThreadAndPop = false; // A batch option that spawns threads/timers to do the work Single Rate

            IntegrationServiceItem BatchRateItemIntegration = new IntegrationServiceItem();
            BatchRateItemIntegration.Description = "Rate Single Service";  // This name is displayed to user
            BatchRateItemIntegration.IntegrationGroupingID = BatchConstants.BATCH_RATING_GROUPING_ID;  // If this batch is to be considered part of a group - subordinate to this 
            // The grouping ID ties this item to its group and the GUID identifies the item itself,
            // so both must stay stable.
            BatchRateItemIntegration.IntegrationGUID = BatchConstants.BATCH_RATING_SIMPLE_ID;
            BatchRateItemIntegration.IntegrationProvider = null;  // THIS Provider is made for object instance integration
            BatchRateItemIntegration.BatchProvider = new BatchProvider();  // Must supply a provider for batch integrations
            BatchRateItemIntegration.ObjectType = typeof(BatchRateItem);   // This is the object template applicable to this integration
            BatchRateItemIntegration.ProcessType = IntegrationProcessType.BatchCoordinator;
            BatchRateItemIntegration.BatchDisplayBlockingStatus = false;   // If true allows user to cancel whole process - if false forces user to wait for results
            BatchRateItemIntegration.BatchDisplayResultMessage = true;     // If true lets user see errors at end of batch - if false stops at first error
            BatchRateItemIntegration.BatchThreadingAllowed = ThreadAndPop;
            BatchRateItemIntegration.IntegrationMappingType = IntegrationImportExportType.Export; // Export option draws icon for "Export Results" to grid file on disk
            _integrationService.Add(BatchRateItemIntegration);
        }

    }
}
