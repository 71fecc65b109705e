/*
 * Registers the SQL Server import provider with the application when the module is initialized.
 * Initialize registers the setup view and view model types in the Unity container, then adds a
 * data source entry named SQL Server to the shared data source provider service. That entry pairs
 * the setup view model as connection manager with SQLConnection as the provider type. Registration
 * ends with the module's security items, which form an empty list, and the other members supply
 * the display name, menu icon, settings path and log name.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.SQL.ViewModels;
using PriraVik.Desktop.Import.SQL.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace PriraVik.Desktop.Import.SQL
{
    [Module(ModuleName = MODULEIDENTIFIER)]
    public class SQLImportProviderModule : IBaseModule
    {
        #region CONSTANTS
        public const string MODULEIDENTIFIER = "Import Provider SQL Server";
        #endregion
        #region ATTRIBUTES
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        //from IBaseModule
        public string ModuleUniqueGUID => "16298010-461D-4C36-B7BE-94582DB2419E";

        /// <summary>
        /// Builds a WPF pack URI into this assembly's resources from its full name and loads the
        /// icon as a new frame on each read.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                UriKind kind = UriKind.RelativeOrAbsolute;
                const string resourceLocator = "Views/Images/Icon.png";
                Uri uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + resourceLocator, kind);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName => MODULEIDENTIFIER;

        public string SettingPath => Paths.SettingsPath;
        /// <summary>
        /// Logging uses one log named after the module identifier, the same identifier
        /// SQLConnection tags its entries with.
        /// </summary>
        public String[] LogNames => new String[] { MODULEIDENTIFIER};
        #endregion

        #region CONSTRUCTORS
        public SQLImportProviderModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger,ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion

        #region METHODS

        //from IBaseModule
        public void RegisterModuleSecurity()
        {
            // The list is registered without items, so the module adds no secured items.
            List<PriraVik.Client.Infrastructure.Security.SecuredItem> items = new List<PriraVik.Client.Infrastructure.Security.SecuredItem>();

            
            _securityRegistry.RegisterSecureItem(items);
        }

        protected void RegisterViewsAndServices()
        {
            _container.RegisterType(typeof(ISQLServerSetupViewModel), typeof(SQLServerSetupViewModel));
            _container.RegisterType(typeof(ISQLServerSetupView), typeof(SQLServerSetupView));
            // The service must already be registered in the container; the new entry is appended
            // to its DataSourceProviders list.
            IDataSourceProviderService datSourceProviderServices = _container.Resolve<IDataSourceProviderService>();
            DataSource source = new DataSource();
            // ConnectionManagerType names the view model that configures connections, and
            // ProviderType names the IDataSource class for this source.
            source.ConnectionManagerType = typeof(SQLServerSetupViewModel);
            source.Name = "SQL Server";
            source.ProviderType = typeof(PriraVik.Desktop.Import.SQL.SQLConnection);
            datSourceProviderServices.DataSourceProviders.Add(source);
            RegisterBackup();
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {

        }

        //from IBaseModule
        public void Initialize()
        {
            // All registration happens in RegisterViewsAndServices.
            RegisterViewsAndServices();
        }
        #endregion
    }
}
