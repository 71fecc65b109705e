/*
 * A Prism module that, on Initialize, registers its services and views in the Unity container. It
 * then resolves the after-authentication service straight away, so that service's event
 * subscriptions exist before any login. It adds an admin-pane menu entry and a configuration
 * screen entry, both opening SQLiteMigrationViewModel and both secured by Security.Menu.Key.
 * RegisterModuleSecurity registers that same key as a secured module item, so the menu key and the
 * security key stay consistent.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using PriraVik.Desktop.ModuleConfigurationRepair.Models;
using PriraVik.Desktop.ModuleConfigurationRepair.Views;
using PriraVik.Desktop.ModuleConfigurationRepair.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ModuleConfigurationRepair
{
    [Module(ModuleName = "Module Configuration and Repair")]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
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
                //This MUST match the ModuleConfigurationModuleBootstrapper ModuleUniqueGUID exactly!
                return "c0a538f3-a45b-4888-b56e-8e8a42e819e2";
            }
        }

        public void RegisterModuleSecurity()
        {
            var secured = new List<Client.Infrastructure.Security.SecuredItem>();
            secured.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(secured);
        }


        /// <summary>
        /// Builds a new BitmapFrame on each get from a pack URI that names this assembly and its
        /// embedded icon resource; RegisterViewsAndServices reads it twice.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var thisAssembly = Assembly.GetExecutingAssembly().FullName;
                const string imageResource = "Views/Images/Migration icon 40.png";
                Uri uri = new Uri("pack://application:,,,/" + thisAssembly + ";component/" + imageResource, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }
        
        public string ModuleDisplayName
        {
            get
            {
                return "Module Configuration and Repair";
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
                return new[] { "Module Configuration and Repair" };
            }
        }

        protected void RegisterViewsAndServices()
        {
            // The container-controlled lifetime makes this a single instance. Resolving it below
            // runs its constructor, which subscribes to the login events; without that resolution
            // no handler would run.
            _container.RegisterType<IAfterAuthenticationService, AfterAuthenticationService>(new ContainerControlledLifetimeManager());
            // These three registrations use the default lifetime, so each resolution creates a new
            // object.
            _container.RegisterType<IStartupItems, StartupItemsMigration>();
            _container.RegisterType<ISQLiteMigrationViewModel, SQLiteMigrationViewModel>();
            _container.RegisterType<ISQLiteMigrationView, SQLiteMigrationView>();
            _container.Resolve<IAfterAuthenticationService>();
            
            _menus.RegisterMenuItem("System Database Migration", "System Database Migration", typeof(SQLiteMigrationViewModel), Security.Menu.Key, MenuType.AdminPane, MenuDisplayImage);

            // The configuration screen item mirrors the menu entry: same view model and same
            // security key, marked as a database item and not restricted.
            IConfigurationScreenService configScreen = _container.Resolve<IConfigurationScreenService>();
            ConfigurationScreenItem csItem;
            {
                csItem = new ConfigurationScreenItem();
                {
                    csItem.Database = true;
                    csItem.Name = "Module Configuration and Repair";
                    csItem.ImagePackPath = MenuDisplayImage.ToString();
                    csItem.ViewModelType = typeof(SQLiteMigrationViewModel);
                    csItem.EventGUID = "";
                    csItem.Enabled = true;
                    csItem.PriraVikRestricted = false;
                    csItem.SecurityKey = Security.Menu.Key;
                }
            }
            configScreen.Add(csItem);
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initialize calls only RegisterViewsAndServices; RegisterModuleSecurity is a separate
        /// member of IBaseModule.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
