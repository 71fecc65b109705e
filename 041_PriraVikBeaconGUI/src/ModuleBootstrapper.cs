/*
 * Adds the Beacon screens to the host application when the module is initialized. It maps each
 * view and view model interface to its class in the shared Unity container, along with a settings
 * collection and an optional fake scale. It then adds menu entries, configuration screens and a
 * secured module item. The constructor only stores the injected collaborators. Initialize calls
 * RegisterViewsAndServices, which does all the registering in a fixed order and ends with the
 * setup screens, backup and security. Every menu entry carries the same Security.Menu.Key that
 * RegisterModuleSecurity registers as the module's secured item.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.GUI.Models;
using static PriraVik.Beacon.GUI.Models.Security;
using PriraVik.Beacon.GUI.ViewModels;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.DataHelper.Configuration;
using PriraVik.Scale.BusinessObjects.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;

namespace PriraVik.Beacon.GUI
{
    /// <summary>
    /// The Prism module name "Beacon" matches ModuleDisplayName and the single entry in LogNames.
    /// </summary>
    [ModuleAttribute(ModuleName = "Beacon")]
    public class ModuleBootstrapper : IBaseModule
    {
        /// <summary>
        /// Registrations are written to this container, and RegisterSetupScreens resolves
        /// IConfigurationScreenService from it. That service must already be registered by the host
        /// before Initialize runs, or the resolve throws.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        // Contructor gets application elements to work with (Microsoft Prism)
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// A fixed GUID string, so the same value comes back on every read.
        /// </summary>
        public string ModuleUniqueGUID => "41f3ad77-e39a-49dc-a5ea-d7a2831328c5";

        public void RegisterModuleSecurity()
        {
            // A single module-level item is built from Menu.Name and Menu.Key. That key is the
            // same one passed to every RegisterMenuItem call, so the menu entries and this secured
            // item share one key.
            var securedItems = new List<SecuredItem>()
            {
                BaseSecurityItem.CreateModule(PriraVik.Beacon.GUI.Models.Security.Menu.Name, PriraVik.Beacon.GUI.Models.Security.Menu.Key)
            };

            // The whole list is handed to the registry in one call.
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        // The icon displayed when the module menu is displayed
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The short assembly name is used, so the icon URI follows the assembly's
                // runtime name.
                string myAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                string PackpathToIcon = "Views/Images/Icon.png";
                Uri oMicroChargeImagesURI = new Uri("pack://application:,,,/" + myAssemblyName + ";component/" + PackpathToIcon, UriKind.RelativeOrAbsolute);

                return BitmapFrame.Create(oMicroChargeImagesURI);
            }
        }

        // The module display name, which is displayed in the menu
        public string ModuleDisplayName => "Beacon";

        public string SettingPath => Paths.SettingsPath;

        public string[] LogNames => new[] { "Beacon" };

        /// <summary>
        /// RegisterType with no lifetime manager uses Unity's transient lifetime, so each resolve
        /// creates a new view or view model. The menu calls refer to view model types only through
        /// typeof, so they do not depend on when those types are registered.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IMainViewModel, MainViewModel>();
            _container.RegisterType<IMainView, MainView>();

            _container.RegisterType<IEditShipmentPopupViewModel, EditShipmentPopupViewModel>();
            _container.RegisterType<IEditShipmentPopupView, EditShipmentPopupView>();

            //Settings
            _container.RegisterType<ISettingsCollection, BeaconSettings>("PriraVik.Beacon.GUI Settings");

            // Each database popup is registered as an interface pair for both its view model and
            // its view, following the same pattern as the main view.
            _container.RegisterType<IProductIndexDatabasePopupViewModel, ProductIndexDatabasePopupViewModel>();
            _container.RegisterType<IProductIndexDatabasePopupView, ProductIndexDatabasePopupView>();

            _container.RegisterType<IBeaconConfigurationPopupViewModel, BeaconConfigurationPopupViewModel>();
            _container.RegisterType<IBeaconConfigurationPopupView, BeaconConfigurationPopupView>();

            _container.RegisterType<ICharagableCodeDatabasePopupViewModel, CharagableCodeDatabasePopupViewModel>();
            _container.RegisterType<ICharagableCodeDatabasePopupView, CharagableCodeDatabasePopupView>();

            _container.RegisterType<IAirBillTypeDatabasePopupViewModel, AirBillTypeDatabasePopupViewModel>();
            _container.RegisterType<IAirBillTypeDatabasePopupView, AirBillTypeDatabasePopupView>();

            _container.RegisterType<IModifyImportRecordsPopupViewModel, ModifyImportRecordsPopupViewModel>();
            _container.RegisterType<IModifyImportRecordsPopupView, ModifyImportRecordsPopupView>();

            _container.RegisterType<IAdditionalDataPopupViewModel, AdditionalDataPopupViewModel>();
            _container.RegisterType<IAdditionalDataPopupView, AdditionalDataPopupView>();

            // The same MainViewModel is registered again further down as a WindowRight entry.
            // "Beacon" therefore appears under two menu types, PopUp and WindowRight.
            _menus.RegisterMenuItem("Beacon", "Beacon", typeof(MainViewModel), PriraVik.Beacon.GUI.Models.Security.Menu.Key, MenuType.PopUp, MenuDisplayImage);
            _menus.RegisterMenuItem("Product Index Codes", "Product Index Codes", typeof(ProductIndexDatabasePopupViewModel), PriraVik.Beacon.GUI.Models.Security.Menu.Key, MenuType.Maintenance, MenuDisplayImage);
            _menus.RegisterMenuItem("Chargeable Codes", "Chargeable Codes", typeof(CharagableCodeDatabasePopupViewModel), PriraVik.Beacon.GUI.Models.Security.Menu.Key, MenuType.Maintenance, MenuDisplayImage);
            _menus.RegisterMenuItem("Airbill Types", "Airbill Types", typeof(AirBillTypeDatabasePopupViewModel), PriraVik.Beacon.GUI.Models.Security.Menu.Key, MenuType.Maintenance, MenuDisplayImage);

            // Any exception from these three registrations is discarded, so the rest of the method
            // still runs. If a later registration in the block throws, the ones before it stay in
            // the container.
            try
            {
                _container.RegisterType<FakeScale.ViewModels.IFakeScaleSettingsPopupViewModel, FakeScale.ViewModels.FakeScaleSettingsPopupViewModel>();
                _container.RegisterType<FakeScale.Views.IFakeScaleSettingsPopupView, FakeScale.Views.FakeScaleSettingsPopupView>();

                // Because the registration is named "BeaconFakeScale", it does not replace an
                // unnamed IScale mapping. Only a resolve that asks for that name gets this
                // implementation.
                _container.RegisterType<IScale, FakeScale.ScaleImplemenation>("BeaconFakeScale");
            }
            catch (Exception )
            {
                // do nothing here.
            }


            _container.RegisterType<IEmployeeSelectionScreenPopupViewModel, EmployeeSelectionScreenPopupViewModel>();
            _container.RegisterType<IEmployeeSelectionScreenPopupView, EmployeeSelectionScreenPopupView>();

            _menus.RegisterMenuItem("Beacon", "Beacon", typeof(MainViewModel), PriraVik.Beacon.GUI.Models.Security.Menu.Key, MenuType.WindowRight, MenuDisplayImage);

            // Setup screens are added first, then the backup hook runs, and the module's secured
            // item is registered last.
            RegisterSetupScreens();
            RegisterBackup();

            RegisterModuleSecurity();
        }

        /// <summary>
        /// Four configuration screens are added, all using the same icon. The first, the Beacon
        /// configuration, has Database set to false. The three lookup-table screens have Database
        /// set to true.
        /// </summary>
        private void RegisterSetupScreens()
        {
            var configurationService = _container.Resolve<IConfigurationScreenService>();
            // Unlike MenuDisplayImage, which reads the assembly name at runtime, this pack path
            // has the assembly name written into it. A renamed assembly would change one path but
            // not the other.
            string iconImage = "/PriraVik.Beacon.GUI;component/Views/Images/Icon.png";

            var item = new ConfigurationScreenItem
            {
                Database = false,
                Name = "Beacon",
                ImagePackPath = iconImage,
                ViewModelType = typeof(BeaconConfigurationPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ""
            };

            configurationService.Add(item);

            iconImage = "/PriraVik.Beacon.GUI;component/Views/Images/Icon.png";

            // A new ConfigurationScreenItem is created for each Add rather than reusing the
            // earlier object, so each entry handed to the service stays separate.
            item = new ConfigurationScreenItem
            {
                Database = true,
                Name = "Product Index",
                ImagePackPath = iconImage,
                ViewModelType = typeof(ProductIndexDatabasePopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ""
            };

            configurationService.Add(item);

            iconImage = "/PriraVik.Beacon.GUI;component/Views/Images/Icon.png";

            item = new ConfigurationScreenItem
            {
                Database = true,
                Name = "Chargeable Codes",
                ImagePackPath = iconImage,
                ViewModelType = typeof(CharagableCodeDatabasePopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ""
            };

            configurationService.Add(item);

            iconImage = "/PriraVik.Beacon.GUI;component/Views/Images/Icon.png";

            item = new ConfigurationScreenItem
            {
                Database = true,
                Name = "Airbill Types",
                ImagePackPath = iconImage,
                ViewModelType = typeof(AirBillTypeDatabasePopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ""
            };

            configurationService.Add(item);
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// All registration happens here and none in the constructor. The stored container and
        /// registries are therefore only used once Prism initializes the module.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
