/*
 * Registers the rating integrations with the integration service resolved from the Unity
 * container, which adds seven entries. Four batch exports share one grouping ID, each get a new
 * BatchProvider over BatchInputLite, and differ only in description and GUID. One import entry
 * uses a RatingIntegrationService over ShipmentLite under its own grouping ID. The last two
 * entries add a non-threaded batch export with no result message, and a PackageLite mapping that
 * merges into a parent BatchInputLite.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Rating.BusinessObjects.Models;
using Unity;
using System;

namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Integration Services to register
    /// </summary>
    public static class RegisterBatch
    {
        /// <summary>
        /// Register the RATING Batches
        /// </summary>
        /// <param name="_container"></param>
        public static void RegisterBatches(IUnityContainer _container)
        {
            // RegisterBatches must run after IIntegrationService is registered in the container,
            // because Resolve is called directly and the result is used without a null check.
            IIntegrationService integrationService = _container.Resolve<IIntegrationService>();
            // This flag sets threading for the first four exports only. The
            // BatchRating_ID_20190328 entry sets BatchThreadingAllowed to false directly, so
            // changing this flag does not affect it.
            bool threading_Allowed = true;


            #region Batch Rating
            // Every batch entry gets its own new BatchProvider instance, so no provider object is
            // shared between the exports.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rate Single Service",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchRate_Simple_ID_20151104",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchInputLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = threading_Allowed,
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED
            });

            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rate All Services",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchRate_All_ID_20151104",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchInputLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = threading_Allowed,
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED
            });

            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Transit Time",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchTransitTimes_ID_20151104",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchInputLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = threading_Allowed,
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED
            });
            // Uses the same settings as the three entries above, with only its description and
            // GUID changed. The shared grouping ID places it with them.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rate All Small Pkg & LTL",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchRate_PkgLTL_ID_20170329",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchInputLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = threading_Allowed,
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED
            });

            // This is the only entry with ProcessType IMPORT and a non-null IntegrationProvider.
            // It leaves BatchProvider and the batch display and threading flags out of its
            // initializer. Its ListeningFieldEventName value is shared with the
            // BatchRating_ID_20190328 export.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rating Import",
                IntegrationGroupingID = "RatingGroup-4380-94A2-F20C9CC6B716",
                IntegrationGUID = "RatingCreate-46D4-BB38-415EFC6D4828",
                IntegrationProvider = new RatingIntegrationService(),
                ObjectType = typeof(ShipmentLite),
               
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED,
                ProcessType=IntegrationProcessType.IMPORT,
                ListeningFieldEventName="Rating_IntegrationID"

            });

            // Has the same description, "Rating Import", as the import entry, but it is an export
            // in the batch group. It turns off both the result message and threading.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rating Import",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchRating_ID_20190328",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchInputLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = false,
                BatchThreadingAllowed = false,
                ListeningFieldEventName="Rating_IntegrationID",
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED
            });

            // Has no BatchProvider. BatchMergeable names BatchInputLite as the parent type and
            // "Shipment->Packages" as the property path, which ties these PackageLite records to
            // that parent when merging is enabled.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Rating Import Add LANNEVEL",
                IntegrationGroupingID = "BatchRate_Group_ID_20151104",
                IntegrationGUID = "BatchRating_LANNEVEL_ID_20190327",
                IntegrationProvider = null,
                BatchProvider = null,
                ObjectType = typeof(PackageLite),
                ProcessType = IntegrationProcessType.EXPORT_ONLY,
                IntegrationMappingType = IntegrationImportExportType.FILE_BASED,
                BatchMergeable = new IntegrationServiceItemMergeable()
                {
                    Enabled = true,
                    ParentObjectType = typeof(BatchInputLite),
                    PropertyName = "Shipment->Packages"
                }
            });
            #endregion

        } // END METHOD: RegisterBatches
    } // END CLASS: RegisterBatch
} // END NAMESPACE: PriraVik.Desktop.Rating.Batches
