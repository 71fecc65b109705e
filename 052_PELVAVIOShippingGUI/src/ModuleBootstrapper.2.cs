/*
 * Registers a shipping module with a Prism/Unity desktop host. Initialize runs
 * RegisterViewsAndServices, which maps view and view-model interfaces to concrete types in the
 * shared container and adds named actions and configuration items. It then builds the startup
 * service, adds menu entries and setup screens, and finally registers the module's security item.
 * The constructor only stores the injected container, region manager, menu registry, logger and
 * security registry, so none of this happens until Initialize is called. MenuDisplayImage supplies
 * the icon passed with every menu item registered here.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Utils;
using PriraVik.Desktop.Client.Primitives;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Prism.Modularity;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ConfigurationItems;
using PELVAVIO.Shipping.GUI.LinkActions;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Models.Security;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.ViewModels;
using PELVAVIO.Shipping.GUI.Views;
using System;
namespace PELVAVIO.Shipping.GUI {
   /// <summary>
   /// The Module attribute gives Prism's module catalog the name it uses to identify and load this
   /// class.
   /// </summary>
   [Module(ModuleName = "PELVAVIO Shipping")]
   public class ModuleBootstrapper : IBaseModule {
      #region Constructors
      /// <summary>
      /// Only stores the injected services in fields; no container registration or menu work
      /// happens until Initialize runs.
      /// </summary>
      public ModuleBootstrapper(IUnityContainer container,
                                IRegionManager regionManager,
                                IApplicationMenuRegistry menuRegistry,
                                ILogger logger, 
                                ISecuritySecuredItemRegistry securityRegistry) {
         _container = container;
         _regionManager = regionManager;
         _menus = menuRegistry;
         _logger = logger;
         _securityRegistry = securityRegistry;
      }
      #endregion

      #region IModule Methods

      /// <summary>
      /// Returns the same constant identifier on every call.
      /// </summary>
      public string ModuleUniqueGUID {
         get { return "30adaa8d-28fc-494a-bb1d-7f8e090d5534"; }
      }

      /// <summary>
      /// Wraps a single module-level secured item, built from Menu.Name and Menu.Key, in a list and
      /// hands it to the security registry; it is called as the last step of
      /// RegisterViewsAndServices.
      /// </summary>
      public void RegisterModuleSecurity() {
         var innerModules = new List<SecuredItem>();
         innerModules.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
         _securityRegistry.RegisterSecureItem(innerModules);
      }


      public BitmapFrame MenuDisplayImage {
         get {
            var assemblyString = Assembly.GetExecutingAssembly().FullName;
            const string imageUrl = "Views/Images/Icon.png";
            var artifactUri = new Uri("pack://application:,,,/" + assemblyString + ";component/" + imageUrl,
                                      UriKind.RelativeOrAbsolute);
            // A new BitmapFrame is created on each get; RegisterViewsAndServices reads this
            // property once for every menu item it registers.
            return BitmapFrame.Create(artifactUri);
         }
      }

      /// <summary>
      /// Gets the display name for the module.
      /// </summary>
      /// <value>The name of the module.</value>
      public string ModuleDisplayName {
         get { return "PELVAVIO Shipping"; }
      }

      /// <summary>
      /// Gets the setting path for module specific settings
      /// </summary>
      /// <value>The path.</value>
      public string SettingPath {
         get { return Paths.SettingsPath; }
      }

      /// <summary>
      /// Gets the module's log names.
      /// </summary>
      /// <value>The name of the log.</value>
      public string[] LogNames {
         // Builds a new one-element array on each get.
         get { 
            var logs = new List<string>();
            logs.Add("PELVAVIO Shipping");
            return logs.ToArray();
         }
      }

      /// <summary>
      /// RegisterType calls without a lifetime manager are transient in Unity: every Resolve of the
      /// interface creates a new instance of the mapped class.
      /// </summary>
      protected void RegisterViewsAndServices() {


         _container.RegisterType<IUKAddressFinderPopupViewModel, UKAddressFinderPopupViewModel>();
         _container.RegisterType<IUKAddressFinderPopupView, UKAddressFinderPopupView>();



         _container.RegisterType<ITNTPrintersPopupViewModel, PELVAVIOPrintersPopupViewModel>();
         _container.RegisterType<ITNTPrintersPopupView, PELVAVIOPrintersPopupView>();


         _container.RegisterType<IEDIReuploadPopupViewModel, EDIReuploadPopupViewModel>();
         _container.RegisterType<IEDIReuploadPopupView, EDIReuploadPopupView>();

         // A named registration lets several IModuleProfileItems implementations coexist in the
         // container; this one is reached by its name string or by resolving all named
         // registrations.
         _container.RegisterType<IModuleProfileItems, ShippingProfileItems>("ShippingUniqueName_20190709");

         // ContainerControlledLifetimeManager makes this a per-container singleton, so every
         // consumer of IProfileSettingsService shares one ProfileSettingsService and any state it
         // holds.
         _container.RegisterType<IProfileSettingsService, ProfileSettingsService>(new ContainerControlledLifetimeManager());
         
         _container.RegisterType<IPrintShipmentSelect, PrintShipmentService>();
         _container.RegisterType<IInsurancePopupViewModel, InsurancePopupViewModel>();
         _container.RegisterType<IInsurancePopupView, InsurancePopupView>();

         _container.RegisterType<ILithiumBatteryPopupViewModel, LithiumBatteryPopupViewModel>();
         _container.RegisterType<ILithiumBatteryPopupView, LithiumBatteryPopupView>();

         _container.RegisterType<IDryIcePopupViewModel, DryIcePopupViewModel>();
         _container.RegisterType<IDryIcePopupView, DryIcePopupView>();

         _container.RegisterType<ICODPopupViewModel, CODPopupViewModel>();
         _container.RegisterType<ICODPopupView, CODPopupView>();



         _container.RegisterType<IEditAddressPopupViewModel, EditAddressPopupViewModel>();
         _container.RegisterType<IEditAddressPopupView, EditAddressPopupView>();
         

         _container.RegisterType<IMainViewModel, MainViewModel>();
         _container.RegisterType<IMainView, MainView>();

         _container.RegisterType<IPrintDocumentPopupViewModel, PrintDocumentPopupViewModel>();
         _container.RegisterType<IPrintDocumentPopupView, PrintDocumentPopupView>();

         _container.RegisterType<ICommoditiesViewModel, CommoditiesViewModel>();
         _container.RegisterType<ICommoditiesView, CommoditiesView>();


         _container.RegisterType<ITestingViewModel, TestingViewModel>();
         _container.RegisterType<ITestingView, TestingView>();


         _container.RegisterType<ITNTSettingsPopupViewModel, PELVAVIOSettingsPopupViewModel>();
         _container.RegisterType<ITNTSettingsPopupView, PELVAVIOSettingsPopupView>();

         _container.RegisterType<IEditServiceTypeListsPopupViewModel, EditServiceTypeListsPopupViewModel>();
         _container.RegisterType<IEditServiceTypeListsPopupView, EditServiceTypeListsPopupView>();

         

         
         _container.RegisterType<IPopupMainViewModel, PopupMainViewModel>();

         _container.RegisterType<ITemplateEditView, TemplateEditView>();

         _container.RegisterType<IShippingTemplatesPopupViewModel, ShippingTemplatesPopupViewModel>();
         _container.RegisterType<IShippingTemplatesPopupView, ShippingTemplatesPopupView>();

         _container.RegisterType<IPrintDocumentPopupViewModel, PrintDocumentPopupViewModel>();
         _container.RegisterType<IPrintDocumentPopupView, PrintDocumentPopupView>();

         _container.RegisterType<IEDIConsoleViewModel, EDIConsoleViewModel>();
         _container.RegisterType<IEDIConsoleView, EDIConsoleView>();


         _container.RegisterType<IEDIDropConfigurationPopupViewModel, EDIDropConfigurationPopupViewModel>();
         _container.RegisterType<IEDIDropConfigurationPopupView, EDIDropConfigurationPopupView>();

         _container.RegisterType<ICIPopupViewModel, CIPopupViewModel>();
         _container.RegisterType<ICIPopupView, CIPopupView>();

         _container.RegisterType<IReturnsPopupViewModel, ReturnsPopupViewModel>();
         _container.RegisterType<IReturnsPopupView, ReturnsPopupView>();

         _container.RegisterType<IChangeShipDateViewModel, ChangeShipDateViewModel>();
         _container.RegisterType<IChangeShipDateView, ChangeShipDateView>();

         // Each resolution of IShipmentObject yields a fresh Shipment, because no lifetime manager
         // is given.
         _container.RegisterType<IShipmentObject, Shipment>();

         
         _container.RegisterType<INewInstallGUIModules, NewInstallViews>();
        


         // The link actions share the IAction interface and are told apart only by these name
         // strings. Registering another IAction under the same name would replace the mapping.
         _container.RegisterType<IAction, ClearPELVAVIOShippingScreenAction>("link_clear_pelvavio_event");
         _container.RegisterType<IAction, CancelAndSendToHold>("link_pelvavio_cancel_send_to_hold");
         _container.RegisterType<IAction, CancelPELVAVIOEventAction>("link_pelvavio_cancel_event");

         _container.RegisterType<IBatchPopupViewModel, BatchPopupViewModel>();
         _container.RegisterType<IBatchPopupView, BatchPopupView>();

         _container.RegisterType<IManifestPrintPromptPopupViewModel, ManifestPrintPromptPopupViewModel>();
         _container.RegisterType<IManifestPrintPromptPopupView, ManifestPrintPromptPopupView>();

         _container.RegisterType<ITNTRatePopupViewModel, PELVAVIORatePopupViewModel>();
         _container.RegisterType<ITNTRatePopupView, PELVAVIORatePopupView>();

         // Each configuration item is keyed by its own name string under the shared
         // ITNTConfigurationItem interface, so code resolving by name gets that one setting class.
         _container.RegisterType<ITNTConfigurationItem, CustomsControlled>("cust_controlled");
         _container.RegisterType<ITNTConfigurationItem, ConsolidationEnabled>("Consolidation_Enabled");
         _container.RegisterType<ITNTConfigurationItem, ConsolidationPrompt>("Consolidation_Prompt");
         _container.RegisterType<ITNTConfigurationItem, AllowSenderEdit>("Allow_Sender_Edit");
         _container.RegisterType<ITNTConfigurationItem, AdvancedDebug>("ADVANCED_DEBUG");
         _container.RegisterType<ITNTConfigurationItem, BatchEnabled>("BATCH_ENABLED");
         _container.RegisterType<ITNTConfigurationItem, ManualConsignmentEnabled>("MANUAL_CONSIGNMENT");
         _container.RegisterType<ITNTConfigurationItem, RalriNiaEnabled>("RalriNia_Enabled");
         _container.RegisterType<ITNTConfigurationItem, DoNotPrintRalriNiaCI>("Do_Not_Print_RalriNia_CI");
         _container.RegisterType<ITNTConfigurationItem, RatingUser>("Pricing_User");
         _container.RegisterType<ITNTConfigurationItem, RatingPassword>("Pricing_Password");
         _container.RegisterType<ITNTConfigurationItem, TrackingUser>("Tracking_User");
         _container.RegisterType<ITNTConfigurationItem, TrackingPassword>("Tracking_Password");
         _container.RegisterType<ITNTConfigurationItem, RatingEnabled>("Rating_Enabled");
         _container.RegisterType<ITNTConfigurationItem, UseNewShippingService>("Use_New_Ship_Svc");
         _container.RegisterType<ITNTConfigurationItem, CCIEnabled>("CCI_Enabled");
         _container.RegisterType<ITNTConfigurationItem, ShipDateUpdateEnabled>("ShipDateUpdate_Enabled");

         _container.RegisterType<IShippingHistoryViewModel, ShippingHistoryViewModel>();
         _container.RegisterType<IShippingHistoryView, ShippingHistoryView>();

         _container.RegisterType<IShipmentConsolidationService, ShipmentConsolidationService>();

         _container.RegisterType<ITNTShippingService, PELVAVIOShippingService>();

         // Registering as a singleton and resolving immediately forces the one shared
         // StartupService to be constructed during module initialization. By then every
         // registration above already exists, and later resolutions get this same instance.
         _container.RegisterType<IStartupService, StartupService>(new ContainerControlledLifetimeManager());
         _container.Resolve<IStartupService>();



         // Each space in the caption becomes a line break so a multi-word label stacks onto
         // separate lines; "A B" becomes "A" and "B" on two lines. The same string is passed as
         // both name arguments.
         string name = Resources.MenuPELVAVIO.Replace(" ", Environment.NewLine);
         _menus.RegisterMenuItem(name, name, typeof(MainViewModel), Menu.Key, MenuType.Module, MenuDisplayImage);

         // Each development-only tool entry is guarded by its own check of
         // InDebug.ToolboxInDevelopment; when the flag is false, none of these four entries is
         // added.
         if (InDebug.ToolboxInDevelopment) {
            string testMenu = Resources.MenuPELVAVIO + " " + Resources.MenuTesting;
            _menus.RegisterMenuItem(testMenu, testMenu, typeof(TestingViewModel), Menu.Key, MenuType.Tool, MenuDisplayImage);            
         }
         if (InDebug.ToolboxInDevelopment) {
            string ediMenu = Resources.MenuPELVAVIO + " " + Resources.EDIUploadConfiguration;
            _menus.RegisterMenuItem(ediMenu, ediMenu, typeof(EDIDropConfigurationPopupViewModel), Menu.Key, MenuType.Tool, MenuDisplayImage);         
         }

         if (InDebug.ToolboxInDevelopment)
         {
            string ediMenu = Resources.MenuPELVAVIO + " History";
            _menus.RegisterMenuItem(ediMenu, ediMenu, typeof(ShippingHistoryViewModel), Menu.Key, MenuType.Tool, MenuDisplayImage);
         }

         if (InDebug.ToolboxInDevelopment)
         {
            string ediMenu = Resources.MenuPELVAVIO + " Templates";
            _menus.RegisterMenuItem(ediMenu, ediMenu, typeof(ShippingTemplatesPopupViewModel), Menu.Key, MenuType.Tool, MenuDisplayImage);
         }

         if (InDebug.ToolboxInDevelopment)
         {
            string ediMenu = Resources.MenuPELVAVIO + " Settings";
            _menus.RegisterMenuItem(ediMenu, ediMenu, typeof(PELVAVIOSettingsPopupViewModel), Menu.Key, MenuType.Tool, MenuDisplayImage);
         }
         
         // The EDI viewer is added as a module-type entry, not a tool, and only if
         // EDIVMDisplay.IsVisible is true at the moment this runs.
         if (PELVAVIO.Shipping.GUI.Models.EDIVMDisplay.IsVisible) {
            string ediMenu = Resources.EDIViewer;
            _menus.RegisterMenuItem(ediMenu, ediMenu, typeof(EDIConsoleViewModel), Menu.Key, MenuType.Module, MenuDisplayImage);
         }

         // These four setup screens are always added; an empty image path makes
         // RegisterSetupScreen use its default image.
         RegisterSetupScreen(Resources.MenuPELVAVIOSettings, "", typeof(PELVAVIOSettingsPopupViewModel));

         RegisterSetupScreen(Resources.MenuPELVAVIOServiceTypes, "", typeof(EditServiceTypeListsPopupViewModel));

         RegisterSetupScreen(Resources.EDIViewer, "", typeof(EDIConsoleViewModel));

         RegisterSetupScreen(Resources.EDIUploadConfiguration, "", typeof (EDIDropConfigurationPopupViewModel));

         try { 
            Version test = typeof(PrinterSettings).Assembly.GetName().Version;
            Version comparison = new Version(3, 1, 1, 8);
            if (test < comparison) {
               RegisterSetupScreen(Resources.Setting_Printers, 
                  @"/PriraVik.Desktop.Client;component/Views/Images/PrinterIcon.png", typeof(PELVAVIOPrintersPopupViewModel)); 
            } 
         }
         catch (Exception)
         {

         }
          
         // Security registration comes last, after all types, menus and setup screens are in
         // place.
         RegisterBackup();
         RegisterModuleSecurity();
      }

      /// <summary>
      /// Resolves the configuration screen service from the container on each call, so that service
      /// must already be registered by the host. A null or empty img is replaced by the default
      /// image path. The item is built with fixed flags: not a database screen, enabled,
      /// restricted, with empty event GUID and security key.
      /// </summary>
      private void RegisterSetupScreen(string name, string img, Type ViewModel) {
         var configuration_screens = _container.Resolve<IConfigurationScreenService>();            
         string defaultImage = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/PELVAVIO_Logo_small2.png";
         if(string.IsNullOrEmpty(img))
            img = defaultImage;

         var ci_1 = new ConfigurationScreenItem {
            Database = false,
            Name = name,
            ImagePackPath = img,
            ViewModelType = ViewModel,
            EventGUID = "",
            Enabled = true,
            PriraVikRestricted = true,
            SecurityKey = "",
            PELVAVIO = true
         };
         configuration_screens.Add(ci_1);
      }

      /// <summary>
      /// The body is empty, so calling this has no effect.
      /// </summary>
      private void RegisterBackup() {
      }

      #endregion

      #region IModule Members

      /// <summary>
      /// Prism calls this once the module is loaded; it is the only place that triggers the
      /// registration sequence.
      /// </summary>
      public void Initialize() {
         RegisterViewsAndServices();
      }
      #endregion

      #region Private members
      /// <summary>
      /// Each of these fields is assigned once in the constructor and never reassigned.
      /// </summary>
      private IUnityContainer _container;
      private IRegionManager _regionManager;
      private IApplicationMenuRegistry _menus;
      private ILogger _logger;
      private ISecuritySecuredItemRegistry _securityRegistry;
      #endregion
   }
}
