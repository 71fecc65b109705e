/*
 * Sets up the flat-file import module for a Prism/Unity host. Initialize calls
 * RegisterViewsAndServices, which maps the popup views, view models, data source provider and
 * file-load details into the container. It then resolves the data source provider service and adds
 * an entry pairing FlatFilePopupViewModel with PELVAVIOFlatFileProvider. After that it calls
 * RegisterBackup and finally registers the module's secured item. The read-only properties give
 * the host a fixed identifier, display name, icon, settings path and log names.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using PELVAVIO.Import.FlatFile.Services;
using PELVAVIO.Import.FlatFile.ViewModels;
using PELVAVIO.Import.FlatFile.Views;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using static PELVAVIO.Import.FlatFile.Models.Security;

namespace PELVAVIO.Import.FlatFile
{
    /// <summary>
    /// The attribute's ModuleName is the same literal returned by ModuleDisplayName and LogNames.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Flat File Provider")]
    public class ModuleBootstrapper : IBaseModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// The constructor only stores its five dependencies, which the container supplies. No
        /// registration happens until Initialize runs.
        /// </summary>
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
            get { return "c763136b-db14-4a6e-902c-1923ab313254"; }
        }

        /// <summary>
        /// Builds a one-item list with a module-level secured item made from Menu.Name and
        /// Menu.Key, which come through the static import of Models.Security. It passes the list to
        /// the registry in a single call.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                string scheme = Assembly.GetExecutingAssembly().FullName;
                string path = "Views/Images/Icon.png";
                // Each read of the property creates a new BitmapFrame from the pack URI, and
                // nothing is cached.
                return BitmapFrame.Create(new Uri($"pack://application:,,,/{scheme};component/{path}", UriKind.RelativeOrAbsolute));
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "PELVAVIO Flat File Provider";
            }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get
            {
                // Each call returns a new one-element array.
                return new string[] {"PELVAVIO Flat File Provider"};

           }
        }

        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IFlatFilePopupViewModel, FlatFilePopupViewModel>();
            _container.RegisterType<IFlatFilePopupView, FlatFilePopupView>();
            _container.RegisterType<IDisplayDataTablePopupViewModel, DisplayDataTablePopupViewModel>();
            _container.RegisterType<IDisplayDataTablePopupView, DisplayDataTablePopupView>();
            // This is a default, unnamed mapping. A later unnamed registration of IDataSource in
            // the same container would replace it.
            _container.RegisterType<IDataSource, PELVAVIOFlatFileProvider>();
            // ContainerControlledLifetimeManager keeps one PELVAVIOFileLoadDetails per container,
            // so every resolve of ITNTFileLoadDetails shares the same instance. The other mappings
            // here use Unity's default and create a new object on each resolve.
            _container.RegisterType<ITNTFileLoadDetails, PELVAVIOFileLoadDetails>(new ContainerControlledLifetimeManager());

            // Register the new datasource in Datasource Provider Service
            var datasourceService = _container.Resolve<IDataSourceProviderService>();
            // Only types are recorded here, and no provider or view model instance is created at
            // this point.
            var datasourcePelvavio = new DataSource
            {
                ConnectionManagerType = typeof(FlatFilePopupViewModel),
                Name = "PELVAVIO Flat File Import",
                ProviderType = typeof(PELVAVIOFlatFileProvider)
            };
            // Nothing checks for an existing entry first, so running this method again would add a
            // second identical DataSource.
            datasourceService.DataSourceProviders.Add(datasourcePelvavio);

            RegisterBackup();

            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism calls Initialize when it loads the module. All container, data source and security
        /// registration in this class runs from here.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
