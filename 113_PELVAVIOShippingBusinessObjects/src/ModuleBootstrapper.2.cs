/*
 * Wires the PELVAVIO shipping business objects into a shared Unity container when the module
 * initializes. Initialize first adds a shipment transaction type to the transaction store. It then
 * maps service interfaces to implementations, some as per-container singletons and a few built at
 * once. Last, it registers many named IEvent, IEventQuickCreate and ICSharpScriptActionItem
 * mappings that sit side by side under distinct string keys. All steps run in one try block in a
 * fixed order, so the first exception stops every later registration and is then logged through
 * ILogger and swallowed.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Auth;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Invoices;
using PELVAVIO.Shipping.BusinessObjects.ConfigurationItems;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;
using PELVAVIO.Shipping.BusinessObjects.LinkCSharp;
using PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// The ModuleName here is the same text that ModuleDisplayName returns and that the failure log
    /// in Initialize uses as its source, so a rename should change all three together.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Business Objects")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. Both Initialize and
        /// RegisterKnownTransactionTypes read it, so every registration and resolve in this class
        /// goes to this one container.
        /// </summary>
        IUnityContainer _container;

        /// <summary>
        /// The container is passed in rather than created here, so all registrations land in
        /// whichever container built this module and become visible to everything else that
        /// resolves from it.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        #region IFixedModule Members

        public void RegisterModuleSecurity()
        {

        }
        #endregion

        /// <summary>
        /// Loads PELVAVIO specific registrations into the context using the container.
        /// </summary>
        public void Initialize()
        {
            // One try block covers every step below, so order matters: an exception at any line
            // leaves earlier registrations in place and skips all that follow.
            try
            {
                // Runs first, before any registration. If ITransactionStore or ILocalSettingsPath
                // cannot be resolved, Unity throws here and not one of this module's types gets
                // registered.
                RegisterKnownTransactionTypes();
                // With no lifetime manager, Unity builds a new ObjectViewer on each resolve.
                _container.RegisterType<IObjectViewer, ObjectViewer>();


                // ContainerControlledLifetimeManager makes this a singleton per container: every
                // resolve of ITNTConfigurationItems returns the same
                // PELVAVIOConfigurationItemService for as long as the container lives.
                _container.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());
                // Transient: each resolve of IServiceTypeList gets a fresh ServiceTypeList, so no
                // state is shared between callers.
                _container.RegisterType<IServiceTypeList, ServiceTypeList>();
                _container.RegisterType<ILoadItemsAfterStart, LoadAfterStartService>(new ContainerControlledLifetimeManager());
                // Resolving straight after a singleton registration builds the instance now,
                // during module load, rather than on first use. Unity keeps it, so later resolves
                // get this same object. Any dependency its constructor asks for must already be
                // registered at this point, and a constructor failure ends the try block here.
                _container.Resolve<ILoadItemsAfterStart>();
                // Singleton, so whatever on/off state ValidationOnOff holds is shared by every
                // caller that resolves IValidationOff.
                _container.RegisterType<IValidationOff, ValidationOnOff>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IAllowedServiceTypes, AllowedServiceTypes>(new ContainerControlledLifetimeManager());
                // Same eager pattern as ILoadItemsAfterStart: the singleton is built during load.
                // A failure here skips the printer, EDI, event and script registrations that
                // follow.
                _container.Resolve<IAllowedServiceTypes>();
                // Registered as a singleton but not resolved here, so Unity creates it on the
                // first request and reuses it afterwards.
                _container.RegisterType<IEndOfDayLogger, EndOfDayLogger>(new ContainerControlledLifetimeManager());
                
                // Transient registration: each resolve of IUKAddressLookup builds a new
                // UKAddressLookupService.
                _container.RegisterType<IUKAddressLookup, UKAddressLookupService>();

                // Named registration. The string key lets several ITNTConfigurationItem
                // implementations coexist in the container, since a second registration under the
                // same name would replace the first. A lookup must use the key exactly as written
                // here.
                _container.RegisterType<ITNTConfigurationItem,TradingPartnerID>("trde_ptrn");

                // Two more ITNTConfigurationItem mappings, each under its own key. Keys may hold
                // spaces, as the next line shows, and Unity compares them as whole strings.
                _container.RegisterType<ITNTConfigurationItem, ConsignmentConfiguration>("consignment_mod_type");
                _container.RegisterType<ITNTConfigurationItem, AllowErrorCorrection>("Allow Error Correction");

                // Transient and named like the other configuration items, so each resolve by this
                // key gives a new BatchErrorLabelTypeOption.
                _container.RegisterType<ITNTConfigurationItem, BatchErrorLabelTypeOption>("Label Type on Batch Error");

                // Singleton mapping for the printers service; the resolve that follows builds it
                // straight away.
                _container.RegisterType<IPrinters, ToolboxPrinters>(new ContainerControlledLifetimeManager());
                // Forces the shared printers instance to be built at load; any failure in its
                // constructor lands in the catch below, which logs it and skips every registration
                // after this line.
                _container.Resolve<IPrinters>();

                // Both EDI services are transient, so settings and upload objects are created
                // fresh for each caller.
                _container.RegisterType<IEDISettingsProvider, EDISettingsProvider>();
                _container.RegisterType<IEDIUploadWithDropProvider, EDIUpload>();

                // Eagerly built singleton, the same pattern used for ILoadItemsAfterStart. The
                // single LinkBeforeEventHolder exists before any later event mapping is registered
                // or resolved.
                _container.RegisterType<ILinkBeforeEventHolder, LinkBeforeEventHolder>(new ContainerControlledLifetimeManager());
                _container.Resolve<ILinkBeforeEventHolder>();
                // Singleton that is not resolved here, so IntegrationHelper is built lazily on
                // first request and then shared.
                _container.RegisterType<IIntegrationHelper, IntegrationHelper>(new ContainerControlledLifetimeManager());

                // Transient: each resolve of IPricingBuilder gets a new PricingBuilder.
                _container.RegisterType<IPricingBuilder, PricingBuilder>();

                // Singleton, so any count AutoBatchCounter keeps is common to all code that
                // resolves it and lasts as long as the container.
                _container.RegisterType<IAutoBatchCounter, AutoBatchCounter>(new ContainerControlledLifetimeManager());

                // One shared PELVAVIOShipmentProcessLogging per container for all shipment process
                // logging callers.
                _container.RegisterType<ITNTShipmentProcessLogging, PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());

                // A fifth named ITNTConfigurationItem mapping, keyed separately from the ones
                // above so it does not replace any of them.
                _container.RegisterType<ITNTConfigurationItem, AdvancedDebug>("process_log_type");

                // Passes this same container to RegisterIntegrations.Register. Anything that
                // method throws also lands in the catch below and skips the quick-create, event
                // and script mappings after it.
                RegisterIntegrations.Register(_container);

                // Import Quick Article Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkQuickImportArticles>("20200409_articles_import");
                // Import Quick Package Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkImportPackages>("20200409_package_import");
                // Import Quick Shipment Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkImportQuickCreate>("20190905_shipment_import");
                // Export Quick Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkExportQuickCreate>("20190905_shipment_export");
                // Export Quick Create EDI
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkExportQuickCreateEDI>("20190905_shipment_export_EDI");
                // Import RalriNia Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkImportRalriNia>("20200819_ralrinia_import");
                // Delete Export Quick Create
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.ShipmentDeleteQuickCreate>("20201002_delete_export");
                // Import Group Define Addresses
                _container.RegisterType<IEventQuickCreate, Shipping.BusinessObjects.Integration.LinkImportFullGroupAddress>("20201216_group_import");

                // event integrations
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterGroupShipmentLinkEvent>("AfterGroupShipmentLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                // Each IEvent mapping is named, so dozens of IEvent implementations can live in
                // one container. The full key string identifies a registration, and resolving by a
                // name that differs by even one character fails.
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeGroupShipmentLinkEvent>("BeforeGroupShipmentLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, AfterArticlesSentToScreen>("AfterArtcilesSentToScreen_9ee21e54-08c1-4759-855f-68185c3e7e93");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterPackagesSentToScreenLinkEvent>("AfterPackgeSentToScreenLinkEvent_9ee21e54-68185c3e7e93");

                // edi link events
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterEDIUploadLinkEvent>("AfterEDIUploadLinkEvent_9ee21e54-08c1-4759-855f-68185c3e7e93");
                // The suffix after the underscore differs from key to key, so the full strings
                // stay distinct and no registration replaces another.
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeEDIUploadLinkEvent>("BeforeEDIUploadLinkEvent_2c95f424-0420-406c-b243-8fd3ffa3224a");

                // Like every event mapping here, these are transient: each resolve by key builds a
                // new handler instance, so handlers keep no state between resolves.
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipmentValidationAppliedLinkEvent>("BeforeShipmentValidationAppliedLinkEvent_3fbfd155-def9-4d9c-b445-2b9009598c3e");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShipmentValidationAppliedLinkEvent>("AfterShipmentValidationAppliedLinkEvent_16b08981-1255-49d1-952f-ce25c104e66f");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipmentSentToScreenLinkEvent>("BeforeShipmentSentToScreenLinkEvent_b5b3b624-c9d2-489e-b21e-9209e1102bdb");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeEditShipmentLinkEvent>("BeforeEditShipmentLinkEvent_49696335-77b7-43df-9a42-766ee51c482b");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipmentHistoryDeleteLinkEvent>("BeforeShipmentHistoryDeleteLinkEvent_5e685e80-d325-43fa-ac35-174acebf4177");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShimpentHistoryDeleteLinkEvent>("AfterShimpentHistoryDeleteLinkEvent_f28a437e-6bd8-4034-9519-94fb52b305c7");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeTemplateSendToScreenLinkEvent>("BeforeTemplateSendToScreenLinkEvent_4efe253b-2ac7-4320-b87c-609ae7fe92b9");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterTemplateSendToScreenLinkEvent>("AfterTemplateSendToScreenLinkEvent_fdb57a23-88c4-4cd7-8738-254027a0bf69");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterAddressBookUpdatedLinkEvent>("AddressBookUpdatedLinkEvent_0be9cd06-f593-449f-84ec-aa3385dd4a85");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeAddressBookUpdatedLinkEvent>("BeforeAddressBookUpdatedLinkEvent_e6b0585c-a235-4ae5-a58a-81ca56dfbbb7");

                // Ship-shipment handlers registered under their own keys, in the same before/after
                // pairing as the other screen and save events.
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShipShipmentLinkEvent>("AfterShipShipmentLinkEvent_99b37315-47e9-45a3-b316-55cb9e56ea1a");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipShipmentLinkEvent>("BeforeShipShipmentLinkEvent_73f4bc5a-20bd-465b-9dd7-e8e1797f3bc9");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipShipmentLinkEvent>("BeforeShipShipmentLinkEvent_73f4bc5a-20bd-465b-9dd7-e8e1797f3bc9");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeClearScreenLinkEvent>("BeforeClearScreenLinkEvent_51cb372f-d18f-4a99-8e4b-628344eda62d");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterClearScreenLinkEvent>("AfterClearScreenLinkEvent_461ddd42-728d-4399-bf2d-88508df35052");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeAddPackageToScreenLinkEvent>("BeforeAddPackageToScreenLinkEvent_1c6f9eb9-91ab-4cf8-bc3b-5e201c5b0369");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterAddPackageToScreenLinkEvent>("AfterAddPackageToScreenLinkEvent_41b29f1f-5992-4f59-b1dd-e9297ed299a5");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeSaveShipmentLinkEvent>("BeforeSaveShipmentLinkEvent_a9c7b69e-5b02-4ab5-a9ce-563f4704b9f4");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterSaveShipmentLinkEvent>("AfterSaveShipmentLinkEvent_d3fe196e-2927-4b5b-955b-0957a3f41d22");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeSaveTemplateLinkEvent>("BeforeSaveTemplateLinkEvent_ad24e3f4-e5ec-429a-9779-4cd1d1fa2e97");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterSaveTemplatesLinkEvent>("AfterSaveTemplatesLinkEvent_51386dd9-01fd-4990-9652-be4eabaf181f");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforePrintAllLinkEvent>("BeforePrintAllLinkEvent_96e3370d-45f3-4ab3-a30c-f5e753cb5fbf");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeShipmentLeaveScreenLinkEvent>("BeforeShipmentLeaveScreenLinkEvent_1f024264-dace-43e6-b95a-761dd7413865");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforePrintSomeLinkEvent>("BeforePrintSomeLinkEvent_6168a981-201f-4651-9d33-0de8e9a4192e");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeCloseLinkEvent>("BeforeCloseLinkEvent_f9029020-5d2f-413c-9585-b783d6baa18a");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterCloseLinkEvent>("AfterCloseLinkEvent_528fc448-9ba3-45d0-ac84-5a70413b0f67");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeAddArticleToScreenLinkEvent>("BeforeAddArticleToScreenLinkEvent_8876ccda-11d5-442f-acac-f58399ffbf0e");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterAddArticleToScreenLinkEvent>("AfterAddArticleToScreenLinkEvent_3e1951ac-6374-44a5-b596-506ad26d7321");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeUpdateAddressLinkEvent>("BeforeUpdateAddressLinkEvent_ef0929cb-c1b0-47b1-b544-ecd575ef6140");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterUpdateAddressLinkEvent>("AfterUpdateAddressLinkEvent_4c74252d-4da3-4777-a3a3-c848a0b5d0a8");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeCreateEDILineItemLinkEvent>("BeforeCreateEDILineItemLinkEvent_2bcabbf1-99c6-4936-a455-02242267f139");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterCreateEDILineItemLinkEvent>("AfterCreateEDILineItemLinkEvent_e54e4830-c6fe-42fa-980c-a223e95dc123");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeBatchProcessItemLinkEvent>("BeforeBatchProcessItemLinkEvent_288286e4-1581-4f52-b35c-0f64eaa054e8");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterBatchProcessItemLinkEvent>("AfterBatchProcessItemLinkEvent_0fb332db-1fa1-41a7-be71-50258f8a49bb");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterSentToScreenLinkEvent>("AfterSentToScreenLinkEvent_6c2c819d-edc2-416d-8392-2f31eed32d4b");
                _container.RegisterType<IEvent, PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterLinkSetAddresses>("AfterLinkSetAddress-edc2-416d-8392-2f31eed32d4b");

                // ICSharpScriptActionItem mappings follow the same scheme as the IEvent ones:
                // transient, one distinct key each, in before/after pairs.
                _container.RegisterType<ICSharpScriptActionItem, BeforeClearLinkCSharp>("BeforeClearLinkChSharp_49936ee6-891d-4efe-8679-0d7866af71e6");
                _container.RegisterType<ICSharpScriptActionItem, AfterClearScreenLinkCSharp>("AfterClearScreenLinkChSharp_6226aabb-6c2e-4341-a7cf-7b55b57d3b39");
                _container.RegisterType<ICSharpScriptActionItem, BeforeEDILineItemLinkCSharp>("BeforeEDILineItemLinkChSharp_a610cda7-e1eb-47ce-ad1a-cfc5e4c96ae8");
                _container.RegisterType<ICSharpScriptActionItem, AfterEDILineItemLinkCSharp>("AfterEDILineItemLinkChSharp_a8fff75a-76ed-4eab-92b6-5f6a187d10f7");
                _container.RegisterType<ICSharpScriptActionItem, BeforeValidationAppliedLinkCSharp>("BeforeValidationAppliedLinkChSharp_25172ba9-ec76-43a2-aac1-e61db15e1747");
                _container.RegisterType<ICSharpScriptActionItem, AfterValidationAppliedLinkCSharp>("AfterValidationAppliedLinkChSharp_331c45f3-af4a-4e22-883d-a21323be2d4c");
                _container.RegisterType<ICSharpScriptActionItem, BeforeSendShipmentToScreenLinkCSharp>("BeforeSendShipmentToScreenLinkChSharp_f591b733-e646-429a-927f-59f6f2ef7634");
                _container.RegisterType<ICSharpScriptActionItem, AfterSentToScreenLinkCSharp>("AfterSentToScreenLinkChSharp_5351beec-0e59-4431-9d6c-24d3fc8b3452");
                _container.RegisterType<ICSharpScriptActionItem, BeforeEditShipmentLinkCSharp>("BeforeEditShipmentLinkChSharp_4d6ecd1f-75fa-425b-b4e9-25d126aad809");
                _container.RegisterType<ICSharpScriptActionItem, BeforeShipmentHistoryDeleteLinkCSharp>("BeforeShipmentHistoryDeleteLinkChSharp_97247c6d-a5b4-4740-a302-4ccb2d03a85d");
                _container.RegisterType<ICSharpScriptActionItem, AfterShipmentHistoryDeleteLinkCSharp>("AfterShipmentHistoryDeleteLinkChSharp_fde04b11-aad6-44ca-8bcc-d7300bbd96f6");
                _container.RegisterType<ICSharpScriptActionItem, BeforeTemplateSentToScreenLinkCSharp>("BeforeTemplateSentToScreenLinkChSharp_b4ae49ab-d86a-44c4-bd1b-f02216ce44dc");
                _container.RegisterType<ICSharpScriptActionItem, AfterTemplateSentToScreenLinkCSharp>("AfterTemplateSentToScreenLinkChSharp_3abc115c-8653-4485-8baf-54a802635fcf");
                _container.RegisterType<ICSharpScriptActionItem, AfterAddressBookUpdatedLinkCSharp>("AfterAddressBookUpdatedLinkChSharp_3faa3793-b9f6-4daf-a9df-a9a91a11ebe8");
                _container.RegisterType<ICSharpScriptActionItem, BeforeAddressBookUpdatedLinkCSharp>("BeforeAddressBookUpdatedLinkChSharp_9e896bbf-254a-4891-ae82-6fd5b2f31a8c");
                _container.RegisterType<ICSharpScriptActionItem, AfterShipShipmentLinkCSharp>("AfterShipShipmentLinkChSharp_4ba3423b-44f2-4865-b3ba-522b6e3506d6");
                _container.RegisterType<ICSharpScriptActionItem, BeforeShipShipmentLinkCSharp>("BeforeShipShipmentLinkChSharp_41e36327-c959-4b20-b79e-bcaad39c7cee");
                _container.RegisterType<ICSharpScriptActionItem, BeforePrintAllLinkCSharp>("BeforePrintAllLinkChSharp_19ba8625-2e68-4d5e-88cf-ffd58d530d59");
                _container.RegisterType<ICSharpScriptActionItem, beforePrintSomeLinkCSharp>("beforePrintSomeLinkChSharp_847e217a-ebce-4214-b184-c978106b5a43");
                _container.RegisterType<ICSharpScriptActionItem, AfterAddPackageToScreenLinkCSharp>("AfterAddPackageToScreenLinkChSharp_021bded2-958d-4d96-bb1a-e0101070ac4d");
                // The key string, not the class name, identifies a registration. Keys must stay
                // exactly as written even where their spelling differs from the class they map to.
                _container.RegisterType<ICSharpScriptActionItem, BeforeAddPackageToScreenLinkCSharp>("BeofreAddPackageToScreenLinkChSharp_500f0c49-38cd-4b5a-b148-1f3f230766e2");
                _container.RegisterType<ICSharpScriptActionItem, AfterSaveShipmentLinkCSharp>("AfterSaveShipmentLinkChSharp_fe1c2f0a-a32d-445b-9ca6-a8db0bc047ad");
                _container.RegisterType<ICSharpScriptActionItem, BeforeSaveShipmentLinkCSharp>("BeforeSaveShipmentLinkChSharp_85b25862-f1ec-4536-954c-e1284c883eff");
                _container.RegisterType<ICSharpScriptActionItem, BeforeSaveTemplateLinkCSharp>("BeforeSaveTemplateLinkChSharp_f5881976-e337-4cf7-ab31-03d40bf05cb6");
                _container.RegisterType<ICSharpScriptActionItem, AfterSaveTemplateLinkCSharp>("AfterSaveTemplateLinkChSharp_150ec775-843c-4c23-8e6a-bca9b65356df");
                _container.RegisterType<ICSharpScriptActionItem, BeforeShipmentLeaveScreenLinkCSharp>("BeforeShipmentLeaveScreenLinkChSharp_3e0c34ee-1cf8-4c3a-b642-b50e15ad9cc8");
                _container.RegisterType<ICSharpScriptActionItem, AfterCloseLinkCSharp>("AfterCloseLinkChSharp_4e561d60-8817-4b83-a478-d753f2b8e25b");
                _container.RegisterType<ICSharpScriptActionItem, BeforeCloseLinkCSharp>("BeforeCloseLinkChSharp_ea554a61-4253-4bb5-a432-50711914e92b");
                _container.RegisterType<ICSharpScriptActionItem, AfterAddArticleLinkCSharp>("AfterAddArticleLinkChSharp_913509ce-1139-492c-bde4-a92e1a87dcff");
                _container.RegisterType<ICSharpScriptActionItem, BeforeAddArticleLinkCSharp>("BeforeAddArticleLinkChSharp_5943500a-8e0c-480d-a694-49af2f752368");
                _container.RegisterType<ICSharpScriptActionItem, AfterUpdateAddressLinkCSharp>("AfterUpdateAddressLinkChSharp_b7e3809c-b0b0-401c-a113-ba1018e41835");
                _container.RegisterType<ICSharpScriptActionItem, BeforeUpdateAddressLinkCSharp>("BeforeUpdateAddressLinkChSharp_53b20a1c-37db-4030-baf5-35dad4080920");
                // The suffix repeats the one on the AfterUpdateAddressLinkCSharp key, but Unity
                // compares the whole name, and the prefixes differ, so both registrations stay
                // separate.
                _container.RegisterType<ICSharpScriptActionItem, PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions.AfterBatchProcessItemCSharp>("AfterBatchProcessItemCSharp_b7e3809c-b0b0-401c-a113-ba1018e41835");
                _container.RegisterType<ICSharpScriptActionItem, PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions.BeforeBatchProcessItemCSharp>("BeforeBatchProcessItemCSharp_53b20a1c-37db-4030-baf5-35dad4080920");


                
            }
            catch (Exception ex)
            {
                // The failure is written to the program's log and not rethrown, so the module still
                // loads with only the registrations made before it.
                var e = ex.Message;
                // A nested try, because resolving or calling the logger can fail too. The empty
                // catch below swallows that second failure, so Initialize never lets an exception
                // escape.
                try
                {
                    // Concatenating ex calls Exception.ToString, so the log line carries the
                    // exception type, message and stack trace, not just the message text.
                    _container.Resolve<ILogger>().Log("PELVAVIO Business Objects module initialization failed: " + ex, "PELVAVIO Business Objects", Priority.High, 0, TraceEventType.Error);
                }
                catch
                {
                }
            }
            
        }




        /// <summary>
        /// Adds this module's shipment interface to the shared transaction store under the display
        /// name "PELVAVIO Shipment". Calling this twice adds a second entry, since the code does
        /// not check for an existing one.
        /// </summary>
        void RegisterKnownTransactionTypes()
        {
            // If ITransactionStore is not registered in the container before this module loads,
            // Unity throws here and the whole try block in Initialize ends.
            ITransactionStore store = _container.Resolve<ITransactionStore>();
            // ILocalSettingsPath must also be registered before this module initializes, or this
            // resolve throws before the transaction type is added.
            var tempPath = _container.Resolve<ILocalSettingsPath>();

            var settingspath = tempPath.SettingsPath;

            // Stores the ITNTShip interface type, not an instance, paired with its display name,
            // so whoever reads the store decides when and how to build it.
            store.TransactionTypes.Add(new TransactionStoreItem(typeof(ITNTShip), "PELVAVIO Shipment"));

            
        }

        /// <summary>
        /// Returns a constant, so the module's identity string is the same on every call and every
        /// run.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "04849acf-36f4-4e73-a39d-9dd50cb2f588"; }
        }

        /// <summary>
        /// Reads the static Paths.SettingsPath, not the ILocalSettingsPath instance that
        /// RegisterKnownTransactionTypes resolves from the container.
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "PELVAVIO Business Objects"; }
        }
        }
}
