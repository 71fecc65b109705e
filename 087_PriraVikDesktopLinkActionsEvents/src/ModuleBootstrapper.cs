/*
 * Plugs the time-condition feature into a Prism and Unity host. When Initialize is called,
 * RegisterViewsAndServices maps the configuration popup's view and view model interfaces to their
 * classes, registers TimeLogicItem as a named ILogicItem, and then registers the module's security
 * item. The other members report identity and presentation data through IBaseModule: the GUID,
 * display name, icon, settings path and log names.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using Unity;
using PriraVik.Desktop.Link.ActionsEvents.Time.ViewModels;
using PriraVik.Desktop.Link.ActionsEvents.Time.Views;
using System.Windows;
using PriraVik.Client.Infrastructure.Logging;
using System.IO;
using PriraVik.Desktop.Link.ActionsEvents.Time.Models;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.ViewModel;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Link.ActionsEvents.Time.Logic;

namespace PriraVik.Desktop.Link.ActionsEvents.Time
{
    /// <summary>
    /// The attribute's name string is the same text as ModuleName.Name.
    /// </summary>
    [Module(ModuleName = "Link Time Actions")]
    public class ModuleBootstrapper : IBaseModule, IModule
    {
        #region Private members
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;
        #endregion
        #region Constructor
        /// <summary>
        /// All dependencies arrive by constructor injection and are stored for later calls.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container,
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            ILogger logger,
            PriraVik.Client.Infrastructure.Services.ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion
        #region Properties
        public string ModuleUniqueGUID
        {
            get
            {
                return Models.Security.GUID;
            }
        }
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            // One SecuredItem built from the menu name and key in Models.Security; each Menu
            // access creates a fresh description with the same values.
            items.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // FullName is the assembly's full display name, and the icon is addressed as a
                // resource under Views/Images inside that assembly; a new BitmapFrame is created
                // on every access.
                var path = Assembly.GetExecutingAssembly().FullName;
                var folder = "Views/Images/Icon.png";
                Uri url = new Uri
                    (
                        "pack://application:,,," + "/" + path + ";component/" + folder,
                        System.UriKind.RelativeOrAbsolute
                    );
                return BitmapFrame.Create(url);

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
            get
            {
                // A single log named after the module.
                return new string[] { ModuleName.Name };
            }
        }
        #endregion
        #region Protected members
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<ITimeLogicConfigPopupViewModel, TimeLogicConfigPopupViewModel>();
            _container.RegisterType<ITimeLogicConfigPopupView, TimeLogicConfigPopupView>();
            // Registered under a fixed name, so it can sit beside other ILogicItem registrations;
            // any lookup by name depends on this exact string.
            _container.RegisterType<ILogicItem, TimeLogicItem>("TimeCheckType_20160502");
            // Security registration runs after the type mappings.
            RegisterModuleSecurity();
        }
        #region RegisterBackup
        private void RegisterBackup()
        {
        }
        #endregion
        #endregion
        #region IModule Members
        public void Initialize()
        {
            // Entry point from IModule; all of this module's registrations run from here.
            RegisterViewsAndServices();
        }
        #endregion
    }
}
