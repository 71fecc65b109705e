/*
 * Plugs the mapping feature into the host as a Prism module. Initialize runs
 * RegisterViewsAndServices, which maps the popup view, the popup view model and the map service
 * into the shared Unity container, opens the local Map.html once in a detached browser, and then
 * registers the module's secured menu item. The other members hand the host fixed data: the
 * identifier and secured key from Models.Security, names from ModuleName, the settings path, and
 * an icon from this assembly's resources.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Mapping.ViewModels;
using PriraVik.Desktop.Mapping.Views;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using System.IO;
using PriraVik.Desktop.Mapping.Services;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Mapping.Models;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Mapping
{
    [Module(ModuleName = "Mapping GUI Module")]
    public class MappingGUIModule : IBaseModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public MappingGUIModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry,
                                ILogger logger,
                                ISecuritySecuredItemRegistry securityRegistry
                                )
        {
            this._container = container;
            this._regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;

            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get { return Mapping.Models.Security.GUID; }
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> moduleSecurityItems = new List<SecuredItem>();
            // Security.Menu builds a new description on each read, so Name and Key here come from
            // two instances holding the same constants.
            moduleSecurityItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(moduleSecurityItems);
        }

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string path = "Views/Images/Icon.png";
                Uri uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + path, UriKind.RelativeOrAbsolute);
                return System.Windows.Media.Imaging.BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return PriraVik.Desktop.Mapping.Models.ModuleName.Name; }
        }

        /// <summary>
        /// Gets the configuration path.
        /// </summary>
        /// <value>
        /// The configuration path.
        /// </value>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Gets the log names.
        /// </summary>
        /// <value>
        /// The log names.
        /// </value>
        public string[] LogNames
        {
            get
            {
                // A new one-element array is built on every read, so one caller's changes never
                // reach another.
                return new string[] { PriraVik.Desktop.Mapping.Models.ModuleName.Name };

            }
        }

        /// <summary>
        /// Navigates a WebBrowser that is not added to any view to the Map.html beside the
        /// MapService assembly; any exception from locating or navigating is caught and dropped, so
        /// initialization carries on.
        /// </summary>
        private void SpinMap()
        {
            try
            {
                string path = System.Reflection.Assembly.GetAssembly(typeof(PriraVik.Desktop.Mapping.Services.MapService)).Location;
                string p = Path.GetDirectoryName(path);
                // For an assembly in C:\App the result is C:\App\Map.html, the same template
                // BuildHTML reads.
                p += "\\Map.html";

                WebBrowser webBrowser = new WebBrowser();
                webBrowser.Navigate(p);
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Registers the views and services.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            #region UI
            // With no lifetime manager, Unity builds a new object on each resolve; the view
            // mapping supplies the view parameter of MapAddressPopupViewModel's constructor.
            _container.RegisterType<IMapAddressPopupViewModel, MapAddressPopupViewModel>();
            _container.RegisterType<IMapAddressPopupView, MapAddressPopupView>();
            
            #endregion
            #region BusinessService
            _container.RegisterType<IMapAddresss, MapService>();
            SpinMap();
            #endregion
            RegisterBackup();
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initializes this module. <see cref="IModule"/>
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
