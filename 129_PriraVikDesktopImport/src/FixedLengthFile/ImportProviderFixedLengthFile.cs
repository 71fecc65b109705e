/*
 * Plugs a fixed-width file data source into the Prism desktop shell. When the module loads,
 * Initialize calls RegisterViewsAndServices, which maps the popup view and view model interfaces
 * and IDataSource to their concrete types in the shared Unity container. It then adds a "Fixed
 * Width File" entry to the data source provider service and registers one secured module item. The
 * remaining members give the shell this module's identity, display name, icon, settings path and
 * log names.
 */
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.FixedLengthFile.Models;
using PriraVik.Desktop.Import.FixedLengthFile.ViewModels;
using PriraVik.Desktop.Import.FixedLengthFile.Views;

namespace PriraVik.Desktop.Import.FixedLengthFile
{
    [Module(ModuleName = "Import Provider Fixed Length File")]
    public class ImportProviderFixedLengthFile : IBaseModule
    {
        /// <summary>
        /// Dependencies come from the container; they are stored here for use once Initialize runs.
        /// </summary>
        public ImportProviderFixedLengthFile(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container      = container;
            _regionManager  = regionManager;
            _menus          = menuRegistry;
            _logger         = logger;
            _securityRegistry   = securityRegistry;            
        }

        #region Base Module Implementation
        /// <summary>
        /// A fixed GUID, so the same value identifies the module on every run.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "42d24294-a596-48c7-ba18-e66f6d20a5e7"; }
        }
        public void RegisterModuleSecurity()
        {
            var securityItems   = new List<SecuredItem>();

            // Builds a single module-level secured item from the name and key in Security.Menu.
            securityItems.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securityItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var assemblyShortName = Assembly.GetExecutingAssembly().FullName;
                var uriString = "Views/Images/Icon.png";
                var uri = new System.Uri(@"pack://application:,,,/" + assemblyShortName + ";component/" + uriString, System.UriKind.RelativeOrAbsolute);
                // A new frame is created on every get.
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return "Import Provider Fixed Length File"; }
        }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            // A new single-element array is returned on each call.
            get { return new[] { "Import Provider Fixed Length File" }; }
        }
        #endregion

        protected void RegisterViewsAndServices()
        {
            // No lifetime manager is given, so each Resolve builds a fresh instance.
            _container.RegisterType<IFixedLengthFilePopupViewModel, FixedLengthFilePopupViewModel>();
            _container.RegisterType<IFixedLengthFilePopupView, FixedLengthFilePopupView>();

            // An unnamed registration, so a later unnamed IDataSource mapping in the same
            // container replaces this one.
            _container.RegisterType<IDataSource, FixedLengthFile>();
            // Add the data source provider.
            var dataSourceProviderService = _container.Resolve<IDataSourceProviderService>();
            // Written out in full because DataSource is also the name of an imported namespace.
            var dataSourceProvider = new PriraVik.BusinessObjects.DataSource();

            // The connection manager is the view model type, not the view type.
            dataSourceProvider.ConnectionManagerType = typeof(FixedLengthFilePopupViewModel);
            dataSourceProvider.Name               = "Fixed Width File";
            dataSourceProvider.ProviderType       = typeof(FixedLengthFile);
            // Appends to the service's shared list; calling Initialize again would add a duplicate
            // entry.
            dataSourceProviderService.DataSourceProviders.Add(dataSourceProvider);

            RegisterBackup();
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        #region Initilization
        /// <summary>
        /// Prism calls this when the module loads; all registration happens from here.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion

        #region Local Variables

        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        #endregion
    }
}
