using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Provider.Oracle;
using PriraVik.Desktop.Provider.Oracle.Container;
using PriraVik.Desktop.Provider.Oracle.Providers;
using PriraVik.Desktop.Provider.Oracle.ViewModels;
using PriraVik.Desktop.Provider.Oracle.Models;
using PriraVik.Desktop.Provider.Oracle.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace PriraVik.Desktop.Provider.Oracle
{
    /// <summary>
    /// Same text as ModuleName.Name, which supplies the display and log names, so change both
    /// together.
    /// </summary>
    [Module(ModuleName = "Import Provider Oracle")]
    public class ModuleBootstrapper : IBaseModule
    {
        #region IModule Interface Members

        #region IUnityContainer _container

        /// <summary>
        /// The UnityContainer used to register and resolve types for the Prism framework.
        /// </summary>
        private readonly IUnityContainer _container;
        #endregion IUnityContainer _container

        #region IRegionManager _regionManager

        /// <summary>
        /// Provides access to the region manager service to assist with creating and
        ///     accessing the regions within this module.
        /// </summary>
        /// <remarks>
        /// Reference this module for an example of how to use the region manager.  This service is
        ///     part of the Prism library.
        /// </remarks>
        private readonly IRegionManager _regionManager;
        #endregion IRegionManager _regionManager

        #region IApplicationMenuRegistry_menus

        /// <summary>
        /// Provides access to shell menus
        /// </summary>
        private readonly IApplicationMenuRegistry _menus;
        #endregion IApplicationMenuRegistry _menus

        #region ILogger _logger

        /// <summary>
        /// Provides access to the logging system
        /// </summary>
        private readonly ILogger _logger;
        #endregion ILogger _logger

        #region ISecuritySecuredItemRegistry _securityRegistry

        /// <summary>
        /// Provides access to security registry
        /// </summary>
        private readonly ISecuritySecuredItemRegistry _securityRegistry;
        #endregion ISecuritySecuredItemRegistry _securityRegistry

        #region IUnityContainer container

        /// <summary>
        /// Construct module bootstrapper
        /// </summary>
        /// <param name="container">
        /// The UnityContainer used to register and resolve types for the Prism framework.
        /// </param>
        /// <param name="regionManager">
        /// Provides access to the region manager service to assist with creating and
        ///     accessing the regions within this module.  Reference this module for an
        ///     example of how to use the region manager.  This service is part of the
        ///     Prism library.
        /// </param>
        /// <param name="menuRegistry">
        /// Provides access to shell menus
        /// </param>
        /// <param name="securityRegistry">
        /// Provides access to security registry
        /// </param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion IUnityContainer container

        #region string ModuleUniqueGUID

        /// <summary>
        /// Gets Unique module GUID
        /// </summary>
        /// <value>
        /// Unique module GUID
        /// </value>
        public string ModuleUniqueGUID
        {
            get
            {
                // Comes from a constant, so the module id stays the same on every run.
                return Security.GUID;
            }
        }

        #region RegisterModuleSecurity

        /// <summary>
        /// Register security for this module
        /// </summary>
        public void RegisterModuleSecurity()
        {
            // RegisterSecureItem takes a list. This module contributes a single entry built from
            // Security.Menu.
            List<SecuredItem> newSecuredItems = new List<SecuredItem>();
            // This is to register security for this module
            newSecuredItems.Add(BaseSecurityItem.CreateModule(PriraVik.Desktop.Provider.Oracle.Models.Security.Menu.Name, PriraVik.Desktop.Provider.Oracle.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(newSecuredItems);
        }
        #endregion RegisterModuleSecurity

        #endregion string ModuleUniqueGUID

        #region BitmapFrame MenuDisplayImage

        /// <summary>
        /// Gets Menu item image for this module
        /// </summary>
        /// <value>
        /// Menu item image for this module
        /// </value>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // FORMAT: "pack://application:,,,/ASSEMBLY_SHORT_NAME;component/path/file.extension"
                String assemblyName = Assembly.GetExecutingAssembly().FullName;
                String path = "Views/Images/Icon.png";
                Uri url = new Uri("pack://application:,,,/" + assemblyName + ";component/" + path, UriKind.RelativeOrAbsolute);

                // Creates a new frame on every access. Icon.png must be compiled into this
                // assembly as a resource under Views/Images, or the pack URI will not resolve.
                return BitmapFrame.Create(url);
            }
        }
        #endregion BitmapFrame MenuDisplayImage

        #region string ModuleDisplayName

        /// <summary>
        /// Gets Gets module display name.
        /// </summary>
        /// <value>
        /// Gets module display name.
        /// </value>
        public string ModuleDisplayName
        {
            get
            {
                return ModuleName.Name;
            }
        }
        #endregion string ModuleDisplayName

        #region string SettingPath


        /// <summary>
        /// Gets setting path
        /// </summary>
        /// <value>
        /// Setting local user path
        /// </value>
        public String SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        #region string[] LogNames
        /// <summary>
        /// Names of log collections
        /// </summary>
        /// <value>
        /// Names of log collections
        /// </value>
        public string[] LogNames
        {
            get
            {
                // One log collection, named after the module.
                return new[] {ModuleName.Name};
            }
        }
        #endregion string[] LogNames

        #endregion string SettingPath

        /// <summary>
        /// Registers all of the view-viewmodel types with the UnityContainer and
        ///     registers the views into specific regions.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // A single shared connection container, so connections added through one view model
            // can be found through another. The view model and view use Unity's default
            // registration, which gives a new instance on each resolve.
            _container.RegisterType<IOracleConnectionContainer, OracleConnectionContainer>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IConnectionSettingsPopupViewModel, ConnectionSettingsPopupViewModel>();
            _container.RegisterType<IConnectionSettingsPopupView, ConnectionSettingsPopupView>();
            // The shell must have registered the provider service before this module initializes;
            // Resolve throws if it is missing.
            IDataSourceProviderService dataSourceProviderService = _container.Resolve<IDataSourceProviderService>();
            DataSource scr = new DataSource();
            // Advertises the module as the "Oracle Server" data source. The settings view model
            // type and OracleConnection as the provider type are what the shell receives for it.
            scr.ConnectionManagerType =typeof(ConnectionSettingsPopupViewModel);
            scr.Name = "Oracle Server";
            scr.ProviderType = typeof(OracleConnection);
            // Appended with no duplicate check, so this must run only once per module, or "Oracle
            // Server" would be listed twice.
            dataSourceProviderService.DataSourceProviders.Add(scr);
            RegisterBackup();
            RegisterModuleSecurity();
            
        }
        #endregion IUnityContainer _container

        #region private void RegisterBackup()
        private void RegisterBackup()
        {
           
        }
        #endregion

        #region public void Initialize()

        /// <summary>
        /// Notifies the module that it has be initialized.
        /// </summary>
        public void Initialize()
        {
            // Prism calls this after constructing the module. All container and security
            // registration happens here rather than in the constructor.
            RegisterViewsAndServices();
        }
        #endregion public void Initialize()
    }
}
