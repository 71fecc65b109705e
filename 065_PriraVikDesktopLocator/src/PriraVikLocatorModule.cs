/*
 * Sets up the locator feature as a Prism module, and does all its work when Initialize runs.
 * Initialize registers the locator view, view model and a named location service in the Unity
 * container. It then adds two menu entries and a module-level secured item, all sharing one
 * security key. Last, it registers a shared IHandleBatch and creates it at once.
 */
#region

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Locator.Models;
using Unity.Lifetime;
using PriraVik.Desktop.Locator.ViewModels;
using PriraVik.Desktop.Locator.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

#endregion

namespace PriraVik.Desktop.Locator
{
    /// <summary>
    /// This module name is the same text as the single log name returned by LogNames.
    /// </summary>
    [Module(ModuleName = "Find Locations")]
    public class PriraVikLocatorModule : IBaseModule, IModule
    {
        private const string MODULE_DISPLAY = "PriraVik Locator";

        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// The container supplies these dependencies; they are kept for use when Initialize runs.
        /// </summary>
        public PriraVikLocatorModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry,
            ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get { return "DE0D2F00-9019-4412-9F61-19B785D7D171"; }
        }

        /// <summary>
        /// Builds a one-item list holding a module-level secured item, made from the Menu name and
        /// key. Both menu entries below pass that same key.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securityItems = new List<SecuredItem>();
            securityItems.Add(BaseSecurityItem.CreateModule(Locator.Models.Security.Menu.Name, Locator.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securityItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // FullName carries the assembly's name, version, culture and public key token. The
                // pack URI's ";component/" form uses them to find the image resource in this
                // assembly.
                string assemblyname = Assembly.GetExecutingAssembly().FullName;
                string relativePath = "Views/Images/Locator.png";
                var uri = new Uri("pack://application:,,,/" + assemblyname + ";component/" + relativePath, UriKind.RelativeOrAbsolute);
                // Each read builds a new BitmapFrame, so the two menu registrations get two
                // separate image instances.
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return MODULE_DISPLAY; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get
            {
                string[] names = { "Find Locations" };
                return names;
            }
        }

        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<ILocatorViewModel, LocatorViewModel>();
            _container.RegisterType<ILocatorView, LocatorView>();
            // Registered under a name, so only a resolve that asks for "Web Services HAL Service"
            // gets this service; a plain resolve of IFindPriraVikLocation does not.
            _container.RegisterType<IFindPriraVikLocation,
                PriraVik.Desktop.Locator.Models.FindPriraVikLocationsService>("Web Services HAL Service");
            // The toolbar entry's first string contains a line break, while the logistics tab
            // entry below uses the single-line text.
            _menus.RegisterMenuItem(
                "PriraVik\nLocator",
                "PriraVik Locator",
                typeof(LocatorViewModel), Locator.Models.Security.Menu.Key, MenuType.StandardToolBarMenu, MenuDisplayImage);
            _menus.RegisterMenuItem("PriraVik Locator", "PriraVik Locator",
                typeof(LocatorViewModel), Locator.Models.Security.Menu.Key, MenuType.LogisticsTabMenu, MenuDisplayImage);

            RegisterBackup();
            RegisterModuleSecurity();

            // ContainerControlledLifetimeManager keeps one shared instance per container.
            // Resolving it straight away creates that instance during module initialization
            // instead of on its first request.
            _container.RegisterType<IHandleBatch, HandleBatch>(new ContainerControlledLifetimeManager());
            _container.Resolve<IHandleBatch>();

            RegisterProductCode();


        }

        private void RegisterProductCode()
        {
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// This is the only place here that triggers the registrations, so nothing is registered
        /// before the module is initialized.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
