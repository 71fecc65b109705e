/*
 * Registers the shipping module's integration entries with the integration service taken from the
 * Unity container, one IntegrationServiceItem per Add call, all under one IntegrationGroupingID.
 * Entries fall into two kinds. Integration entries carry a new ShippingIntegrationService as
 * provider. Batch entries set IntegrationProvider to null and then either name a batch provider,
 * or have no provider at all and describe a mergeable child object that names a parent Shipment
 * and a property. Register runs top to bottom, so entries are added in the order written.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Shipping.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Commodity = PriraVik.BusinessObjects.Shipping.Commodity;

namespace PriraVik.Desktop.Shipping
{
    /// <summary>
    /// Holds no state; its only member is Register, which needs a container that already holds an
    /// IIntegrationService.
    /// </summary>
    public static class RegisterIntegrationBatch
    {
        /// <summary>
        /// The eighteen Add calls run with no conditions, and each builds its own item and provider
        /// instance, so calling Register a second time makes every Add call again.
        /// </summary>
        public static void Register(IUnityContainer container)
        {

            // The service is resolved once and reused for every Add below; Unity cannot construct
            // an unmapped interface, so without a registration for IIntegrationService, Resolve
            // fails before any entry is added.
            var integrationService = container.Resolve<IIntegrationService>();



            #region integration item registration

            //Shared Shipment (imports only)
             integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Import",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7",
                IntegrationProvider = new ShippingIntegrationService(),
                ObjectType = typeof(Shipment),
                IntegrationMappingType = IntegrationImportExportType.Import,
                 ProcessType = IntegrationProcessType.Integration,
                 ListeningFieldEventName = "Shipping_Shipment_IntegrationID"
            });

    
         
            //Integration Information for HazMat
            integrationService.Add(new IntegrationServiceItem()
            {
                    Description = "HazMat Items Import",
                    IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                    IntegrationGUID = "7F4764B2-A00D-4166-B52-HazMat",
                    IntegrationProvider = new ShippingIntegrationService(),
                    ObjectType = typeof(PriraVik.BusinessObjects.Shipping.HazardousItem),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Integration,
                    ListeningFieldEventName = ""
            });


    


            // Imports ExtendedInformation through the same provider type and listening field as
            // the first shipment import. The IntegrationGUID values in this method are not all in
            // GUID format, as this one shows, so code reading them cannot assume they parse as a
            // Guid.
            integrationService.Add(new IntegrationServiceItem()
                                       {
                                           Description = "Extended Integration Keys Import",
                                           IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                                           IntegrationGUID = "ShipXTK_041516_Sing",
                                           IntegrationProvider = new ShippingIntegrationService(),
                                           ObjectType = typeof(ExtendedInformation),
                                           IntegrationMappingType = IntegrationImportExportType.Import,
                                           ProcessType = IntegrationProcessType.Integration,
                                           ListeningFieldEventName = "Shipping_Shipment_IntegrationID"
                                       });

            //Shared Package - imports only
            integrationService.Add(new IntegrationServiceItem()
                                       {
                                           Description = "Shipping Packages Import",
                                           IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                                           IntegrationGUID = "Packages-A00D-4166-B52F-1E21331E5BC7",
                                           IntegrationProvider = new ShippingIntegrationService(),
                                           ObjectType = typeof(Package),
                                           IntegrationMappingType = IntegrationImportExportType.Import,
                                           ProcessType = IntegrationProcessType.Integration
                                       });

            //shared commodity - imports only
            integrationService.Add(new IntegrationServiceItem()
                                       {
                                           Description ="Shipping Commodity Import",
                                           IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                                           IntegrationGUID = "Commodity-A00D-4166-B52F-1E21331E5BC7",
                                           IntegrationProvider = new ShippingIntegrationService(),
                                           ObjectType = typeof(Commodity),
                                           IntegrationMappingType = IntegrationImportExportType.Import,
                                           ProcessType = IntegrationProcessType.Integration
                                       });


            // This is the only Integration entry that listens on Returns_IntegrationID instead of
            // the shipment field; the package and commodity imports above set no listening field,
            // and the HazMat import sets it to an empty string.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Return Import",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "RETURNS-4E8D-8F1F-4AF9AF969664",
                IntegrationProvider = new ShippingIntegrationService(),
                ObjectType = typeof(Returns),
                IntegrationMappingType = IntegrationImportExportType.Import,
                ProcessType = IntegrationProcessType.Integration,
                ListeningFieldEventName = "Returns_IntegrationID"
            });
            // Sets neither ProcessType nor ListeningFieldEventName, so both keep whatever values
            // IntegrationServiceItem starts with. The same IntegrationGUID string is registered
            // again further down on the batch 'Shipping / Return Export' entry, so a change to one
            // value should be checked against the other.
            integrationService.Add(new IntegrationServiceItem()
                                       {
                                           Description = "Shipping Export",
                                           IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                                           IntegrationGUID = "8CB628-01B4-4359-8B4A-9FB7A210C19",
                                           IntegrationProvider = new ShippingIntegrationService(),
                                           ObjectType = typeof(ShipmentComplete),
                                           IntegrationMappingType = IntegrationImportExportType.Export               
                                       });

            #region Batch Delete Shipment
            // Exports ShipmentWriteBackInformation and, like the export above, leaves ProcessType
            // unset. It is separate from the batch 'Shipping Delete' entry below, which imports
            // BatchDeleteItem under a different GUID.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Delete",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "Delete-01B4-4359-8B4A-9FB7A210C19",
                IntegrationProvider = new ShippingIntegrationService(),
                ObjectType = typeof(ShipmentWriteBackInformation),
                IntegrationMappingType = IntegrationImportExportType.Export,
            });
            #endregion

            #region Shipping Batch Processing
            // Batch counterpart of the first shipment import: it has the same Description,
            // ObjectType and listening field, but IntegrationProvider is null and a
            // ShippingBatchProvider is set instead. The three Batch display and threading flags
            // are false here and in every other batch entry that sets them, except the delete
            // export, which turns BatchDisplayResultMessage on.
            integrationService.Add(new IntegrationServiceItem()
                                       {
                                           Description = "Shipping Import",
                                           IntegrationGroupingID ="1396783D-EED2-49D9-B02C-D298A293847A",
                                           IntegrationGUID = "7F4764B2A00D4166B52F_batch",
                                           IntegrationProvider = null,
                                           BatchProvider = new ShippingBatchProvider(),
                                           ObjectType = typeof(Shipment),                                         
                                           ProcessType = IntegrationProcessType.Batch,
                                           BatchDisplayBlockingStatus = false,
                                           BatchDisplayResultMessage = false,
                                          BatchThreadingAllowed = false,
                                          ListeningFieldEventName = "Shipping_Shipment_IntegrationID",
                                          IntegrationMappingType = IntegrationImportExportType.Import
                                       });


            // Merge entry with neither provider set and no listening field or batch flags. Its
            // BatchMergeable names Package as the object, Shipment as the parent type, and
            // Packages as the property.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Import Add LANNEVEL",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "20150723_batch_shipping_lannevel",                
                IntegrationProvider = null,
                BatchProvider = null,
                ObjectType = typeof(Package),
                ProcessType = IntegrationProcessType.Batch,
                IntegrationMappingType = IntegrationImportExportType.Import,
                BatchMergeable = new IntegrationServiceItemMergeable()
                                     {
                                         Enabled = true,
                                         ParentObjectType = typeof(Shipment),
                                         PropertyName = "Packages"
                                     }                
            });


            // Same pattern for Commodity, but PropertyName is a path of three segments joined by
            // '->' (International, then Commodities, then Items) instead of a single name. The
            // string is plain text, so the compiler does not check it against Shipment's members.
            integrationService.Add(new IntegrationServiceItem()
                    {
                        Description = "Shipping Import Add Commodities",
                        IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                        IntegrationGUID = "20150723_batch_shipping_COMs",                        
                        IntegrationProvider = null,
                        BatchProvider = null,
                        ObjectType = typeof(Commodity),
                       
                        ProcessType = IntegrationProcessType.Batch,
                        IntegrationMappingType = IntegrationImportExportType.Import,
                        BatchMergeable = new IntegrationServiceItemMergeable()
                        {
                            Enabled = true,
                            ParentObjectType = typeof(Shipment),
                            PropertyName = "International->Commodities->Items"
                        }


                    });


            // Here ObjectType and ParentObjectType are both Shipment, and PropertyName holds the
            // word OVERWRITE rather than a member name. PropertyName therefore carries either a
            // property path or this keyword across the three merge entries.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Import Secondary Pull Overwrite",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "Ship2ndImportOverwrite_041516_Batch",                
                IntegrationProvider = null,
                BatchProvider = null,
                ObjectType = typeof(Shipment),
                ProcessType = IntegrationProcessType.Batch,
                IntegrationMappingType = IntegrationImportExportType.Import,
                BatchMergeable = new IntegrationServiceItemMergeable()
                {
                    Enabled = true,
                    ParentObjectType = typeof(Shipment),
                    PropertyName = "OVERWRITE"
                }
            });
                #region Returns batch
                // Batch version of the Returns import: it keeps the Description, ObjectType and
                // Returns_IntegrationID listening field of the Integration entry above, but uses
                // its own GUID, a new ShippingBatchProvider, and the same three flags switched off
                // as the shipment batch.
                integrationService.Add(new IntegrationServiceItem()
                {
                    Description = "Return Import",
                    ProcessType = IntegrationProcessType.Batch,                    
                    IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                    IntegrationGUID = "RETURNS-4AF9AF969664_batch",
                    IntegrationProvider = null,
                    BatchProvider = new ShippingBatchProvider(),
                    ObjectType = typeof(Returns),
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = false,
                    BatchThreadingAllowed = false,
                    ListeningFieldEventName = "Returns_IntegrationID",
                    IntegrationMappingType = IntegrationImportExportType.Import
                });
                #endregion Returns batch

                // A second Shipment batch import that differs from the ShippingBatchProvider entry
                // only in Description, GUID and its BatchToHoldProvider. With this one,
                // Shipping_Shipment_IntegrationID is set on six entries in this method, counting
                // the delete and confirm batches below.
                integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Import To Hold",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "7F4764B2A00_batch_holdFile",
                IntegrationProvider = null,
                BatchProvider = new BatchToHoldProvider(),
                ObjectType = typeof(Shipment),
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = false,
                BatchThreadingAllowed = false,
                ListeningFieldEventName = "Shipping_Shipment_IntegrationID",
                IntegrationMappingType = IntegrationImportExportType.Import
            });

            #region Export
            //Shipping/Return Export  for Integration
                integrationService.Add(new IntegrationServiceItem()
                {
                    Description = "Shipping / Return Export",
                    ProcessType = IntegrationProcessType.Batch,
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = false,
                    BatchThreadingAllowed = false,
                    IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                    IntegrationGUID = "8CB628-01B4-4359-8B4A-9FB7A210C19",
                    IntegrationProvider = new ShippingIntegrationService(),
                    ObjectType = typeof(ShipmentComplete),
                    IntegrationMappingType = IntegrationImportExportType.Export
                });
            #endregion

            #region Batch Delete Shipment
            // Imports BatchDeleteItem objects through ShippingBatchDeleteProvider, using the same
            // shipment listening field and flag settings as the other batch imports.
            // BatchDeleteReply objects are exported by the next entry.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Delete",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "ShpDlt_06302016_NZ",
                IntegrationProvider = null,
                BatchProvider = new ShippingBatchDeleteProvider(),
                ObjectType = typeof(BatchDeleteItem),
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = false,
                BatchThreadingAllowed = false,
                ListeningFieldEventName = "Shipping_Shipment_IntegrationID",
                IntegrationMappingType = IntegrationImportExportType.Import
            });

            // A Batch-process export that still sets a ShippingIntegrationService as
            // IntegrationProvider. It is the only entry here with BatchDisplayResultMessage set to
            // true.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Shipping Delete Export",
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = false,
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "ShipDelt_Exp_07012016_NZ",
                IntegrationProvider = new ShippingIntegrationService(),
                ObjectType = typeof(BatchDeleteReply),
                IntegrationMappingType = IntegrationImportExportType.Export
            });
            #endregion

            #region Batch Confirm Shipment
            // Matches the batch delete import in every field except Description, GUID, provider
            // (ShippingBatchConfirmProvider) and ObjectType (BatchConfirmItem). It is the last
            // entry added, and no export entry for BatchConfirmItem is registered here.
            integrationService.Add(new IntegrationServiceItem()
            {
                Description = "Confirm / Edit Open Shipment",
                IntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A",
                IntegrationGUID = "ShpCfrm_06302016_NZ",
                IntegrationProvider = null,
                BatchProvider = new ShippingBatchConfirmProvider(),
                ObjectType = typeof(BatchConfirmItem),
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = false,
                BatchThreadingAllowed = false,
                ListeningFieldEventName = "Shipping_Shipment_IntegrationID",
                IntegrationMappingType = IntegrationImportExportType.Import
            });
            #endregion
            #endregion
            #endregion
        }
    }
}
