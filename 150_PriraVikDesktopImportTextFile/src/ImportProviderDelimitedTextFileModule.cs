/*
 * Registers a Prism module that plugs a delimited text file source into the host application. When
 * the module is initialized, it maps view and view-model interfaces to concrete classes in the
 * Unity container. It then appends a DataSource record to the shared provider service and
 * registers one secured item for the module's menu. The remaining properties supply the host with
 * this module's name, icon, settings path and log names.
 */
using System.Collections.Generic;
using System.Reflection;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.TextFile.Models;
using static PriraVik.Desktop.Import.TextFile.Models.Security;
using PriraVik.Desktop.Import.TextFile.ViewModels;
using PriraVik.Desktop.Import.TextFile.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Windows.Media.Imaging;
using System;

namespace PriraVik.Desktop.Import.TextFile
{
    [Module(ModuleName = "Import Provider Delimited Text File")]
    public class ImportProviderDelimitedTextFileModule : IBaseModule
    {
        /// <summary>
        /// These services are supplied by the container when Prism constructs the module; the
        /// registration methods read _container and _securityRegistry.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ImportProviderDelimitedTextFileModule(IUnityContainer container, IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get { return "5da33ff6-73b5-4b38-80a2-de81fb924c01"; }
        }

        /// <summary>
        /// Builds a one-entry list from Menu.Name and Menu.Key, taken from the statically imported
        /// Security model, so the module is registered as a single securable item.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securityItems = new List<SecuredItem>();

            securityItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));

            _securityRegistry.RegisterSecureItem(securityItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;

                string resourceName = @"Views/Images/Icon.png";

                Uri uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + resourceName,
                    UriKind.RelativeOrAbsolute);

                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return "Import Provider Delimited Text File"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// The single log name is the display name, so the module's log carries the same text users
        /// see in the menu.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new[] { ModuleDisplayName };
            }
        }

        /// <summary>
        /// RegisterType only records mappings and builds nothing. Objects are created later, when
        /// the container resolves these interfaces.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IDelimtedTextFilePopupViewModel, DelimtedTextFilePopupViewModel>();
            _container.RegisterType<IDelimtedTextFilePopupView, DelimtedTextFilePopupView>();
            _container.RegisterType<IFileDataSource, Models.DelimitedFileImport>();

            _container.RegisterType<IEditColumnsPopupViewModel, EditColumnsPopupViewModel>();
            _container.RegisterType<IEditColumnsPopupView, EditColumnsPopupView>();

            _container.RegisterType<IDataSource, DelimitedTextFileConnection>();

            // This assumes IDataSourceProviderService is already registered in the container. The
            // new record pairs the popup view model, used as connection manager, with the
            // connection type. Each run appends one more entry to the service's shared
            // DataSourceProviders list.
            IDataSourceProviderService dataSourceService = _container.Resolve<IDataSourceProviderService>();
            DataSource dataSourceProvider = new DataSource();
            dataSourceProvider.ConnectionManagerType = typeof(DelimtedTextFilePopupViewModel);
            dataSourceProvider.Name = "Delimited Text File";
            dataSourceProvider.ProviderType = typeof(DelimitedTextFileConnection);
            dataSourceService.DataSourceProviders.Add(dataSourceProvider);

            RegisterBackup();

            this.RegisterModuleSecurity();
        }


        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism calls Initialize after constructing the module; all registration, security
        /// included, runs from here.
        /// </summary>
        public void Initialize()
        {
            this.RegisterViewsAndServices();
        }
    }
}
