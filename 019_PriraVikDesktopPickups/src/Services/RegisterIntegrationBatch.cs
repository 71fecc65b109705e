/*
 * Registers five pickup integration entries with the integration service taken from the container,
 * all under one grouping ID. The entries are a single-record import, an export, a delete export, a
 * batch import and a batch export. Each entry pairs a description and GUID with an object type, a
 * direction and a provider. The batch import works only through a batch provider and may run on
 * threads, while the batch export keeps an integration provider and may not. Register therefore
 * needs IIntegrationService to be registered before it is called.
 */
using System;
using PriraVik.Pickups.Integration;
using Unity;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Desktop.Pickups.Models;

namespace PriraVik.Desktop.Pickups.Services
{
    public static class RegisterIntegrationBatch
    {
        public static void Register(IUnityContainer container)
        {
            // Unity cannot build an unregistered interface, so resolving fails unless
            // IIntegrationService has already been registered.
            var integrationService = container.Resolve<IIntegrationService>();

            // Used only by the batch import entry. The batch export sets threading to false
            // directly.
            const bool allowThreading = true;

            //Register Pickup Integration
            IntegrationServiceItem pickupIntegration = new IntegrationServiceItem();
            pickupIntegration.Description = "Pickups Import";
            // All five entries share this grouping string, so changing it on only one entry moves
            // that entry to a different group.
            pickupIntegration.IntegrationGroupingID = "PickupGroup-4238-89A3-4741DCE37043";
            pickupIntegration.IntegrationGUID = "PickupCreate-AD2B-8CB749C2D46D";
            // Each entry gets its own PickupIntegrationService instance.
            pickupIntegration.IntegrationProvider = new PickupIntegrationService();
            pickupIntegration.ObjectType = typeof(PriraVik.BusinessObjects.Pickup.Models.Pickup);
            pickupIntegration.IntegrationMappingType = IntegrationImportExportType.Import;
            // Only the two import entries set a listening field event name, and both use the same
            // one. The export and delete entries set no ProcessType and keep the property's
            // default.
            pickupIntegration.ProcessType = IntegrationProcessType.Single;
            pickupIntegration.ListeningFieldEventName = "Pickups_IntegrationID";
            integrationService.Add(pickupIntegration);

            //Register Pickup Integrations Writeback
            IntegrationServiceItem pickupWriteback = new IntegrationServiceItem();
            pickupWriteback.Description = "Pickups Export";
            pickupWriteback.IntegrationGroupingID = "PickupGroup-4238-89A3-4741DCE37043";
            // The export and delete GUIDs come from IntegrationConstants, while the other three
            // entries use literal strings.
            pickupWriteback.IntegrationGUID = IntegrationConstants.PickupsWritebackID;
            pickupWriteback.IntegrationProvider = new PickupIntegrationService();
            pickupWriteback.ObjectType = typeof(PriraVik.BusinessObjects.Pickup.Models.Pickup);
            pickupWriteback.IntegrationMappingType = IntegrationImportExportType.Export;
            integrationService.Add(pickupWriteback);

            IntegrationServiceItem pickDelete = new IntegrationServiceItem();
            pickDelete.Description = "Pickups Delete";
            pickDelete.IntegrationGroupingID = "PickupGroup-4238-89A3-4741DCE37043";
            pickDelete.IntegrationGUID = IntegrationConstants.PickupsDeleteGUID;
            pickDelete.IntegrationProvider = new PickupIntegrationService();
            // The delete entry works on PickupWriteBackInformation, not on Pickup.
            pickDelete.ObjectType = typeof(PickupWriteBackInformation);
            pickDelete.IntegrationMappingType = IntegrationImportExportType.Export;
            integrationService.Add(pickDelete);

            //Register Pickup Integration Batch
            IntegrationServiceItem pickupsBatchImport = new IntegrationServiceItem();
            pickupsBatchImport.Description = "Pickups Import Batch";
            pickupsBatchImport.IntegrationGroupingID = "PickupGroup-4238-89A3-4741DCE37043";
            pickupsBatchImport.IntegrationGUID = "PickBatch-4311-AD2B-8CB749C2D46D";
            // With no integration provider, batch import work goes only through the BatchProvider
            // below.
            pickupsBatchImport.IntegrationProvider = null;
            pickupsBatchImport.BatchProvider = new PickupsBatchProvider();
            pickupsBatchImport.ObjectType = typeof(PriraVik.BusinessObjects.Pickup.Models.Pickup);
            pickupsBatchImport.ProcessType = IntegrationProcessType.Batch;
            // Both batch entries show neither a blocking status nor a result message.
            pickupsBatchImport.BatchDisplayBlockingStatus = false;
            pickupsBatchImport.BatchDisplayResultMessage = false;
            pickupsBatchImport.BatchThreadingAllowed = allowThreading;
            pickupsBatchImport.ListeningFieldEventName = "Pickups_IntegrationID";
            pickupsBatchImport.IntegrationMappingType = IntegrationImportExportType.Import;
            integrationService.Add(pickupsBatchImport);

            IntegrationServiceItem pickupsBatchWriteback = new IntegrationServiceItem();
            pickupsBatchWriteback.Description = "Pickups Export Batch";
            pickupsBatchWriteback.ProcessType = IntegrationProcessType.Batch;
            pickupsBatchWriteback.BatchDisplayBlockingStatus = false;
            pickupsBatchWriteback.BatchDisplayResultMessage = false;
            pickupsBatchWriteback.BatchThreadingAllowed = false;
            pickupsBatchWriteback.IntegrationGroupingID = "PickupGroup-4238-89A3-4741DCE37043";
            pickupsBatchWriteback.IntegrationGUID = "PickBatchWrite-AD2B-8CB749C2D46D";
            pickupsBatchWriteback.IntegrationProvider = new PickupIntegrationService();
            // Batch export works on PickupComplete objects.
            pickupsBatchWriteback.ObjectType = typeof(PickupComplete);
            pickupsBatchWriteback.IntegrationMappingType = IntegrationImportExportType.Export;
            integrationService.Add(pickupsBatchWriteback);
        }
    }
}
