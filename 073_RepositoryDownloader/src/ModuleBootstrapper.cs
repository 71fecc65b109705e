using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using Unity.Lifetime;

namespace RepositoryDownloader
{
    /// <summary>
    /// Module bootloader class for RepositoryDownloader that supports registering Views/Services and adding Menu options (e.g. NavigationBar options.)
    /// </summary>
    [Module(ModuleName = "Repository Downloader")]
    public class ModuleBootstrapper : IBaseModule
    {
        #region Constructor
        /// <summary>
        /// A constructor with all the necessary dependency injected service to provide the required infrastructure to build the module.
        /// </summary>
        /// <param name="container">The IoC container</param>
        /// <param name="regionManager">The UI Region Manager</param>
        /// <param name="menuRegistry">The menus registered throughout the application</param>
        /// <param name="logger">The logging service available within the PriraVik infrastructure.</param>
        /// <param name="securityRegistry">The service available for creating security "secured items" that are recieved from the MES and are tied to roles.</param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Set once in the constructor from the container-injected services and never reassigned.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

        #region Methods
        /// <summary>
        /// Registered the module level Secured Items to the SecureItems Registry.  
        /// This includes all Fields, Actions and/or Menu Options (aka "Transactions") that can be secured for the Client Application.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var item = new List<SecuredItem>();
            // The module has one secured item, built from the Menu name and key. The list goes to
            // the registry as a single batch.
            item.Add(BaseSecurityItem.CreateModule(RepositoryDownloader.Models.Security.Menu.Name, RepositoryDownloader.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(item);
        }

        /// <summary>
        /// Registers the views and services of the module.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // These use Unity's default transient lifetime, so each Resolve builds a new view or
            // view model. Only CustomOnlineRepo below is container-controlled, so one shared
            // instance serves the whole module.
            _container.RegisterType<ViewModels.IMainViewModel, ViewModels.MainViewModel>();
            _container.RegisterType<Views.IMainView, Views.MainView>();
            _container.RegisterType<ViewModels.IShellModuleUpdatePopupViewModel, ViewModels.ShellModuleUpdatePopupViewModel>();
            _container.RegisterType<Views.IShellModuleUpdatePopupView, Views.ShellModuleUpdatePopupView>();
            _container.RegisterType<ViewModels.ISelectRepositoryPopupViewModel, ViewModels.SelectRepositoryPopupViewModel>();
            _container.RegisterType<Views.ISelectRepositoryPopupView, Views.SelectRepositoryPopupView>();
            _container.RegisterType<Models.IModulesAndShellsToUpdate, Models.DownloadList>();
            _container.RegisterType<Models.IDownloadUpdates, Models.DownloadUpdateFiles>();
            _container.RegisterType<ViewModels.IOfflineUpdatePopupViewModel, ViewModels.OfflineUpdatePopupViewModel>();
            _container.RegisterType<Views.IOfflineUpdatePopupView, Views.OfflineUpdatePopupView>();

            //Services
            _container.RegisterType<Services.ICustomOnlineRepo, Services.CustomOnlineRepo>(new ContainerControlledLifetimeManager());

            // RegisterSetupScreens resolves IConfigurationScreenService from the container, so
            // that service must already be registered when Initialize runs.
            RegisterSetupScreens();
        }

        /// <summary>
        /// Registers the set up screens.
        /// </summary>
        private void RegisterSetupScreens()
        {
            //Register in the IConfigurationScreenService so that the Setup Screen is available
            var svc = _container.Resolve<IConfigurationScreenService>();

            //Add Project Setup Screens here

            var imagePath = "/RepositoryDownloader;component/Views/Images/Download40.png";
            // Restricted and Advanced screens are gated by SecurityKey. It equals
            // ModuleUniqueGUID, and both screens share it, so changing the module GUID means
            // changing both keys too.
            var item = new ConfigurationScreenItem { Integration = false, Name = "Download Toolbox Repository", ImagePackPath = imagePath, ViewModelType = typeof(ViewModels.MainViewModel), EventGUID = "", Enabled = true, PriraVikRestricted = true, Advanced = true, SecurityKey = "750faa60-d14a-4b9e-a495-644646471453" };

            svc.Add(item);

            // This icon lives in the PriraVik.Desktop.ModuleManager assembly, not this one, so it
            // only shows when that assembly can be loaded.
            imagePath = "/PriraVik.Desktop.ModuleManager;component/Views/Images/UpdateIcon.png";
            item = new ConfigurationScreenItem { Integration = false, Name = "Offline Update", ImagePackPath = imagePath, ViewModelType = typeof(ViewModels.OfflineUpdatePopupViewModel), EventGUID = "", Enabled = true, PriraVikRestricted = true, Advanced = true, SecurityKey = "750faa60-d14a-4b9e-a495-644646471453" };
            svc.Add(item);

        }

        #region Backup
        /// <summary>
        /// Add items to be backed up.
        /// </summary>
        private void RegisterBackup()
        {
        }

        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// GUID (globally unique identifier) of this module. 
        /// You can obtain this value from "Tools >> Create GUID" option in Visual Studio
        /// </summary>
        public string ModuleUniqueGUID
        {
            // Must stay equal to the SecurityKey values given to both setup screens in
            // RegisterSetupScreens.
            get { return "750faa60-d14a-4b9e-a495-644646471453"; }
        }

        /// <summary>
        /// This field contains the image to be displayed on the left side of menu when this module is clicked.  
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The URI is built from the running assembly's name rather than a fixed string.
                string assemblyname = Assembly.GetExecutingAssembly().FullName;
                string uriname = "Views/Images/Download40.png";
                var uriPath = new System.Uri("pack://application:,,,/" + assemblyname + ";" + "component/" + uriname, System.UriKind.RelativeOrAbsolute);
                // Each read of the property creates a new BitmapFrame.
                return BitmapFrame.Create(uriPath);
            }
        }

        /// <summary>
        /// Property accessor to return Module Display Name
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "Repository Downloader"; }
        }

        /// <summary>
        /// Settings path used by this module
        /// </summary>
        public string SettingPath
        {
            // This is the shared infrastructure settings path, not a folder of this module's own.
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Log names used by this module to setup different log files
        /// </summary>
        public string[] LogNames
        {
            // Returns a new array on every call, so callers cannot change the module's log names
            // through it.
            get { return new string[] { "Repository Downloader" }; }
        }
        #endregion

        #region IModule Members
        /// <summary>
        /// Use this method to perform the initialization steps for this module
        /// </summary>
        public void Initialize()
        {
            //Register Service and Views
            RegisterViewsAndServices();
        }
        #endregion
    }
}
