/*
 * Registers the location module's services, views and view models in the Unity container, then
 * adds its menu item and two configuration screens; all of this runs when the module host calls
 * Initialize. The five-argument constructor supplies the container, menu registry and other
 * services the registration step reads. The one-argument constructor stores only the container.
 * Singleton registrations keep one shared instance per container. Other registrations build a new
 * object on each resolve. The configuration screen service is looked up from the container rather
 * than registered here.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Reflection;

using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PELVAVIO.Location.DataProvider.Services;
using PELVAVIO.Location.DataProvider.Models;
using PELVAVIO.Location.DataProvider.Views;
using PELVAVIO.Location.DataProvider.ViewModels;

namespace PELVAVIO.Location.DataProvider
{
    [Module(ModuleName = "PELVAVIO Location Provider")]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        

        public ModuleBootstrapper(IUnityContainer container
                , IRegionManager regionManager
                , IApplicationMenuRegistry menuRegistry
                , ILogger logger
                , ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }


        /// <summary>
        /// Only the container is stored; the menu registry, logger, region manager and security
        /// registry stay null.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public string ModuleUniqueGUID { get { return "FEF1262E-9528-408B-854E-B912A47264FD"; } }

        public void RegisterModuleSecurity() {
        }

        /// <summary>
        /// Builds a pack URI from the executing assembly's full name and the image path inside it,
        /// and decodes a new BitmapFrame on every read.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string resource = "Views/Images/CountryCityStateSmall.png";
                var uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + resource, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName { get { return "PELVAVIO Location Provider"; } }
        public string SettingPath { get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; } }

        /// <summary>
        /// A new single-entry array is returned on each read, so callers cannot alter a shared
        /// instance.
        /// </summary>
        public string[] LogNames { get { return new string[] { "PELVAVIO Location Provider" }; } }


        /// <summary>
        /// The order matters: the start-up loader is resolved only after the providers above it are
        /// registered, and the configuration service is resolved only after every registration in
        /// this method.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // ContainerControlledLifetimeManager makes the container create this provider once and
            // hand the same instance to every resolve.
            _container.RegisterType<ISQLCELocationProvider, dataSetProviderCE>(new ContainerControlledLifetimeManager());
            // The same class backs both the location and currency interfaces, but without a
            // lifetime manager each resolve of either one builds a separate object.
            _container.RegisterType<ILocationProvider, CityGetLocationProviderMSSqlCE>();
            _container.RegisterType<ICurrencyProvider, CityGetLocationProviderMSSqlCE>();
            // Named registration, so callers must resolve IPostalCodeService with the name
            // "PELVAVIO" to get this implementation.
            _container.RegisterType<IPostalCodeService, PELVAVIOPostalCodeLookup>("PELVAVIO");
            _container.RegisterType<ILoadItemsAfterStart, LoadAfterStartService>(new ContainerControlledLifetimeManager());
            // The result is discarded; resolving here creates the singleton now, so its
            // constructor runs during module initialization rather than at first use.
            _container.Resolve<ILoadItemsAfterStart>();

            IConfigurationScreenService configuration = null;

            try
            {
                // Any exception from the folder lookup is swallowed, so ModuleInstallPath keeps
                // whatever value it already had.
                Models.Paths.ModuleInstallPath = Models.Paths.GetTypeFolderPath(GetType());
            }
            catch (Exception)
            {
                // The Installation folder may not be known
            }

            #region Region Registrations

            _container.RegisterType<ICountriesViewModel, PELVAVIOCountriesViewModel>();
            _container.RegisterType<ICountriesView, PELVAVIOCountriesView>();

            _container.RegisterType<IPostalCodeLookupPopupViewModel, PELVAVIOPostalCodeLookupPopupViewModel>();
            _container.RegisterType<IPostalCodeLookupPopupView, PELVAVIOPostalCodeLookupPopupView>();

            _container.RegisterType<IEUCountries, PELVAVIO.Location.DataProvider.Models.EUCountries>(new ContainerControlledLifetimeManager());

            #endregion

            RegisterBackup();
            RegisterModuleSecurity();
            // The configuration screen service is resolved from the container, so another module
            // must have registered it before this runs.
            configuration = _container.Resolve<IConfigurationScreenService>();

            // Both configuration screens use this pack path for their icon, while the menu item
            // uses the BitmapFrame from MenuDisplayImage.
            string imagePath = "/PELVAVIO.Location.DataProvider;component/Views/Images/CountryCityStateSmall.png";
            // This registers the menu item with the client UI
            _menus.RegisterMenuItem("PELVAVIO Location Provider",
                "PELVAVIO Location Provider",
                typeof(ViewModels.PELVAVIOCountriesViewModel),
                Security.Menu.Key,
                MenuType.External,
                MenuDisplayImage);

            // The line break in the name makes the label read "Cities" on one line and "States
            // Countries" on the next.
            configuration.Add(new ConfigurationScreenItem()
            {
                Database = false,
                Name = "Cities" + Environment.NewLine + "States Countries",
                ImagePackPath = imagePath,
                ViewModelType = typeof(ViewModels.PELVAVIOCountriesViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = "",
                PELVAVIO = true
            });

            configuration.Add(new ConfigurationScreenItem()
            {
                Database = false,
                Name = "Location Lookup",
                ImagePackPath = imagePath,
                ViewModelType = typeof(ViewModels.PELVAVIOPostalCodeLookupPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = "",
                PELVAVIO = true
            });
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Module entry point; every registration in this class happens through this call.
        /// </summary>
        public void Initialize()
        {
            this.RegisterViewsAndServices();
        }
    }
}
