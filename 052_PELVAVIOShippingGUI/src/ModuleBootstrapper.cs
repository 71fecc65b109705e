/*
 * Wires the shipping module into a Prism/Unity desktop host: when Prism calls Initialize, it
 * registers the module's views, view-models, services, link actions and configuration items with
 * the Unity container, then adds menu entries and setup screens and registers the module's secured
 * item. Control flows from Initialize into RegisterViewsAndServices, which calls
 * RegisterSetupScreen several times and finishes with RegisterBackup and RegisterModuleSecurity.
 * All methods share the container, menu registry and security registry that the constructor stores
 * in fields. Order matters inside RegisterViewsAndServices: IStartupService is resolved during
 * registration, so anything it needs from the container must already be registered by then.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ConfigurationItems;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.LinkActions;
using static PELVAVIO.Shipping.GUI.Models.Security;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.ViewModels;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI
{
    /// <summary>
    /// The Prism Module attribute gives the module catalog the name under which this module is
    /// known.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Shipping")]
    public class ModuleBootstrapper : IBaseModule, IModule
    {
        /// <summary>
        /// Used both to register types and to resolve IStartupService and
        /// IConfigurationScreenService during initialization.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        /// <summary>
        /// Receives the main Shipping menu entry and the conditional Admin and EDI viewer entries.
        /// </summary>
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        /// <summary>
        /// Receives the single secured item built in RegisterModuleSecurity.
        /// </summary>
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Prism creates the module through the container, which supplies these dependencies. The
        /// constructor only stores them; no registration happens until Initialize runs.
        /// </summary>
        public ModuleBootstrapper(
            IUnityContainer container,
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// A fixed constant exposed through IBaseModule, so the module's identifier is the same on
        /// every run and install.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "30adaa8d-28fc-494a-bb1d-7f8e090d5534"; }
        }

        /// <summary>
        /// Builds a one-item list holding a module-level secured item made from Menu.Name and
        /// Menu.Key. Menu.Key is the same key passed with every menu entry registered in
        /// RegisterViewsAndServices.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var list = new List<SecuredItem>();
            // Free Module security item
            list.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            // Called as the last step of RegisterViewsAndServices, after all menus and setup
            // screens have been added.
            _securityRegistry.RegisterSecureItem(list);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The full display name of the assembly containing this code is inserted as the
                // assembly part of the pack URI.
                string myAssemblyName = Assembly.GetExecutingAssembly().FullName;

                // url to bitmap
                string imagePath = "Views/Images/Icon.png";

                // create uri, use "/" for current assembly (it's WPF style!!!)
                Uri uri = new Uri("pack://application:,,,/" + myAssemblyName + ";component/" + imagePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "PELVAVIO Shipping";
            }
        }

        /// <summary>
        /// Delegates directly to Paths.SettingsPath; nothing is cached here.
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Returns a new one-element array on each call.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new string[1] { ("PELVAVIO Shipping") };
            }
        }

        /// <summary>
        /// Without a lifetime manager, Unity's RegisterType gives a transient mapping, so each
        /// Resolve builds a new instance. Named registrations, such as those for IAction,
        /// ITNTConfigurationItem and IModuleProfileItems, let several implementations of the same
        /// interface coexist under different string keys.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // register our popup forms
            _container.RegisterType<IUKAddressFinderPopupViewModel, UKAddressFinderPopupViewModel>();
            _container.RegisterType<IUKAddressFinderPopupView, UKAddressFinderPopupView>();
            _container.RegisterType<ITNTPrintersPopupViewModel, PELVAVIOPrintersPopupViewModel>();
            _container.RegisterType<ITNTPrintersPopupView, PELVAVIOPrintersPopupView>();
            _container.RegisterType<IEDIReuploadPopupViewModel, EDIReuploadPopupViewModel>();
            _container.RegisterType<IEDIReuploadPopupView, EDIReuploadPopupView>();

            // Profile Settings
            _container.RegisterType<IModuleProfileItems, ShippingProfileItems>
                ("ShippingUniqueName_20190709");

            // ContainerControlledLifetimeManager makes this a singleton: every Resolve of
            // IProfileSettingsService returns the same instance for the lifetime of the container.
            _container.RegisterType<IProfileSettingsService, ProfileSettingsService>(new ContainerControlledLifetimeManager());

            //  view-models

            // insurance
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
            _container.RegisterType<IPrintShipmentSelect, PrintShipmentService>();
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
            // binding shipment to pelvavio interface
            _container.RegisterType<IShipmentObject, Models.Shipment>();

            // NEW INSTALL
            _container.RegisterType<INewInstallGUIModules, NewInstallViews>();

            // link actions
            // used by link from pelvavio
            _container.RegisterType<IAction, ClearPELVAVIOShippingScreenAction>("link_clear_pelvavio_event");
            // Each link action is a named IAction registration so that the actions coexist. The
            // string name is the key a caller passes to Resolve to obtain one particular action.
            _container.RegisterType<IAction, CancelAndSendToHold>("link_pelvavio_cancel_send_to_hold");
            _container.RegisterType<IAction, CancelPELVAVIOEventAction>("link_pelvavio_cancel_event");

            _container.RegisterType<IBatchPopupViewModel, BatchPopupViewModel>();
            _container.RegisterType<IBatchPopupView, BatchPopupView>();
            _container.RegisterType<IManifestPrintPromptPopupViewModel, ManifestPrintPromptPopupViewModel>();
            _container.RegisterType<IManifestPrintPromptPopupView, ManifestPrintPromptPopupView>();
            _container.RegisterType<ITNTRatePopupViewModel, PELVAVIORatePopupViewModel>();
            _container.RegisterType<ITNTRatePopupView, PELVAVIORatePopupView>();

            // configuration items
            _container.RegisterType<ITNTConfigurationItem, CustomsControlled>("cust_controlled");
            // Configuration items are all registered against ITNTConfigurationItem and are told
            // apart only by the name string. These keys do not always match the class names; for
            // example, RatingUser is registered as "Pricing_User".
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
            _container.RegisterType<ITNTConfigurationItem, GroupShipmentTransactionDelay>("GroupShippingDelay");
            _container.RegisterType<IShipmentConsolidationService, ShipmentConsolidationService>();
            _container.RegisterType<ITNTShippingService, PELVAVIOShippingService>();
            _container.RegisterType<IShipper, Shipper>();

            // StartupService is registered as a singleton and resolved straight away, so its one
            // instance is constructed during module initialization rather than on first use.
            _container.RegisterType<IStartupService, StartupService>(new ContainerControlledLifetimeManager());
            _container.Resolve<IStartupService>();
            _container.RegisterType<IShipmentReferenceSearchLink, ShipmentReferenceSearch>();

            // register our main menu items
            string pelvavioMenu = Resources.MenuPELVAVIO.Replace(" ", Environment.NewLine);
            // Replacing each space with Environment.NewLine puts each word of the menu caption on
            // its own line, so a caption like "A B" becomes "A", then a newline, then "B". The
            // same text is passed as both of the first two arguments.
            _menus.RegisterMenuItem(pelvavioMenu, pelvavioMenu, typeof(MainViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key,  MenuType.Shipping, MenuDisplayImage);

            // test
            if (PELVAVIO.Shipping.BusinessObjects.Services.InDebug.ToolboxInDevelopment)
            {
                // This and the following Admin menu entries are added only when
                // ToolboxInDevelopment is true. The flag is read again for each block, and nothing
                // is registered when it is false.
                string tmpText = Resources.MenuPELVAVIO + " " + Resources.MenuTesting;
                _menus.RegisterMenuItem(tmpText, tmpText, typeof(TestingViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Admin, MenuDisplayImage);
            }

            if (PELVAVIO.Shipping.BusinessObjects.Services.InDebug.ToolboxInDevelopment)
            {
                string tmpText = Resources.MenuPELVAVIO + " " + Resources.EDIUploadConfiguration;
                _menus.RegisterMenuItem(tmpText, tmpText, typeof(EDIDropConfigurationPopupViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Admin, MenuDisplayImage);
            }

            if (PELVAVIO.Shipping.BusinessObjects.Services.InDebug.ToolboxInDevelopment)
            {
                string tmpText = Resources.MenuPELVAVIO + " History";
                _menus.RegisterMenuItem(tmpText, tmpText, typeof(ShippingHistoryViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Admin, MenuDisplayImage);
            }

            if (PELVAVIO.Shipping.BusinessObjects.Services.InDebug.ToolboxInDevelopment)
            {
                string tmpUpdateText = Resources.MenuPELVAVIO + " Templates";
                _menus.RegisterMenuItem(tmpUpdateText, tmpUpdateText, typeof(ShippingTemplatesPopupViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Admin, MenuDisplayImage);
            }

            if (PELVAVIO.Shipping.BusinessObjects.Services.InDebug.ToolboxInDevelopment)
            {
                string tmpText = Resources.MenuPELVAVIO + " Settings";
                _menus.RegisterMenuItem(tmpText, tmpText, typeof(PELVAVIOSettingsPopupViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Admin, MenuDisplayImage);
            }

            // The EDI viewer goes into the Shipping menu, not Admin, and only if
            // EDIVMDisplay.IsVisible is true when the module initializes.
            if (EDIVMDisplay.IsVisible)
            {
                string tmpText = Resources.EDIViewer;
                _menus.RegisterMenuItem(tmpText, tmpText, typeof(EDIConsoleViewModel), PELVAVIO.Shipping.GUI.Models.Security.Menu.Key, MenuType.Shipping, MenuDisplayImage);
            }
            // These setup screens are registered unconditionally. The EDI viewer and upload
            // configuration therefore appear as setup screens even when their menu entries above
            // are skipped.
            RegisterSetupScreen(Resources.MenuPELVAVIOSettings, "", typeof(PELVAVIOSettingsPopupViewModel));
            RegisterSetupScreen(Resources.MenuPELVAVIOServiceTypes, "", typeof(EditServiceTypeListsPopupViewModel));
            RegisterSetupScreen(Resources.EDIViewer, "", typeof(EDIConsoleViewModel));
            RegisterSetupScreen(Resources.EDIUploadConfiguration, "", typeof(EDIDropConfigurationPopupViewModel));
            // printer dialog
            try
            {
                Version v = typeof (PriraVik.Client.Infrastructure.Services.PrinterSettings).Assembly.GetName().Version;
                if (v < new Version(3, 1, 1, 8))
                {
                    // An explicit icon path is passed, so RegisterSetupScreen does not substitute
                    // its default logo for this screen.
                    RegisterSetupScreen(Resources.Setting_Printers, "/PriraVik.Desktop.Client;component/Views/Images/PrinterIcon.png", typeof(PELVAVIOPrintersPopupViewModel));
                }
            }
            catch (Exception)
            {
                
            }
            RegisterBackup();
            // Security is registered after all menus and setup screens have been added.
            RegisterModuleSecurity();
        }

        /// <summary>
        /// Resolves IConfigurationScreenService on each call and adds one ConfigurationScreenItem
        /// to it. A null or empty img is replaced by a logo pack path from another assembly. Every
        /// screen added here gets the same flags, so only the name, icon and view-model type differ
        /// between calls.
        /// </summary>
        private void RegisterSetupScreen(string name, string img, Type ViewModel)
        {
            var service = _container.Resolve<IConfigurationScreenService>();
            string defaultImg = "/PriraVik.Desktop.DatabasesGUI;component/Views/Images/PELVAVIO_Logo_small2.png";
            if (string.IsNullOrEmpty(img))
                img = defaultImg;
            ConfigurationScreenItem item = new ConfigurationScreenItem
            {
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
            service.Add(item);
        }

        private void RegisterBackup()
        {
        }

        #region IModule Members
        /// <summary>
        /// Prism calls this after constructing the module, and all of the module's container, menu,
        /// setup-screen and security registration happens from here.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion

        
    }
}
