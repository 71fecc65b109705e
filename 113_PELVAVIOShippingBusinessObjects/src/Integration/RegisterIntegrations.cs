/*
 * Registers the PELVAVIO shipping integrations with the integration service resolved from the
 * container, one IntegrationServiceItem per block, and every block uses PELVAVIO_SHIPPING_GROUP as
 * its grouping. The items cover single, full-group and batch shipment imports, standalone package
 * and article imports, secondary items that add packages, articles or addresses, an overwrite
 * pull, and singular and batch shipment exports plus a delete export. The package and article add
 * items have no provider and are merged into a parent PELVAVIOIntegrationShipment through
 * BatchMergeable, which names the parent property to fill. The IntegrationGUID strings are the
 * keys that mappings refer to, as LinkImportQuickCreate does with the single import.
 */
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using Unity;
using PriraVik.BusinessObjects.Shipping;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public static class RegisterIntegrations
    {
        /// <summary>
        /// Each item sits in its own block so that each can declare its own item variable. Wherever
        /// a provider is set, it is a new PELVAVIOShippingIntegrationService, so no provider
        /// instance is shared between items.
        /// </summary>
        public static void Register(IUnityContainer container)
        { 
            var integrationService = container.Resolve<IIntegrationService>();
            // Only the shipment batch import reads this flag, through BatchThreadingAllowed; the
            // other batch-capable items leave that property unset.
            bool theBatchAllowThreading = false; // NEVER SET TRUE Must remain Default

            string mergeProviderValue = "PELVAVIO.Shipping.DataProvider.PELVAVIOTemplatesProvider";


            {
                // Single shipment import. Its GUID and listening field must match
                // LinkImportQuickCreate, which refers to "PELVAVIO_Shipping_Import" and
                // "PELVAVIO_LINK_INTEGRATION_ID".
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipment Import",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_Shipping_Import", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof(PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Singular,
                    ListeningFieldEventName = "PELVAVIO_LINK_INTEGRATION_ID",
                    TemplateStartingObject = new TemplateServiceMergable()
                    {
                        Enabled = true,
                        UniqueID = "pelvavio_template_mergeprovider_20191106"
                    }
                };

                // A Singular import with a merge template enabled. The same template UniqueID is
                // used by the full group import and the batch import, so all three refer to one
                // template.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Group Shipment Full Import",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_FULL_GROUP_SHIPMENT_IMPORT", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof(PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Singular,
                    ListeningFieldEventName = "PELVAVIO_LINK_INTEGRATION_ID",
                    TemplateStartingObject = new TemplateServiceMergable()
                    {
                        Enabled = true,
                        UniqueID = "pelvavio_template_mergeprovider_20191106"
                    }
                };

                // Shares the object type, listening field and template with the single import and
                // differs only in GUID and description. It is also processed as Singular.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Packages Import",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_Shipping_Import_Packages", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof(Package),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Singular,                
                };

                // A standalone import typed to the shared Package class, not
                // PELVAVIOIntegrationPackage. It sets no listening field, template or
                // BatchMergeable.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Articles Import",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_Shipping_Import_Articles", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof(PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationArticle),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Singular,
                };

                // A standalone article import typed to PELVAVIOIntegrationArticle. Like the
                // package import, it has no listening field, template or BatchMergeable.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Delete Shipment Export",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_Shipping_Delete_Export", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof (ShipmentDeleteInformation),
                    IntegrationMappingType = IntegrationImportExportType.Export,
                };

                // Export items here set no ProcessType, so they keep whatever default
                // IntegrationServiceItem gives that property. This one exports
                // ShipmentDeleteInformation.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipment Export",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_Shipping_Export", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof (ShipmentReply),
                    IntegrationMappingType = IntegrationImportExportType.Export,
                };

                // A singular shipment export of ShipmentReply. The batch export at the end shares
                // its description and type, so only the GUID tells the two apart.
                integrationService.Add(item);
            }

                // 2014-09-22 - New logical group for batching
            {
                // This batch import shares the description "PELVAVIO Shipment Import" with the
                // single import. Only its GUID tells the two apart, so never change a GUID once
                // mappings refer to it.
                var item = new IntegrationServiceItem()
                {
                    Description =
                        "PELVAVIO Shipment Import"
                    ,
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP"
                    ,
                    IntegrationGUID =
                        "PELVAVIO_Shipping_BatchImport" // Internal ID
                    ,
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.BatchCapable,
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = true,
                    BatchGroupingID = "PELVAVIO_SHIPPING_GROUP" // Provide this for batching so that they all run out of the local callstack
                    ,
                    BatchMergeable = new IntegrationServiceItemMergeable()
                    {
                        Enabled = false
                    },
                    BatchThreadingAllowed = theBatchAllowThreading,
                    BatchProvider = new PELVAVIOShippingBatchProvider(),
                    TemplateStartingObject = new TemplateServiceMergable()
                    {
                        Enabled = true,
                        UniqueID = "pelvavio_template_mergeprovider_20191106"
                    },
                    ListeningFieldEventName = "PELVAVIO_LINK_INTEGRATION_ID"
                };

                // The batch import is BatchCapable and uses PELVAVIOShippingBatchProvider, with
                // merging disabled. It shows the result message but not the blocking status, and
                // takes threading from theBatchAllowThreading, which is false. It keeps the
                // listening field and template of the single import, so both react to the same
                // field name.
                integrationService.Add(item);
            }

            {
                // Address group item: it has no provider and is Singular.
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Import Add Group/RalriNia Addresses (Secondary Import)",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "pelvavio_batch_address_group_import", // Internal ID
                    IntegrationProvider = null,
                    ObjectType = typeof(LinkGroupAddress),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.Singular,
                };

                // Unlike the package and article add items, it sets no BatchMergeable, so nothing
                // here names a parent object or property for LinkGroupAddress to merge into.
                integrationService.Add(item);
            }

            {
                // Overwrite item: it shares the batch grouping, but unlike the batch import it
                // sets no BatchProvider, template or listening field.
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Import Secondary Pull Overwrite",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_SHIPPING_BATCH_IMPORT_OVERWRITE", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof(PELVAVIOIntegrationShipment),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.BatchCapable,
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = true,
                    BatchGroupingID = "PELVAVIO_SHIPPING_GROUP", // Provide this for batching so that they all run out of the local callstack
                    BatchMergeable = new IntegrationServiceItemMergeable()
                    {
                        Enabled = true,
                        ParentObjectType = typeof(PELVAVIOIntegrationShipment),
                        PropertyName = "OVERWRITE" // This serves as the batch type for this item
                    },
                };

                // Its BatchMergeable parent is the shipment type itself, and its PropertyName
                // OVERWRITE is used as a batch type rather than as a property to fill. It keeps
                // its own provider, and merging is enabled.
                integrationService.Add(item);
            } 

            {
                // There is no provider here. Packages are merged into the parent shipment's
                // ShipmentPackages property, so that name must match the property on
                // PELVAVIOIntegrationShipment.
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Import Add Packages",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "pelvavio_batch_package_import", // Internal ID
                    IntegrationProvider = null,
                    ObjectType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationPackage),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.BatchCapable,
                    BatchMergeable = new IntegrationServiceItemMergeable()
                    {
                        Enabled = true,
                        ParentObjectType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                        PropertyName = "ShipmentPackages" 
                    },
                };

                // Typed to PELVAVIOIntegrationPackage, unlike the standalone packages import,
                // which uses Package. As a BatchCapable item, it sets no BatchGroupingID and no
                // display flags.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipping Import Add Articles",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "pelvavio_batch_article_import", // Internal ID
                    IntegrationProvider = null,
                    ObjectType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationArticle),
                    IntegrationMappingType = IntegrationImportExportType.Import,
                    ProcessType = IntegrationProcessType.BatchCapable,
                    BatchMergeable = new IntegrationServiceItemMergeable()
                    {
                        Enabled = true,
                        ParentObjectType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                        PropertyName = "ShipmentArticles"
                    },
                };

                // Follows the package pattern: a null provider, merged into the parent shipment's
                // ShipmentArticles property. PELVAVIOIntegrationShipment must have a property with
                // that exact name.
                integrationService.Add(item);
            }

            {
                var item = new IntegrationServiceItem()
                {
                    Description = "PELVAVIO Shipment Export",
                    IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                    IntegrationGUID = "PELVAVIO_SHIPPING_BATCH_EXPORT", // Internal ID
                    IntegrationProvider = new PELVAVIOShippingIntegrationService(),
                    ObjectType = typeof (ShipmentReply),
                    IntegrationMappingType = IntegrationImportExportType.Export,
                    ProcessType = IntegrationProcessType.BatchCapable,
                    BatchGroupingID = "PELVAVIO_SHIPPING_GROUP"
                };

                // The batch counterpart of the shipment export: the same description and
                // ShipmentReply type, but BatchCapable and in the batch grouping. No BatchProvider
                // or BatchMergeable is set for it.
                integrationService.Add(item);
            }
        }
    }
}
