/*
 * Registers the large-batch import operations with the integration service taken from the Unity
 * container. RegisterBatches adds four IntegrationServiceItem entries: list-manager upload, track
 * and SPOD download, shipment rating and address checking. The entries are set up the same way
 * except for description, IntegrationGUID and ObjectType.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.LargeBatch.Services;
using PriraVik.Tracking.BusinessObjects;
using Unity;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class RegisterBatch
    {
        /// <summary>
        /// The container must already hold an IIntegrationService registration, because Resolve
        /// runs before any item is built.
        /// </summary>
        public static void RegisterBatches(IUnityContainer _container)
        {
            var integrationService = _container.Resolve<IIntegrationService>();

            // This one local flag sets BatchThreadingAllowed on all four items, so changing it
            // switches threading for every entry together.
            var useThreading = false;

            // SALM
            var iService = new IntegrationServiceItem();
            iService.Description = "List Manager Upload";
            iService.IntegrationGroupingID = "TRACKING_C991E2D";
            iService.IntegrationGUID = "salmV20210817";
            // Every item gets a null IntegrationProvider and its own new BatchProvider instance,
            // so no provider object is shared between items.
            iService.IntegrationProvider = null;
            iService.BatchProvider = new BatchProvider();
            // ObjectType names the row type for this operation. The other three items use
            // BatchTrackRequest, RateRequest and BatchAddressItem.
            iService.ObjectType = typeof(SALMReference);
            // All four entries are imports with dynamic mapping, no blocking status display and a
            // result message shown. They share one grouping ID and differ by IntegrationGUID.
            iService.ProcessType = IntegrationProcessType.Import;
            iService.BatchDisplayBlockingStatus = false;
            iService.BatchDisplayResultMessage = true;
            iService.BatchThreadingAllowed = useThreading;
            iService.IntegrationMappingType = IntegrationImportExportType.Dynamic;
            // Items are added one after another in the order built here: upload, tracking, rating,
            // address checking.
            integrationService.Add(iService);

            var intTrackData = new IntegrationServiceItem();
            intTrackData.Description = "Track and SPOD download";
            intTrackData.IntegrationGroupingID = "TRACKING_C991E2D";
            intTrackData.IntegrationGUID = "TRACKING_BATCH-9FE4-360163C3B46D";
            intTrackData.IntegrationProvider = null;
            intTrackData.BatchProvider = new BatchProvider();
            intTrackData.ObjectType = typeof(BatchTrackRequest);
            intTrackData.ProcessType = IntegrationProcessType.Import;
            intTrackData.BatchDisplayBlockingStatus = false;
            intTrackData.BatchDisplayResultMessage = true;
            intTrackData.BatchThreadingAllowed = useThreading;
            intTrackData.IntegrationMappingType = IntegrationImportExportType.Dynamic;
            integrationService.Add(intTrackData);

            var iRate = new IntegrationServiceItem();
            iRate.Description = "Rate Shipments";
            iRate.IntegrationGroupingID = "TRACKING_C991E2D";
            iRate.IntegrationGUID = "bRate20180205";
            iRate.IntegrationProvider = null;
            iRate.BatchProvider = new BatchProvider();
            iRate.ObjectType = typeof(RateRequest);
            iRate.ProcessType = IntegrationProcessType.Import;
            iRate.BatchDisplayBlockingStatus = false;
            iRate.BatchDisplayResultMessage = true;
            iRate.BatchThreadingAllowed = useThreading;
            iRate.IntegrationMappingType = IntegrationImportExportType.Dynamic;
            integrationService.Add(iRate);


            var iAV = new IntegrationServiceItem();
            iAV.Description = "Address Checker";
            iAV.IntegrationGroupingID = "TRACKING_C991E2D";
            iAV.IntegrationGUID = "bAV20180219";
            iAV.IntegrationProvider = null;
            iAV.BatchProvider = new BatchProvider();
            iAV.ObjectType = typeof(BatchAddressItem);
            iAV.ProcessType = IntegrationProcessType.Import;
            iAV.BatchDisplayBlockingStatus = false;
            iAV.BatchDisplayResultMessage = true;
            iAV.BatchThreadingAllowed = useThreading;
            iAV.IntegrationMappingType = IntegrationImportExportType.Dynamic;
            integrationService.Add(iAV);
        }
    }
}
