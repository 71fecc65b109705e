/*
 * Sets up the service availability module for a Prism host. The constructor only stores the
 * injected container and registries. Initialize does the real work: it registers AvailableService
 * with Unity as the ITNTAvailableService implementation, calls an empty backup step, and then
 * registers one secured module item. The read-only properties give the host the module's identity,
 * display name, icon, settings path and log names. The Models namespace at the end holds the
 * constant names and the security key description that the bootstrapper reads.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.ServiceAvailability.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure.Settings;
using System.Reflection;

namespace PELVAVIO.Shipping.ServiceAvailability
{
    [Module(ModuleName = "PELVAVIO Service Availability")]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container,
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

        public string ModuleUniqueGUID
        {
            // Returns the same literal as Models.Security.GUID, so the two values must be changed
            // together.
            get { return "ffe33dd7-d4c5-4378-8bf9-3bef09ea4d03"; }
        }

        public void RegisterModuleSecurity()
        {

            var k = new List<SecuredItem>();
            // Models.Security.Menu builds a new SecuredKeyDescription on every access, so Name and
            // Key come from two separate instances; they agree only because both are built from
            // constants.
            k.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(k);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The pack URI names the executing assembly, so the icon is looked up among this
                // module's embedded resources rather than the host application's. Each read of the
                // property creates a new BitmapFrame.
                string cName = Assembly.GetExecutingAssembly().FullName;
                string ImagePath = "Views/Images/Icon.png";
                var uri = new Uri("pack://application:,,,/" + cName + ";component/" + ImagePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            // Builds a new one-element array on each call, so callers cannot change the module's
            // list through it.
            get { return new string[] { ModuleName.Name }; }
        }

        /// <summary>
        /// Order matters only in that the service is registered before the security item;
        /// Initialize is the sole caller shown.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // With no lifetime manager, Unity builds a new AvailableService on every resolve, and
            // each one resolves its own dependencies in its constructor.
            _container.RegisterType<ITNTAvailableService, AvailableService>();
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

namespace PELVAVIO.Shipping.ServiceAvailability.Models
{
    public static class SettingsName
    {
        public const string Name = "PELVAVIO.Shipping.ServiceAvailability Settings";
    }
    public class ModuleName
    {
        public const string Name = "PELVAVIO Service Availability";
    }
    
    public class Security
    {
        public const string GUID = "ffe33dd7-d4c5-4378-8bf9-3bef09ea4d03";

        public static SecuredKeyDescription Menu
        {
            get
            {
                // The key is the menu name, an underscore and a fixed suffix; a fresh object is
                // returned each time.
                return new SecuredKeyDescription()
                {
                    Key = "PELVAVIO.Shipping.ServiceAvailability" + "_" + "3cbe44a9-987f-4517-8105-485cf3e9bbcc",
                    Name = "PELVAVIO.Shipping.ServiceAvailability"
                };

            }

        }

    }
}
