using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System.Windows.Media.Imaging;
using System.Reflection;
using PELVAVIO.Location.DataProvider.Services;
using PELVAVIO.Location.DataProvider.ViewModels;
using PELVAVIO.Location.DataProvider.Views;
using PELVAVIO.Location.DataProvider.Models;
using System.IO;
using System.Data.Odbc;

namespace PELVAVIO.Location.DataProvider
{
    /// <summary>
    /// Configuration of the PELVAVIO City / State / Country Location Provider module
    /// </summary>
    [Module(ModuleName = "PELVAVIO Location Provider")]
    public class ModuleBootstrapper : IBaseModule
    {
        /// <summary>
        /// Only the constructor taking all five services sets these fields; the container-only
        /// constructor leaves the other four null.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        #region Constructors

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        /// <param name="menuRegistry"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager,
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
        /// Constructor with simple paramater
        /// </summary>
        /// <param name="container"></param>
        public ModuleBootstrapper(IUnityContainer container)
        {
            // The other dependencies stay null here, and RegisterViewsAndServices dereferences
            // _menus, so Initialize needs an instance built with the full constructor.
            _container = container;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// A unique GUID string identifying the module. This GUID is used to identify the module when logging
        /// </summary>
        public string ModuleUniqueGUID { get { return "FEF1262E-9528-408B-854E-B912A47264FD"; } }

        /// <summary>
        /// Register the module's security keys and any multi-package classes that need security into the PriraVik Security Registry.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        /// <summary>
        /// Returns a BitmapFrame with an image that represents the module.
        /// This image is displayed on the module's menu item.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Recomputed on every read, so each access builds a new BitmapFrame; the menu
                // registration below reads it once.
                string AssemblyName = Assembly.GetExecutingAssembly().FullName;
                const string ResourceInAssemblyPath = "Views/Images/CountryCityStateSmall.png";
                return BitmapFrame.Create(
                    new Uri(
                        "pack://application:,,,/" + AssemblyName + ";component/"
                        + ResourceInAssemblyPath, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// The module's display name. 
        /// </summary>
        public string ModuleDisplayName
        { get { return "PELVAVIO Location Provider"; } }

        /// <summary>
        /// Optionally returns a folder path where the module should persist its settings. This path is used when PriraVik client persists its settings.
        /// </summary>
        public string SettingPath { get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; } }

        /// <summary>
        /// An array of log names.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new[] { "PELVAVIO Location Provider"};
            }
        }

        /// <summary>
        /// Register the module's services
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // The SQL CE provider, start-up loader and EU country list are single shared
            // instances; the others are transient. ILocationProvider and ICurrencyProvider map to
            // the same class but get separate instances.
            _container.RegisterType<ISQLCELocationProvider, dataSetProviderCE>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ILocationProvider, CityGetLocationProviderMSSqlCE>();
            _container.RegisterType<ICurrencyProvider, CityGetLocationProviderMSSqlCE>();
            // Named registration: only a resolve that asks for "PELVAVIO" returns this lookup, not
            // an unnamed resolve of IPostalCodeService.
            _container.RegisterType<IPostalCodeService, PELVAVIOPostalCodeLookup>("PELVAVIO");
            _container.RegisterType<ILoadItemsAfterStart, LoadAfterStartService>(new ContainerControlledLifetimeManager());
            // Resolving the singleton creates it now, during Initialize. The result is discarded
            // because the container keeps the instance. This runs before ModuleInstallPath is
            // assigned below.
            _container.Resolve<ILoadItemsAfterStart>();

            // Failures are swallowed, so ModuleInstallPath keeps whatever value it held and
            // registration carries on.
            try
            {
                Models.Paths.ModuleInstallPath = Models.Paths.GetTypeFolderPath(GetType());
            }
            catch (System.Exception )
            { }


            _container.RegisterType<ICountriesViewModel, PELVAVIOCountriesViewModel>();
            _container.RegisterType<ICountriesView, PELVAVIOCountriesView>();
            _container.RegisterType<IPostalCodeLookupPopupViewModel, PELVAVIOPostalCodeLookupPopupViewModel>();
            _container.RegisterType<IPostalCodeLookupPopupView, PELVAVIOPostalCodeLookupPopupView>();
            _container.RegisterType<IEUCountries, EUCountries>(new ContainerControlledLifetimeManager());

            RegisterBackup();

            RegisterModuleSecurity();

            // The host must register IConfigurationScreenService before this module initializes;
            // Unity cannot build an unregistered interface and the resolve throws.
            IConfigurationScreenService configscreenservice = _container.Resolve<IConfigurationScreenService>();
            // Unlike MenuDisplayImage, this pack path hard-codes the assembly name, so renaming
            // the assembly breaks only this image.
            string image = "/" + "PELVAVIO.Location.DataProvider" + ";component/" + "Views/Images/CountryCityStateSmall.png";

            // Opens the countries view model; the command parameter repeats the display name.
            _menus.RegisterMenuItem(name: "PELVAVIO Location Provider",
                                    commandParameter: "PELVAVIO Location Provider",
                                    viewModelType: typeof(ViewModels.PELVAVIOCountriesViewModel),
                                    securityKey: Security.Menu.Key,
                                    menuType: MenuType.PELVAVIO,
                                    icon: MenuDisplayImage);

            // register configuration screen for this module
            ConfigurationScreenItem item = new ConfigurationScreenItem()
            {
                Database = false,
                Name = "Cities" + System.Environment.NewLine + "States Countries",
                ImagePackPath = image,
                ViewModelType = typeof(ViewModels.PELVAVIOCountriesViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = "",
                PELVAVIO = true
            };
            // This screen's name has a line break, so its caption spans two lines. Both screens
            // share the same image path.
            configscreenservice.Add(item);

            // register configuration screen for the location lookup
            item = new ConfigurationScreenItem()
            {
                Database = false,
                Name = "Location Lookup",
                ImagePackPath = image,
                ViewModelType = typeof(ViewModels.PELVAVIOPostalCodeLookupPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = "",
                PELVAVIO = true
            };
            // Reusing the variable does not affect the first screen, which was already added as
            // its own object.
            configscreenservice.Add(item);
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initialize the module
        /// </summary>
        public void Initialize()
        {
            // All registration happens here; nothing is done at construction.
            RegisterViewsAndServices();
        }
        #endregion


    }
}
