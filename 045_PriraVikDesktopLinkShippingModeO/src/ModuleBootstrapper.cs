/*
 * Registers the mode optimization module with the host. Initialize is the entry point and runs
 * RegisterViewsAndServices. That method maps the popup view and view model interfaces to their
 * classes in the Unity container, adds the action as a named IAction, and then registers the
 * module's menu security key. The other members hand the host fixed data: the GUID, display name,
 * settings path, log name and an icon read from the assembly's resources. ServiceItem pairs a
 * shipping service with a Selected flag and fills the view model's service list.
 */
using System;
using System.Collections.Generic;
using Unity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Reflection;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;

using PriraVik.Desktop.Link.ShippingModeOptimization.Actions;
using PriraVik.Desktop.Link.ShippingModeOptimization.ViewModels;
using PriraVik.Desktop.Link.ShippingModeOptimization.Views;
using PriraVik.Desktop.Link.ShippingModeOptimization.Models;

namespace PriraVik.Desktop.Link.ShippingModeOptimization
{
    [Module(ModuleName = ModuleName.Name )]
    public class ModuleBootstrapper : PriraVik.Client.Infrastructure.IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;


        /// <summary>
        /// Dependencies are only stored here; _container and _securityRegistry are the ones used
        /// later, during Initialize.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            _securityRegistry = securityRegistry;
        }

        #region IModule Members

        public string ModuleUniqueGUID { get { return Security.GUID; } }

        public void RegisterModuleSecurity()
        {
            // Builds a one-entry list holding a module item made from the menu's Name and Key;
            // Security.Menu returns a new description on each read.
            var list = new List<SecuredItem>()
            {
                BaseSecurityItem.CreateModule( Security.Menu.Name, Security.Menu.Key),
            };
            _securityRegistry.RegisterSecureItem(list);
        }

        public BitmapFrame MenuDisplayImage //get the bitmapframe to stuff into the little module installation view
        {
            get
            {
                // The executing assembly's full name becomes the assembly segment of a pack URI,
                // so the icon is found as a resource compiled into this module. A new BitmapFrame
                // is decoded on every read of this property.
                String location = Assembly.GetExecutingAssembly().FullName;
                string bitmap = "Views/Images/Icon.png";
                Uri resourceLocater = new Uri("pack://application:,,,/" + location + ";component/" + bitmap, System.UriKind.RelativeOrAbsolute); //using pack://"  replaces   "/AssemblyName;component/"  allows for xaml uri resources.

                return System.Windows.Media.Imaging.BitmapFrame.Create(resourceLocater);
            }
        }

        #endregion

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string[] LogNames { get { return new string[] { "Link Shipping Mode Optimization" }; } }

        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IModeOptimizationActionSetupPopupViewModel, ModeOptimizationActionSetupPopupViewModel>();
            _container.RegisterType<IModeOptimizationActionSetupPopupView, ModeOptimizationActionSetupPopupView>();

            // A named registration adds this action as one of possibly several IAction mappings,
            // resolved by that name rather than as the container's default IAction.
            _container.RegisterType<IAction, ModeOptimizationAction>("ModeOptAction_NZ_20160805");

            RegisterBackup();
            RegisterModuleSecurity();
        }

        
        private void RegisterBackup()
        {
        }

        #region IModule Members

        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        #endregion
    }

    /// <summary>
    /// Holds one shipping service and whether it takes part in optimization. The parameterless
    /// constructor gives the default ServiceType value with Selected true, while the view model's
    /// defaults pass Selected explicitly.
    /// </summary>
    public class ServiceItem
    {
        public PriraVik.BusinessObjects.Shipping.ServiceType Service { get; set; } 
        public bool Selected { get; set; } 

        public ServiceItem()
        {
            Service = default(PriraVik.BusinessObjects.Shipping.ServiceType);
            Selected = true; 
        }

        public ServiceItem(PriraVik.BusinessObjects.Shipping.ServiceType s, bool selected)
        {
            Service = s;
            Selected = selected;
        }
    }
}
