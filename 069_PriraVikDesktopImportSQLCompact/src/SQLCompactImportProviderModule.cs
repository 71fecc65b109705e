using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.SQLCompact.Models;
using PriraVik.Desktop.Import.SQLCompact.ViewModels;
using PriraVik.Desktop.Import.SQLCompact.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Media.Imaging;


namespace PriraVik.Desktop.Import.SQLCompact
{

    /// <summary>
    /// Must stay equal to ModuleName.Name, which also supplies the display and log names.
    /// </summary>
    [Module(ModuleName = "Import Provider SQL Compact")]
    public class SQLCompactImportProviderModule : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public SQLCompactImportProviderModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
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
                //DO NOT CHANGE THIS
                return "16298010-461D-4C36-B7BE-94582DB2419E";
            }
        }

        /// <summary>
        /// The list is empty, so this module declares no securable items of its own.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            // Register module securable items

            List<PriraVik.Client.Infrastructure.Security.SecuredItem> securedItems = new List<PriraVik.Client.Infrastructure.Security.SecuredItem>();

            _securityRegistry.RegisterSecureItem(securedItems);
        }

        /// <summary>
        /// Loads Views/Images/Icon.png from this assembly as a WPF resource. A new frame is created
        /// on every read.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string ModuleID = Assembly.GetExecutingAssembly().FullName;
                string ResourcePath = "Views/Images/Icon.png";
                System.Uri uri = new System.Uri("pack://application:,,,/" + ModuleID + ";component/" + ResourcePath, System.UriKind.RelativeOrAbsolute);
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

            //Register the gateway settings view and viewmodel module specific settings, ability to configure to connect to SQL Compact
            _container.RegisterType<ISQLCompactSetupViewModel, SQLCompactSetupViewModel>();
            // RegisterType without a lifetime gives a new instance on each Resolve.
            _container.RegisterType<ISQLCompactSetupView, SQLCompactSetupView>();

            // The host must register this service before the module initializes, or Resolve fails.
            IDataSourceProviderService sourceProvider = _container.Resolve<IDataSourceProviderService>();

            //add this module as a provider of Connection Types (connection string objects). This allows the import module to determine which connection manager can configure the selected connection and open a windows UI item to configure login information
            DataSource ds = new DataSource();
            ds.ConnectionManagerType = typeof(SQLCompactSetupViewModel);
            ds.Name = "SQL Compact";
            ds.ProviderType = typeof(SQLCompactConnection);
            sourceProvider.DataSourceProviders.Add(ds);
            RegisterBackup();
            //assign security to the ribbon button. This allows an administrator under role permissions to authorize a user or group to security items. This method does the default, which is purely to make sure they see the ribbon button.
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Entry point of the module: type registrations, then the data source entry, then
        /// security, in that order.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }

    }

}
