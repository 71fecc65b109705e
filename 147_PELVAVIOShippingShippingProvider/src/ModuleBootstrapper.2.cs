/*
 * Registers this shipping provider's services with the Unity container when the Prism module
 * loads, and reports the module's identifier, display name and settings path. Initialize does all
 * the work in one fixed order: service mappings, named configuration options, named link events
 * and script actions, then the event listener, which is created on the spot, and finally shipment
 * logging. If any step throws, the remaining registrations are skipped and Initialize still
 * returns normally.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PELVAVIO.Shipping.ShippingProvider.Configuration;
using PELVAVIO.Shipping.ShippingProvider.LinkCSharp;
using PELVAVIO.Shipping.ShippingProvider.Services;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider
{
    [Module(ModuleName = "PELVAVIO Shipping Provider")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        /// <summary>
        /// Supplied through the constructor; every registration in Initialize goes into this
        /// container, so its lifetime bounds the singletons created here.
        /// </summary>
        private IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Intentionally empty, so the module registers no security entries.
        /// </summary>
        public void RegisterModuleSecurity()
        {

        }

        public void Initialize()
        {
            try
            {
                // A named mapping, so callers must resolve ITNTOnlineShipping with this exact name
                // to get this implementation.
                _container.RegisterType<ITNTOnlineShipping, PELVAVIOShipping>("PELVAVIO Online Shipping Provider");
                _container.RegisterType<ITNTShip, PELVAVIOShippingProvider>();
                // ContainerControlledLifetimeManager gives one shared instance per container, so
                // every resolve returns the same configuration item service.
                _container.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());
                // Each option is a named mapping of the same interface. Unity keeps named
                // registrations side by side and ResolveAll returns them all, but reusing a name
                // replaces the earlier mapping, so each name must stay unique.
                _container.RegisterType<ITNTConfigurationItem, XPSPrintingOption>("XPS Printing");
                _container.RegisterType<ITNTConfigurationItem, PrintACSDryIceDocumentOption>("Print ACS Dry Ice Document");
                _container.RegisterType<ITNTConfigurationItem, NeverPrintCommercialInvoice>("Never Print CI");
                _container.RegisterType<ITNTConfigurationItem, DetailedManifestPrintOption>("Manifest Printing - Detailed");
                _container.RegisterType<ITNTConfigurationItem, SummaryManifestPrintOption>("Manifest Printing - Summary");
                _container.RegisterType<ITNTConfigurationItem, PDF417ManifestPrintOption>("Manifest Printing - PDF417");
                _container.RegisterType<ITNTConfigurationItem, PDF417Option>("PDF417 Format");
                _container.RegisterType<ITNTConfigurationItem, PELVAVIOLabel>("PELVAVIO Label Type");
                _container.RegisterType<ITNTConfigurationItem, PrintAccountOnLabelOption>("Print Account on Label");
                _container.RegisterType<IExpressLabelBuilder, ExpressLabelBuilder>();
                _container.RegisterType<IExpressConnectBuilder, ExpressConnectBuilder>();
                _container.RegisterType<IPrintManager, PrintManager>();
                _container.RegisterType<ITNTPricingAPIManager, PELVAVIOPricingAPIManager>();
                // The part after the underscore makes each event name unique, and lookups by name
                // must match the whole string.
                _container.RegisterType<IEvent, BeforePrintDocumentLinkEvent>("BeforePrintDocumentLinkEvent_658451c4-3765-45b8-b3b2-26350faac42a");
                _container.RegisterType<IEvent, AfterPrintDocumentLinkEvent>("AfterPrintDocumentLinkEvent_5bcabe51-6342-43f6-a282-cd992240945a");
                _container.RegisterType<IEvent, BeforeCreateDocumentLinkEvent>("BeforeCreateDocumentLinkEvent_d17bdd12-d611-441f-8092-dd770568e78f");
                _container.RegisterType<IEvent, AfterCreateDocumentLinkEvent>("AfterCreateDocumentLinkEvent_33348900-e87a-437e-bb45-1a7f31a65eaa");
                _container.RegisterType<IEvent, BeforePrintLabelLinkEvent>("BeforePrintLabelLinkEvent_312d97c3-a6f2-43e6-a62b-a60ae90ea956");
                _container.RegisterType<IEvent, AfterPrintLabelLinkEvent>("AfterPrintLabelLinkEvent_d5b339f9-7be7-42d5-b020-2892f86c7cb3");
                // These names are spelled with "ChSharp" while the type names use "CSharp". Any
                // lookup must use the registered spelling.
                _container.RegisterType<ICSharpScriptActionItem, AfterEDIUploadLinkCSharp>("AfterEDIUploadLinkChSharp_44b5670a-f91a-42c0-82a8-712830bd8756");
                _container.RegisterType<ICSharpScriptActionItem, BeforeEDIUploadLinkCSharp>("BeforeEDIUploadLinkChSharp_8be7023f-1e9e-4ac3-b88a-3eb6396d35ab");
                _container.RegisterType<ICSharpScriptActionItem, BeforePrintDocumentLinkCSharp>("BeforePrintDocumentLinkChSharp_9124677d-16a2-4803-949a-43eeef2f9b09");
                _container.RegisterType<ICSharpScriptActionItem, AfterPrintDocumentLinkCSharp>("AfterPrintDocumentLinkChSharp_a90b1003-1a4f-47b5-9fa0-fb6ccc94330c");
                _container.RegisterType<ICSharpScriptActionItem, BeforePrintLabelLinkCSharp>("BeforePrintLabelLinkChSharp_6cde3582-ebac-457f-9906-329dc48ac9bd");
                _container.RegisterType<ICSharpScriptActionItem, AfterPrintLabelLinkCSharp>("AfterPrintLabelLinkChSharp_60544e75-1709-4288-896f-7ad8628073f1");
                _container.RegisterType<ICSharpScriptActionItem, BeforeCreateDocumentLinkCSharp>("BeforeCreateDocumentLinkChSharp_aafc3d75-9170-45b1-bc06-6aafecc1632f");
                _container.RegisterType<ICSharpScriptActionItem, AfterCreateDocumentLinkCSharp>("AfterCreateDocumentLinkChSharp_3ca64962-6d97-4556-b59a-7fc51e8a2914");
                // Registered as a container-wide singleton, so the Resolve below creates the one
                // instance the container then keeps alive.
                _container.RegisterType<IEventListener, EventListener>(new ContainerControlledLifetimeManager());

                // Automatically start this on load
                _container.Resolve<IEventListener>();
                // Registered after the listener has been resolved, so it is not available while
                // the listener is being constructed.
                _container.RegisterType<ITNTShipmentProcessLogging, PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());
            }

            catch (System.Exception ex)
            {
                // The message is only stored in a local, so the exception has no further effect
                // and the module still counts as loaded.
                var test = ex.Message;
            }

        }

        public string ModuleUniqueGUID
        {
            // A fixed identifier returned on every call. Changing it makes the module appear to be
            // a different one.
            get { return "67b92666-7098-4427-9d0b-9ace7c0ae671"; }
        }

        public string SettingPath
        {
            // Taken directly from Paths.SettingsPath on each access.
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "PELVAVIO Shipping Provider"; }
        }
    }
}
