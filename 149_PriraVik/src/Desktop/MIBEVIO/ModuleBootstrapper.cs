/*
 * Plugs the migration screen into the desktop shell as a Prism module. The container builds the
 * module with its services injected, and Initialize then runs RegisterViewsAndServices. That step
 * maps the view and view model interfaces in Unity, registers one module-level secured item and
 * adds a setup-screen entry whose view model is MigrationUIViewModel. The view registrations and
 * security run before the setup screen. The setup step resolves IConfigurationScreenService from
 * the same container, so that service must be registered before Initialize runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.MIBEVIO.Models;
using Paths = PriraVik.Client.Infrastructure.Paths;
using PriraVik.Desktop.MIBEVIO.ViewModels;
using PriraVik.Desktop.MIBEVIO.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace PriraVik.Desktop.MIBEVIO
{
    [Module(ModuleName = "MIBEVIO Migration")]
    public class ModuleBootstrapper : IBaseModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID => "a1c5959d-3c46-40e2-a3de-4ac4424acd6d";

        /// <summary>
        /// Registers a single module-level item whose name and key come from Security.Menu; nothing
        /// else is added to the list.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            items.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var application = Assembly.GetExecutingAssembly().FullName;
                var uriString = @"Views/Images/exchange.png";
                // Each read builds a new BitmapFrame from a pack URI into this assembly's
                // resources, so exchange.png must be compiled into this assembly under
                // Views/Images.
                var uri = new Uri("pack://application:,,,/" + application + ";component/" + uriString, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName => "MIBEVIO Migration";

        public string SettingPath => Paths.SettingsPath;

        public string[] LogNames => new string[] { "MIBEVIO Migration" };

        protected void RegisterViewsAndServices()
        {
            // No lifetime manager is given, so Unity creates a new instance on every Resolve of
            // these interfaces.
            _container.RegisterType<IMigrationUIViewModel, MigrationUIViewModel>();
            _container.RegisterType<IMigrationUIView, MigrationUIView>();

            RegisterBackup();
            RegisterModuleSecurity();
            RegisterSetupScreens();
        }
        private void RegisterSetupScreens()
        {
            // Resolve needs IConfigurationScreenService already registered in the container, or it
            // throws.
            var configScreenService = _container.Resolve<IConfigurationScreenService>();

            // The entry names the concrete MigrationUIViewModel type rather than the interface
            // registered above, and its image path reads MenuDisplayImage, which loads the image
            // again.
            ConfigurationScreenItem ImportMappingProfile = new ConfigurationScreenItem()
            {
                Advanced = false,
                Database = false,
                Name = @"Customer Tools Migration",
                ImagePackPath = MenuDisplayImage.ToString(),
                ViewModelType = typeof(MigrationUIViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                Basic = true,
                SecurityKey = ""
            };



            configScreenService.Add(ImportMappingProfile);
        }

        private void RegisterBackup()
        {


        }
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
