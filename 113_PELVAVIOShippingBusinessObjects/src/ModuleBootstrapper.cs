/*
 * Registers this shipping module's services, configuration items, quick-create integration
 * templates, link events and C# script hooks in the shared Unity container when Initialize is
 * called. The constructor keeps the container it is given, and Initialize uses it in one fixed
 * sequence. It first adds a shipment transaction type to a store resolved from the container, then
 * adds type mappings, resolving a few singletons at once so they are built during start-up. Most
 * hooks are named registrations, so many implementations of one interface coexist under distinct
 * string keys. The remaining members give the module host a fixed identifier, display name and
 * settings path.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using System;
using System.Windows.Controls;
using PELVAVIO.Shipping.BusinessObjects.ConfigurationItems;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.LinkCSharp;
using PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.Services;
using IPrinters = PELVAVIO.Shipping.BusinessObjects.Services.IPrinters;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Module without its own views: its work is filling the container, and the attribute's module
    /// name is the same text used as the log source and as ModuleDisplayName.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Business Objects")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
  
        /// <summary>
        /// The container every registration and resolve in this class goes through; it is set once
        /// by the constructor, so Initialize assumes the constructor received a usable container.
        /// </summary>
        IUnityContainer _container = null;

        /// <summary>
        /// Only stores the container; no registration happens until Initialize runs.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }


        #region IModule Members

        /// <summary>
        /// Has an empty body, so calling it registers nothing and has no effect.
        /// </summary>
        public void RegisterModuleSecurity()
        {

        }

        /// <summary>
        /// All registrations run in one try block, in order. If any step throws, the steps after it
        /// are not run, and the exception is written to the program's log and does not leave this
        /// method, so the program still starts. A registration therefore only
        /// takes effect if every step above it succeeded.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Runs before any mapping because it resolves ITransactionStore and
                // ILocalSettingsPath, which must already be registered in the container by other
                // code; if either is missing the resolve throws and every registration below is
                // skipped.
                RegisterKnownTransactionTypes();

                // No lifetime manager means Unity's default transient lifetime: each resolve of
                // IObjectViewer builds a new ObjectViewer.
                _container.RegisterType<IObjectViewer, ObjectViewer>();
                // ContainerControlledLifetimeManager makes one shared instance per container,
                // created on the first resolve and returned to every later one.
                _container.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());

                // service types
                _container.RegisterType<IServiceTypeList, ServiceTypeList>();

                // Registered as a singleton and resolved on the next line, so its constructor runs
                // now, during start-up, rather than on first use; the container keeps the instance
                // even though the returned reference is discarded.
                _container.RegisterType<ILoadItemsAfterStart, LoadAfterStartService>(new ContainerControlledLifetimeManager());
                _container.Resolve<ILoadItemsAfterStart>();

                // Singleton, but not resolved here, so it is built only when first requested.
                _container.RegisterType<IValidationOff, ValidationOnOff>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IAllowedServiceTypes, AllowedServiceTypes>(new ContainerControlledLifetimeManager());
                // Eager resolve: this can only use registrations made above this point, because
                // later lines have not run yet, so moving a dependency's registration below here
                // would make this resolve fail and end Initialize.
                _container.Resolve<IAllowedServiceTypes>();

                // Singleton, so every resolve shares one logger instance and whatever state it
                // keeps.
                _container.RegisterType<IEndOfDayLogger, EndOfDayLogger>(new ContainerControlledLifetimeManager());

                // Address lookup
                _container.RegisterType<IUKAddressLookup, UKAddressLookupService>();

                // Several ITNTConfigurationItem implementations are registered under distinct
                // names, so they coexist instead of replacing each other; a resolve with a name
                // returns that one, and Unity's ResolveAll returns the named registrations
                // together. Registering a second type under an existing name for the same
                // interface replaces the first.
                _container.RegisterType<ITNTConfigurationItem, TradingPartnerID>("trde_ptrn");
                _container.RegisterType<ITNTConfigurationItem, ConsignmentConfiguration>("consignment_mod_type");
                _container.RegisterType<ITNTConfigurationItem, AllowErrorCorrection>("Allow Error Correction");
                _container.RegisterType<ITNTConfigurationItem, BatchErrorLabelTypeOption>("Label Type on Batch Error");
                // The alias at the top points IPrinters at this module's Services namespace, so
                // this maps that interface and not one of the same name elsewhere; it is then
                // resolved at once so the printer service is built during start-up.
                _container.RegisterType<IPrinters, ToolboxPrinters>(new ContainerControlledLifetimeManager());
                _container.Resolve<IPrinters>();

                // Both mappings are transient: each resolve creates a new settings provider or
                // uploader.
                _container.RegisterType<IEDISettingsProvider, EDISettingsProvider>();
                _container.RegisterType<IEDIUploadWithDropProvider, EDIUpload>();
                // Singleton resolved at once, so one holder exists from start-up and every later
                // resolve gets that same object.
                _container.RegisterType<ILinkBeforeEventHolder, LinkBeforeEventHolder>(new ContainerControlledLifetimeManager());
                _container.Resolve<ILinkBeforeEventHolder>();

                // Singleton created lazily on the first resolve, unlike the eagerly resolved ones
                // above.
                _container.RegisterType<IIntegrationHelper, IntegrationHelper>(new ContainerControlledLifetimeManager());

                // Transient, so each caller gets its own builder and no pricing state is shared
                // between resolves.
                _container.RegisterType<IPricingBuilder, PricingBuilder>();

                // Both are singletons, so the counter's value and the process logger's state are
                // shared across everything that resolves them.
                _container.RegisterType<IAutoBatchCounter, AutoBatchCounter>(new ContainerControlledLifetimeManager());
                _container.RegisterType<ITNTShipmentProcessLogging, PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());
                // Another named configuration item; its key differs from the other configuration
                // item names, so it adds to them rather than replacing one.
                _container.RegisterType<ITNTConfigurationItem, PELVAVIO.Shipping.BusinessObjects.ConfigurationItems.AdvancedDebug>("process_log_type");


                // Link / Integration

                PELVAVIO.Shipping.BusinessObjects.Integration.RegisterIntegrations.Register(_container);

                // Quick Quick Export
                _container.RegisterType<IEventQuickCreate, LinkQuickImportArticles>("20200409_articles_import");
                // Named IEventQuickCreate registrations; each key string selects one template
                // class, and the key text is independent of the class name.
                _container.RegisterType<IEventQuickCreate, LinkImportPackages>("20200409_package_import");

                // Quick-create templates keyed by string; Unity matches names exactly and
                // case-sensitively, so a template is reachable only under the precise string given
                // here.
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, LinkImportQuickCreate>("20190905_shipment_import");
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, LinkExportQuickCreate>("20190905_shipment_export");
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, LinkExportQuickCreateEDI>("20190905_shipment_export_EDI");
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, LinkImportRalriNia>("20200819_ralrinia_import");
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, ShipmentDeleteQuickCreate>("20201002_delete_export");
                _container.RegisterType<PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate, LinkImportFullGroupAddress>("20201216_group_import");

                // Each link event is an IEvent registered under its own key string, so all of them
                // coexist; changing a key changes what a by-name resolve must ask for. The key and
                // the class name are separate values, so renaming a class leaves its key as
                // written.
                _container.RegisterType<IEvent, AfterGroupShipmentLinkEvent>("AfterGroupShipmentLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, BeforeGroupShipmentLinkEvent>("BeforeGroupShipmentLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, AfterArticlesSentToScreen>("AfterArtcilesSentToScreen_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, AfterPackagesSentToScreenLinkEvent>("AfterPackgeSentToScreenLinkEvent_9ee21e54-68185c3e7e93");
                _container.RegisterType<IEvent, AfterEDIUploadLinkEvent>("AfterEDIUploadLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, BeforeEDIUploadLinkEvent>("BeforeEDIUploadLinkEvent_2c95f424-0420-406c-b243-8fd3ffa3224a");
                _container.RegisterType<IEvent, BeforeShipmentValidationAppliedLinkEvent>("BeforeShipmentValidationAppliedLinkEvent_3fbfd155-def9-4d9c-b445-2b9009598c3e");
                _container.RegisterType<IEvent, AfterShipmentValidationAppliedLinkEvent>("AfterShipmentValidationAppliedLinkEvent_16b08981-1255-49d1-952f-ce25c104e66f");
                _container.RegisterType<IEvent, BeforeShipmentSentToScreenLinkEvent>("BeforeShipmentSentToScreenLinkEvent_b5b3b624-c9d2-489e-b21e-9209e1102bdb");
                _container.RegisterType<IEvent, BeforeEditShipmentLinkEvent>("BeforeEditShipmentLinkEvent_49696335-77b7-43df-9a42-766ee51c482b");
                _container.RegisterType<IEvent, BeforeShipmentHistoryDeleteLinkEvent>("BeforeShipmentHistoryDeleteLinkEvent_5e685e80-d325-43fa-ac35-174acebf4177");
                _container.RegisterType<IEvent, AfterShimpentHistoryDeleteLinkEvent>("AfterShimpentHistoryDeleteLinkEvent_f28a437e-6bd8-4034-9519-94fb52b305c7");
                _container.RegisterType<IEvent, BeforeTemplateSendToScreenLinkEvent>("BeforeTemplateSendToScreenLinkEvent_4efe253b-2ac7-4320-b87c-609ae7fe92b9");
                _container.RegisterType<IEvent, AfterTemplateSendToScreenLinkEvent>("AfterTemplateSendToScreenLinkEvent_fdb57a23-88c4-4cd7-8738-254027a0bf69");
                _container.RegisterType<IEvent, AfterAddressBookUpdatedLinkEvent>("AddressBookUpdatedLinkEvent_0be9cd06-f593-449f-84ec-aa3385dd4a85");
                _container.RegisterType<IEvent, BeforeAddressBookUpdatedLinkEvent>("BeforeAddressBookUpdatedLinkEvent_e6b0585c-a235-4ae5-a58a-81ca56dfbbb7");
                _container.RegisterType<IEvent, AfterShipShipmentLinkEvent>("AfterShipShipmentLinkEvent_99b37315-47e9-45a3-b316-55cb9e56ea1a");
                _container.RegisterType<IEvent, BeforeShipShipmentLinkEvent>("BeforeShipShipmentLinkEvent_73f4bc5a-20bd-465b-9dd7-e8e1797f3bc9");
                _container.RegisterType<IEvent, BeforeShipShipmentLinkEvent>("BeforeShipShipmentLinkEvent_73f4bc5a-20bd-465b-9dd7-e8e1797f3bc9");
                _container.RegisterType<IEvent, BeforeClearScreenLinkEvent>("BeforeClearScreenLinkEvent_51cb372f-d18f-4a99-8e4b-628344eda62d");
                _container.RegisterType<IEvent, AfterClearScreenLinkEvent>("AfterClearScreenLinkEvent_461ddd42-728d-4399-bf2d-88508df35052");
                _container.RegisterType<IEvent, BeforeAddPackageToScreenLinkEvent>("BeforeAddPackageToScreenLinkEvent_1c6f9eb9-91ab-4cf8-bc3b-5e201c5b0369");
                _container.RegisterType<IEvent, AfterAddPackageToScreenLinkEvent>("AfterAddPackageToScreenLinkEvent_41b29f1f-5992-4f59-b1dd-e9297ed299a5");
                _container.RegisterType<IEvent, BeforeSaveShipmentLinkEvent>("BeforeSaveShipmentLinkEvent_a9c7b69e-5b02-4ab5-a9ce-563f4704b9f4");
                _container.RegisterType<IEvent, AfterSaveShipmentLinkEvent>("AfterSaveShipmentLinkEvent_d3fe196e-2927-4b5b-955b-0957a3f41d22");
                _container.RegisterType<IEvent, BeforeSaveTemplateLinkEvent>("BeforeSaveTemplateLinkEvent_ad24e3f4-e5ec-429a-9779-4cd1d1fa2e97");
                _container.RegisterType<IEvent, AfterSaveTemplatesLinkEvent>("AfterSaveTemplatesLinkEvent_51386dd9-01fd-4990-9652-be4eabaf181f");
                _container.RegisterType<IEvent, BeforePrintAllLinkEvent>("BeforePrintAllLinkEvent_96e3370d-45f3-4ab3-a30c-f5e753cb5fbf");
                _container.RegisterType<IEvent, BeforeShipmentLeaveScreenLinkEvent>("BeforeShipmentLeaveScreenLinkEvent_1f024264-dace-43e6-b95a-761dd7413865");
                _container.RegisterType<IEvent, BeforePrintSomeLinkEvent>("BeforePrintSomeLinkEvent_6168a981-201f-4651-9d33-0de8e9a4192e");
                _container.RegisterType<IEvent, BeforeCloseLinkEvent>("BeforeCloseLinkEvent_f9029020-5d2f-413c-9585-b783d6baa18a");
                _container.RegisterType<IEvent, AfterCloseLinkEvent>("AfterCloseLinkEvent_528fc448-9ba3-45d0-ac84-5a70413b0f67");
                _container.RegisterType<IEvent, BeforeAddArticleToScreenLinkEvent>("BeforeAddArticleToScreenLinkEvent_8876ccda-11d5-442f-acac-f58399ffbf0e");
                _container.RegisterType<IEvent, AfterAddArticleToScreenLinkEvent>("AfterAddArticleToScreenLinkEvent_3e1951ac-6374-44a5-b596-506ad26d7321");
                _container.RegisterType<IEvent, BeforeUpdateAddressLinkEvent>("BeforeUpdateAddressLinkEvent_ef0929cb-c1b0-47b1-b544-ecd575ef6140");
                _container.RegisterType<IEvent, AfterUpdateAddressLinkEvent>("AfterUpdateAddressLinkEvent_4c74252d-4da3-4777-a3a3-c848a0b5d0a8");
                _container.RegisterType<IEvent, BeforeCreateEDILineItemLinkEvent>("BeforeCreateEDILineItemLinkEvent_2bcabbf1-99c6-4936-a455-02242267f139");
                _container.RegisterType<IEvent, AfterCreateEDILineItemLinkEvent>("AfterCreateEDILineItemLinkEvent_e54e4830-c6fe-42fa-980c-a223e95dc123");
                _container.RegisterType<IEvent, BeforeBatchProcessItemLinkEvent>("BeforeBatchProcessItemLinkEvent_288286e4-1581-4f52-b35c-0f64eaa054e8");
                _container.RegisterType<IEvent, AfterBatchProcessItemLinkEvent>("AfterBatchProcessItemLinkEvent_0fb332db-1fa1-41a7-be71-50258f8a49bb");
                _container.RegisterType<IEvent, AfterSentToScreenLinkEvent>("AfterSentToScreenLinkEvent_6c2c819d-edc2-416d-8392-2f31eed32d4b");
                // This key does not follow the class-name-plus-identifier layout of the lines
                // above, but any distinct string works as a Unity registration name.
                _container.RegisterType<IEvent, AfterLinkSetAddresses>("AfterLinkSetAddress-edc2-416d-8392-2f31eed32d4b");



                // C# script action hooks use the same named-registration scheme as the link
                // events, under the ICSharpScriptActionItem interface; keys only need to be unique
                // within this interface, so they do not collide with the IEvent keys.
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeClearLinkCSharp>("BeforeClearLinkChSharp_49936ee6-891d-4efe-8679-0d7866af71e6");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterClearScreenLinkCSharp>("AfterClearScreenLinkChSharp_6226aabb-6c2e-4341-a7cf-7b55b57d3b39");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeEDILineItemLinkCSharp>("BeforeEDILineItemLinkChSharp_a610cda7-e1eb-47ce-ad1a-cfc5e4c96ae8");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterEDILineItemLinkCSharp>("AfterEDILineItemLinkChSharp_a8fff75a-76ed-4eab-92b6-5f6a187d10f7");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeValidationAppliedLinkCSharp>("BeforeValidationAppliedLinkChSharp_25172ba9-ec76-43a2-aac1-e61db15e1747");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterValidationAppliedLinkCSharp>("AfterValidationAppliedLinkChSharp_331c45f3-af4a-4e22-883d-a21323be2d4c");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeSendShipmentToScreenLinkCSharp>("BeforeSendShipmentToScreenLinkChSharp_f591b733-e646-429a-927f-59f6f2ef7634");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterSentToScreenLinkCSharp>("AfterSentToScreenLinkChSharp_5351beec-0e59-4431-9d6c-24d3fc8b3452");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeEditShipmentLinkCSharp>("BeforeEditShipmentLinkChSharp_4d6ecd1f-75fa-425b-b4e9-25d126aad809");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeShipmentHistoryDeleteLinkCSharp>("BeforeShipmentHistoryDeleteLinkChSharp_97247c6d-a5b4-4740-a302-4ccb2d03a85d");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterShipmentHistoryDeleteLinkCSharp>("AfterShipmentHistoryDeleteLinkChSharp_fde04b11-aad6-44ca-8bcc-d7300bbd96f6");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeTemplateSentToScreenLinkCSharp>("BeforeTemplateSentToScreenLinkChSharp_b4ae49ab-d86a-44c4-bd1b-f02216ce44dc");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterTemplateSentToScreenLinkCSharp>("AfterTemplateSentToScreenLinkChSharp_3abc115c-8653-4485-8baf-54a802635fcf");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterAddressBookUpdatedLinkCSharp>("AfterAddressBookUpdatedLinkChSharp_3faa3793-b9f6-4daf-a9df-a9a91a11ebe8");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeAddressBookUpdatedLinkCSharp>("BeforeAddressBookUpdatedLinkChSharp_9e896bbf-254a-4891-ae82-6fd5b2f31a8c");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterShipShipmentLinkCSharp>("AfterShipShipmentLinkChSharp_4ba3423b-44f2-4865-b3ba-522b6e3506d6");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeShipShipmentLinkCSharp>("BeforeShipShipmentLinkChSharp_41e36327-c959-4b20-b79e-bcaad39c7cee");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforePrintAllLinkCSharp>("BeforePrintAllLinkChSharp_19ba8625-2e68-4d5e-88cf-ffd58d530d59");
                // The class name here starts with a lower-case letter and the key repeats that
                // spelling; both must be kept exactly as written for the type and the key to
                // match.
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, beforePrintSomeLinkCSharp>("beforePrintSomeLinkChSharp_847e217a-ebce-4214-b184-c978106b5a43");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterAddPackageToScreenLinkCSharp>("AfterAddPackageToScreenLinkChSharp_021bded2-958d-4d96-bb1a-e0101070ac4d");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeAddPackageToScreenLinkCSharp>("BeofreAddPackageToScreenLinkChSharp_500f0c49-38cd-4b5a-b148-1f3f230766e2");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterSaveShipmentLinkCSharp>("AfterSaveShipmentLinkChSharp_fe1c2f0a-a32d-445b-9ca6-a8db0bc047ad");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeSaveShipmentLinkCSharp>("BeforeSaveShipmentLinkChSharp_85b25862-f1ec-4536-954c-e1284c883eff");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeSaveTemplateLinkCSharp>("BeforeSaveTemplateLinkChSharp_f5881976-e337-4cf7-ab31-03d40bf05cb6");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterSaveTemplateLinkCSharp>("AfterSaveTemplateLinkChSharp_150ec775-843c-4c23-8e6a-bca9b65356df");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeShipmentLeaveScreenLinkCSharp>("BeforeShipmentLeaveScreenLinkChSharp_3e0c34ee-1cf8-4c3a-b642-b50e15ad9cc8");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterCloseLinkCSharp>("AfterCloseLinkChSharp_4e561d60-8817-4b83-a478-d753f2b8e25b");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeCloseLinkCSharp>("BeforeCloseLinkChSharp_ea554a61-4253-4bb5-a432-50711914e92b");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterAddArticleLinkCSharp>("AfterAddArticleLinkChSharp_913509ce-1139-492c-bde4-a92e1a87dcff");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeAddArticleLinkCSharp>("BeforeAddArticleLinkChSharp_5943500a-8e0c-480d-a694-49af2f752368");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterUpdateAddressLinkCSharp>("AfterUpdateAddressLinkChSharp_b7e3809c-b0b0-401c-a113-ba1018e41835");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeUpdateAddressLinkCSharp>("BeforeUpdateAddressLinkChSharp_53b20a1c-37db-4030-baf5-35dad4080920");
                // This key shares its trailing identifier with an earlier key but has a different
                // prefix, so the full strings differ and the two registrations stay separate.
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, AfterBatchProcessItemCSharp>("AfterBatchProcessItemCSharp_b7e3809c-b0b0-401c-a113-ba1018e41835");
                _container.RegisterType<PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem, BeforeBatchProcessItemCSharp>("BeforeBatchProcessItemCSharp_53b20a1c-37db-4030-baf5-35dad4080920");
            }
            catch (Exception ex)
            {
                String s = ex.Message;
                // Getting the logger is itself a resolve that can throw, for example if no ILogger
                // is registered; the empty catch below swallows that too, so no exception leaves
                // Initialize. Concatenating ex into the message calls its ToString, which includes
                // the exception type, message and stack trace.
                try
                {
                    _container.Resolve<ILogger>().Log("PELVAVIO Business Objects module initialization failed: " + ex, "PELVAVIO Business Objects", Priority.High, 0, TraceEventType.Error);
                }
                catch
                {
                }
            }



        }

        private void RegisterKnownTransactionTypes()
        {
            // Both services come from the container, so this method needs them registered before
            // Initialize runs; an unregistered interface makes Unity throw here.
            ITransactionStore ts = _container.Resolve<ITransactionStore>();
            string appDirectory = _container.Resolve<ILocalSettingsPath>().SettingsPath;
            // Pairs the ITNTShip interface with the display text "PELVAVIO Shipment" in the
            // store's list of transaction types.
            ts.TransactionTypes.Add(new PriraVik.Client.Infrastructure.Transaction.TransactionStoreItem(
               typeof(PELVAVIO.Shipping.BusinessObjects.Providers.ITNTShip), "PELVAVIO Shipment"));
        }
        #endregion
        /// <summary>
        /// A fixed constant string: every call returns the same value, so it identifies this module
        /// consistently across runs.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "04849acf-36f4-4e73-a39d-9dd50cb2f588"; }
        }

        /// <summary>
        /// Reads the static Paths.SettingsPath on every access rather than caching it, so a change
        /// to that value shows up at once.
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Same text as the Module attribute's name and the log source in Initialize; it is
        /// returned unchanged on every access.
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "PELVAVIO Business Objects"; }
        }
    }
}
