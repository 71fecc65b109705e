/*
 * Sets up the ODBC import feature as a Prism module: when Initialize runs, it registers the
 * feature's popups, view models and providers in the Unity container and adds two ODBC data source
 * entries to the shared data source service. It then registers the module's security item. The
 * read-only properties give the host a menu icon, a display name, a settings path and log names.
 * Initialization resolves IDataSourceProviderService from the container, so that service must be
 * registered before this module initializes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Controls.View;
using PriraVik.Client.Infrastructure.Controls.ViewModel;
using PriraVik.Client.Infrastructure.Controls.Windows;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.CommonServices.Logging;
using PriraVik.CommonServices.Messages.ServiceActionMessages;
using PriraVik.CommonServices.Messages.UpdateWPFContol;
using PriraVik.CommonServices.Messages.WindowsDialogs;
using PriraVik.Database.BaseDBContext;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.ViewModels;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Client.Infrastructure.Security.MenuItems;
using PriraVik.Client.Infrastructure.Security.ModuleItems;
using PriraVik.Client.Infrastructure.Security.PartItems;

namespace PriraVik.Desktop.Import.ODBCDatabase
{
    /// <summary>
    /// The ModuleName given here is the name Prism's module catalog uses for this module.
    /// </summary>
    [Module(ModuleName = "Import Provider ODBC")]
    public class ImportProviderODBCModule : IBaseModule
    {
        /// <summary>
        /// Every dependency is supplied through constructor injection and kept for use during
        /// registration.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        public ImportProviderODBCModule(IUnityContainer container,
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
        /// <summary>
        /// Returns the same constant identifier on every call.
        /// </summary>
        public string ModuleUniqueGUID { get { return "d3527c5b-2777-4f27-b201-ea659048852a"; } }
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            // Only one module-level secured item is registered. It is built from the name and key
            // in the Models Security.Menu type.
            securedItems.Add(BaseSecurityItem.CreateModule(Import.ODBCDatabase.Models.Security.Menu.Name, Import.ODBCDatabase.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The assembly's full name becomes part of the pack URI, so the icon resolves
                // inside this assembly and not the host application.
                var name = Assembly.GetExecutingAssembly().FullName;
                var url = "Views/Images/Icon.png";

                var outUri = new Uri("pack://application:,,," + "/" + name + ";component/" + url, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(outUri);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Import Provider ODBC";
            }
        }

        public string SettingPath { get { return Paths.SettingsPath; } }

        /// <summary>
        /// A new single-entry array is returned on each call, and its one log name matches the
        /// display name.
        /// </summary>
        public string[] LogNames { get { return new string[] { "Import Provider ODBC" }; } }

        protected void RegisterViewsAndServices()
        {
            // These registrations have no lifetime manager, so Unity creates a new instance on
            // every resolve.
            _container.RegisterType<IODBCManageConnectionsPopupViewModel, ODBCManageConnectionsPopupViewModel>();
            _container.RegisterType<IODBCManageConnectionsPopupView, ODBCManageConnectionsPopupView>();
            _container.RegisterType<IEditProviderVersbPopupViewModel, EditProviderVersbPopupViewModel>();
            _container.RegisterType<IEditProviderVersbPopupView, EditProviderVersbPopupView>();
            _container.RegisterType<IProviderManagerPopupViewModel, ProviderManagerPopupViewModel>();
            _container.RegisterType<IProviderManagerPopupView, ProviderManagerPopupView>();
            _container.RegisterType<IAddODBCDriverPopupViewModel, AddODBCDriverPopupViewModel>();
            _container.RegisterType<IAddODBCDriverPopupView, AddODBCDriverPopupView>();
            _container.RegisterType<IDataProviderProvider, DataProviderProvider>();
            _container.RegisterType<IDataProviderVerbProvider, DataProviderVerbProvider>();

            _container.RegisterType<IEditVerbPopupViewModel, EditVerbPopupViewModel>();
            _container.RegisterType<IEditVerbPopupView, EditVerbPopupView>();

            // The registration is named so that this migration can sit alongside other
            // ICodeFirstMigrateable registrations in the same container.
            _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("PriraVik.Desktop.Import.ODBCDatabase-d67-47b9-9c62-b1c29f548c08");
            _container.RegisterType<IODBCDSNPopupViewModel, ODBCDSNPopupViewModel>();
            _container.RegisterType<IODBCDSNPopupView, ODBCDSNPopupView>();

            // The container-controlled lifetime makes this a singleton, so every resolver shares
            // one ConnectionContainer.
            _container.RegisterType<IConnectionContainer, ConnectionContainer>(new ContainerControlledLifetimeManager());
            // Unity fails to resolve this if no implementation is registered, which makes it an
            // ordering requirement on module loading.
            IDataSourceProviderService DataSourceProviderService = _container.Resolve<IDataSourceProviderService>();
            // This entry pairs the connection-string provider type with the manage-connections
            // view model that edits its connections.
            DataSource TextDataSource = new DataSource();
            TextDataSource.ConnectionManagerType = typeof(ODBCManageConnectionsPopupViewModel);
            TextDataSource.Name = "ODBC Connection String";
            TextDataSource.ProviderType = typeof(ODBCConnectionStringConnection);
            // Entries are appended without any check, so running this method a second time would
            // add duplicate data sources.
            DataSourceProviderService.DataSourceProviders.Add(TextDataSource);
            // The second entry pairs the DSN provider type with the DSN popup view model.
            DataSource ODBCDataSource = new DataSource();
            ODBCDataSource.ConnectionManagerType = typeof(ODBCDSNPopupViewModel);
            ODBCDataSource.Name = "ODBC DSN";
            ODBCDataSource.ProviderType = typeof(ODBCDSNConnection);
            DataSourceProviderService.DataSourceProviders.Add(ODBCDataSource);
            RegisterBackup();
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism calls this once the module has loaded, and all registration happens from this
        /// point.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
