/*
 * Prism module entry point for the restart feature. The container injects the dependencies.
 * Initialize registers the named settings collection and a single shared restart service. It then
 * resolves that service at once, so its constructor subscribes to the login, settings-saved and
 * exit events. Finally it registers the menu as a secured module item. The remaining properties
 * give the host the module's GUID, display name, menu image, settings path and log names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Restart.Models;
using PriraVik.Desktop.Restart.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity; using Unity.Lifetime;


namespace PriraVik.Desktop.Restart
{
    [ModuleAttribute(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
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

        public string ModuleUniqueGUID
        {
            get
            {
                return Security.GUID;
            }
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> sis = new List<SecuredItem>();
            sis.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(sis);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var imageLocation = Assembly.GetExecutingAssembly().FullName;
                string path = "Views/Images/Restart40.png";
                // This is a WPF pack URI into this assembly's own resources, naming the assembly
                // by its full name, so the image has to be built into this assembly at
                // Views/Images/Restart40.png.
                Uri uri = new Uri("pack://application:,,,/" + imageLocation + ";component/" + path, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return ModuleName.Name;
            }
        }

        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                return new string[] { ModuleName.Name };
            }
        }

        protected void RegisterViewsAndServices()
        {
            // Registered under a name so that RestartService can resolve it by SettingsName.Name.
            // With Unity's default lifetime, each resolve builds a new RestartSettings.
            _container.RegisterType<ISettingsCollection, RestartSettings>(SettingsName.Name);
            // Container-controlled lifetime makes this one shared instance, so the service
            // resolved below is the same one that later receives the events.
            _container.RegisterType<IRestartService, RestartService>(new ContainerControlledLifetimeManager());

            // Resolving here constructs the service during module initialization, and its
            // constructor subscribes to the login, settings-saved and exit events.
            IRestartService test = _container.Resolve<IRestartService>();

            RegisterBackup();

            RegisterModuleSecurity();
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
