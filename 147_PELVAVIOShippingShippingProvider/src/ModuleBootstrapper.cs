using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.ShippingProvider.Configuration;
using PELVAVIO.Shipping.ShippingProvider.Services;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.Shipping.ShippingProvider.LinkCSharp;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;
using Unity.Lifetime;

namespace PELVAVIO.Shipping.ShippingProvider
{
	#region Module Bootstrapper

	/// <summary>
	/// This class represents the PELVAVIO Shipping Provider module.
	/// </summary>
	[Module(ModuleName = "PELVAVIO Shipping Provider")]
	public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
	{

		/// <summary>
		/// container
		/// </summary>
		private IUnityContainer _container;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModuleBootstrapper"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public ModuleBootstrapper(IUnityContainer container)
		{
			// The container is kept so that Initialize can register the module's types after
			// construction.
			_container = container;
		}

		/// <summary>
		/// Registers the module's security.
		/// </summary>
		public void RegisterModuleSecurity()
		{
			//no security element yet
		}

		/// <summary>
		/// Performs module initialization.
		/// </summary>
		public void Initialize()
		{
			// If a registration throws, none of the registrations after it in this block are made,
			// and the exception is passed on to the caller of Initialize.
			try
			{
				//PELVAVIO Online Shipping Provider
				_container.RegisterType<ITNTOnlineShipping, PELVAVIOShipping>("PELVAVIO Online Shipping Provider");

				//PELVAVIO Shipping Provider
				_container.RegisterType<ITNTShip, PELVAVIOShippingProvider>();

				//PELVAVIO ConfigurationItemsService
				_container.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());

				//XPS printing Options
				_container.RegisterType<ITNTConfigurationItem, XPSPrintingOption>("XPS Printing");

                //Save ZPL/EPL Label File as PDF Option
                _container.RegisterType<ITNTConfigurationItem, SaveLabelFileAsPDFOption>("Save ZPL/EPL Label File as PDF");

				//PELVAVIO Print ACS Dry Ice Document
				_container.RegisterType<ITNTConfigurationItem, PrintACSDryIceDocumentOption>("Print ACS Dry Ice Document");

				//PELVAVIO Never Print Commercial Invoice Option
				_container.RegisterType<ITNTConfigurationItem, NeverPrintCommercialInvoice>("Never Print CI");

				//PELVAVIO Manifest Printing Options
				_container.RegisterType<ITNTConfigurationItem, DetailedManifestPrintOption>("Manifest Printing - Detailed");
				// The manifest print options share the ITNTConfigurationItem interface and are
				// told apart only by their registration names.
				_container.RegisterType<ITNTConfigurationItem, SummaryManifestPrintOption>("Manifest Printing - Summary");
				_container.RegisterType<ITNTConfigurationItem, PDF417ManifestPrintOption>("Manifest Printing - PDF417");

                _container.RegisterType<ITNTConfigurationItem, PDF417Option>("PDF417 Format");

				//PELVAVIO Label Options
				_container.RegisterType<ITNTConfigurationItem, PELVAVIOLabel>("PELVAVIO Label Type");

				//PELVAVIO Print Account Option
				_container.RegisterType<ITNTConfigurationItem, PrintAccountOnLabelOption>("Print Account on Label");

				//PELVAVIO Express Label Builder
				_container.RegisterType<IExpressLabelBuilder, ExpressLabelBuilder>();

				//PELVAVIO ExpressConnect Builder
				_container.RegisterType<IExpressConnectBuilder, ExpressConnectBuilder>();

				//PELVAVIO Print manager
				_container.RegisterType<IPrintManager, PrintManager>();

				//PELVAVIO Pricing API manager
				_container.RegisterType<ITNTPricingAPIManager, PELVAVIOPricingAPIManager>();

				// PELVAVIO platform link events
				_container.RegisterType<IEvent, BeforePrintDocumentLinkEvent>("BeforePrintDocumentLinkEvent_658451c4-3765-45b8-b3b2-26350faac42a");
				// Each IEvent is registered under its own name; a second registration with the
				// same interface and name replaces the earlier mapping, so names must stay unique.
				_container.RegisterType<IEvent, AfterPrintDocumentLinkEvent>("AfterPrintDocumentLinkEvent_5bcabe51-6342-43f6-a282-cd992240945a");
				_container.RegisterType<IEvent, BeforeCreateDocumentLinkEvent>("BeforeCreateDocumentLinkEvent_d17bdd12-d611-441f-8092-dd770568e78f");
				_container.RegisterType<IEvent, AfterCreateDocumentLinkEvent>("AfterCreateDocumentLinkEvent_33348900-e87a-437e-bb45-1a7f31a65eaa");
                _container.RegisterType<IEvent, BeforePrintLabelLinkEvent>("BeforePrintLabelLinkEvent_312d97c3-a6f2-43e6-a62b-a60ae90ea956");
                _container.RegisterType<IEvent, AfterPrintLabelLinkEvent>("AfterPrintLabelLinkEvent_d5b339f9-7be7-42d5-b020-2892f86c7cb3");

				// PELVAVIO platform link C#
				_container.RegisterType<ICSharpScriptActionItem, AfterEDIUploadLinkCSharp>("AfterEDIUploadLinkChSharp_44b5670a-f91a-42c0-82a8-712830bd8756");
				// Registration names are used exactly as written, so keep the spelling and the
				// GUID suffix unchanged for each script action item.
				_container.RegisterType<ICSharpScriptActionItem, BeforeEDIUploadLinkCSharp>("BeforeEDIUploadLinkChSharp_8be7023f-1e9e-4ac3-b88a-3eb6396d35ab");
				_container.RegisterType<ICSharpScriptActionItem, BeforePrintDocumentLinkCSharp>("BeforePrintDocumentLinkChSharp_9124677d-16a2-4803-949a-43eeef2f9b09");
				_container.RegisterType<ICSharpScriptActionItem, AfterPrintDocumentLinkCSharp>("AfterPrintDocumentLinkChSharp_a90b1003-1a4f-47b5-9fa0-fb6ccc94330c");
				_container.RegisterType<ICSharpScriptActionItem, BeforePrintLabelLinkCSharp>("BeforePrintLabelLinkChSharp_6cde3582-ebac-457f-9906-329dc48ac9bd");
				_container.RegisterType<ICSharpScriptActionItem, AfterPrintLabelLinkCSharp>("AfterPrintLabelLinkChSharp_60544e75-1709-4288-896f-7ad8628073f1");
				_container.RegisterType<ICSharpScriptActionItem, BeforeCreateDocumentLinkCSharp>("BeforeCreateDocumentLinkChSharp_aafc3d75-9170-45b1-bc06-6aafecc1632f");
				_container.RegisterType<ICSharpScriptActionItem, AfterCreateDocumentLinkCSharp>("AfterCreateDocumentLinkChSharp_3ca64962-6d97-4556-b59a-7fc51e8a2914");
				
				// ContainerControlledLifetimeManager keeps one EventListener per container, so the
				// Resolve below and any later resolve get the same instance.
				_container.RegisterType<IEventListener, EventListener>(new ContainerControlledLifetimeManager());
				// Resolving right after the singleton registration creates the one shared
				// EventListener during startup instead of on first use, so the registration above
				// must come first.
				IEventListener eventListener = _container.Resolve<IEventListener>();

				//Shipment Process Logging
				_container.RegisterType<ITNTShipmentProcessLogging, PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());
			}
			catch (Exception ex)
			{
				// The message is read here and the exception is rethrown to the module loader.
				string errStr = ex.Message;
				throw;
			}
		}

		#region IBaseModule Members

		/// <summary>
		/// Gets the module's GUID.
		/// </summary>
		/// <value>The module unique GUID.</value>
		public string ModuleUniqueGUID
		{
			get
			{
				// A fixed literal, so every call and every run returns the same identifier.
				return "67b92666-7098-4427-9d0b-9ace7c0ae671";
			}
		}

		/// <summary>
		/// Gets the module's configuration file absolute path
		/// </summary>
		/// <value>The setting path.</value>
		public string SettingPath
		{
			get
			{
				return Paths.SettingsPath;
			}
		}
		/// <summary>
		/// Gets the module's display name
		/// </summary>
		/// <value>The name of the module display.</value>
		public string ModuleDisplayName
		{
			get
			{
				// Matches the ModuleName given in the Module attribute on this class.
				return "PELVAVIO Shipping Provider";
			}
		}
		#endregion
	}
	#endregion

}
