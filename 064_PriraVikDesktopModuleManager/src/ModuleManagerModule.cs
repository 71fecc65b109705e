/*
 * Sets up the Module Manager feature inside a Prism and Unity host. The constructor only stores
 * the injected services. Initialize runs RegisterViewsAndServices, which maps the module's view,
 * view model, update and installer interfaces in the shared Unity container. It then eagerly
 * creates two singleton listeners, adds the module's configuration screens and finally registers
 * its security item. The Application Update screen's state comes from online catalog settings read
 * during setup, with a default used when they cannot be loaded. The fixed module identifier is
 * passed to every configuration screen the module adds.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataProviders.Databases;
using PriraVik.Client.Infrastructure.ExtensionHelper;
using PriraVik.Client.Infrastructure.Messaging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Desktop.ModuleManager.AutoUpdate;
using PriraVik.Desktop.ModuleManager.Helpers;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Models.EventAggregatorArguments;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using PriraVik.Desktop.ModuleManager.Services;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Desktop.ModuleManager.ViewModels;
using IDownloadUpdates = PriraVik.Desktop.ModuleManager.Models.IDownloadUpdates;
using Unity.Lifetime;

namespace PriraVik.Desktop.ModuleManager
{
    /// <summary>
    /// Prism builds this class as a module, with its constructor arguments supplied from the
    /// container; Initialize is the single entry point that triggers all of its registration.
    /// </summary>
    [Module(ModuleName = "Module Manager")]
    public class ModuleManagerModule : IBaseModule
    {    IUnityContainer _container;
        IRegionManager _regionManager;         
        IApplicationMenuRegistry _menus; 
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// All dependencies are kept in fields. The container stored here is the one through which
        /// every later registration and resolve in this class goes.
        /// </summary>
        public ModuleManagerModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, 
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;   
        }

        /// <summary>
        /// Fixed identifier for this module. It is passed to each configuration screen added in
        /// RegisterSetupScreens, as SecurityKey on the item-based ones.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get
            {
                return "FeatureManager_411b-ac76-3c66eeebe480";
            }
        }

        /// <summary>
        /// Registers one module-level secured item built from the Menu name and key of the module's
        /// security model. This runs last in RegisterViewsAndServices.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<PriraVik.Client.Infrastructure.Security.SecuredItem> securedItems = new List<Client.Infrastructure.Security.SecuredItem>();

            securedItems.Add(PriraVik.Client.Infrastructure.Security.BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(securedItems);
        }

        /// <summary>
        /// No menu image is supplied; callers receive null.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage { get { return null; } }

        public string ModuleDisplayName
        {
            get
            {
                return "Module Manager"; 
            }
        }

        public string SettingPath 
        {
            get
            {
                return PriraVik.Client.Infrastructure.Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                return new string[] { "Module Manager" };
            }
        }

        /// <summary>
        /// Types registered without a lifetime manager give a new instance on each resolve. Those
        /// registered with ContainerControlledLifetimeManager are shared for the container's
        /// lifetime.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            #region Register Views
            _container.RegisterType<IOfflinePackagePopupViewModel, ViewModels.OfflinePackagePopupViewModel>();
            _container.RegisterType<IOfflinePackagePopupView, Views.OfflinePackagePopupView>();
            // One shared authenticated-user object, so every consumer that resolves it gets the
            // same instance.
            _container.RegisterType<IModuleManagerAuthenticatedUser, Services.ModuleManagerAuthenticatedUser>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IPackagesPopupViewModel, ViewModels.PackagesPopupViewModel>();
            _container.RegisterType<IPackagesPopupView, Views.PackagesPopupView>();
            _container.RegisterType<IAddIntegrationPopupViewModel, ViewModels.AddIntegrationPopupViewModel>();
            _container.RegisterType<IAddIntegrationPopupView, Views.AddIntegrationPopupView>();
            _container.RegisterType<IAutoUpdate, AutoUpdate.UpdateShellModules>();
            _container.RegisterType<IInstallDownloadManifest, InstallDownloadManifest>();
            _container.RegisterType<IShellsPopupViewModel, ViewModels.ShellsPopupViewModel>();
            _container.RegisterType<IShellsPopupView, Views.ShellsPopupView>();
            _container.RegisterType<IModuleManagerPopupViewModel, ViewModels.ModuleManagerPopupViewModel>();
            _container.RegisterType<IModuleManagerPopupView, Views.ModuleManagerPopupView>();
            _container.RegisterType<IHelpPopupViewModel, ViewModels.HelpPopupViewModel>();
            _container.RegisterType<IHelpPopupView, Views.HelpPopupView>();
            _container.RegisterType<IIntegrationPopupViewModel, ViewModels.IntegrationPopupViewModel>();
            _container.RegisterType<IIntegrationPopupView, Views.IntegrationPopupView>();            
            // Registering the same interface again replaces the earlier default mapping, so
            // resolving IIntegrationPopupViewModel yields DevelopmentPopupViewModel. Swapping
            // these two registrations changes which class is built.
            _container.RegisterType<IIntegrationPopupViewModel, ViewModels.DevelopmentPopupViewModel>();
            _container.RegisterType<IManagedProjectsPopupViewModel, ViewModels.ManagedProjectsPopupViewModel>();
            _container.RegisterType<IManagedProjectsPopupView, Views.ManagedProjectsPopupView>();
            _container.RegisterType<IBlockedModuleUpdatePopupViewModel, ViewModels.BlockedModuleUpdatePopupViewModel>();
            _container.RegisterType<IBlockedModuleUpdatePopupView, Views.BlockedModuleUpdatePopupView>();
            _container.RegisterType<IShellModuleUpdatePopupViewModel, ShellModuleUpdatePopupViewModel>();
            _container.RegisterType<IShellModuleUpdatePopupView, ShellModuleUpdatePopupView>();
            _container.RegisterType<IUpdateImageCatalog, UpdateImageCatalogs>();
            _container.RegisterType<IModulesAndShellsToUpdate, UpdateList>();
            _container.RegisterType<IUpdateCoreRetired, UpdateCoreRetired>();
            _container.RegisterType<IUpdateImages, UpdateImages>();
            _container.RegisterType<IUpdateHelp, UpdateHelp>();
            _container.RegisterType<IAutoUpdate, AutoUpdate.UpdateShellModules>();
            _container.RegisterType<Services.IDownloadListener, Services.DownloadListener>(new ContainerControlledLifetimeManager());
            // Resolving right after the singleton registration creates the shared listener now,
            // during module initialization, instead of on first use. Later resolves return this
            // same object.
            _container.Resolve<Services.IDownloadListener>();
            _container.RegisterType<Services.ILastOnlineUpdateTime, Services.LastOnlineUpdateTime>();
            _container.RegisterType<IToolboxPackageInstaller, ModuleInstaller.ToolboxPackageInstaller>();
            _container.RegisterType<IModuleManagerListener, ModuleManagerListener>(new ContainerControlledLifetimeManager());
            // Same eager creation as the download listener above.
            _container.Resolve<IModuleManagerListener>();
            _container.RegisterType<IDownloadUpdates, DownloadUpdateFiles>();
            // ForcedOnlineDownload is held as one shared instance.
            _container.RegisterType<IDownloadSpecificPackage, ForcedOnlineDownload>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITestOnlineCatalogPopupViewModel, ViewModels.TestOnlineCatalogPopupViewModel>();
            _container.RegisterType<ITestOnlineCatalogPopupView, Views.TestOnlineCatalogPopupView>();
            // 005's seed installer and update-time flag, which the manifest installer and the auto
            // update resolve; nothing else registers them.
            _container.RegisterType<IInstallSeed, InstallSeed>();
            _container.RegisterType<IUpdateTimeStatus, UpdateTimeStatus>();
            #endregion 
                   

            // Called only after every type above is mapped, so anything these steps resolve from
            // the container is already registered.
            RegisterSetupScreens();
            RegisterBackup();
            RegisterModuleSecurity();
        }

        // Place configuration now available in toolbox
        private void RegisterSetupScreens()
        {
            // The screen service is resolved from the container rather than injected. It must
            // already be registered when this module initializes, or Resolve throws.
            IConfigurationScreenService _cfgs = _container.Resolve<IConfigurationScreenService>();

            // Add the configuration screen
            _cfgs.Add("Application Features", "/PriraVik.Desktop.ModuleManager;component/Views/Images/FeatureManager.jpg",
                typeof(PriraVik.Desktop.ModuleManager.ViewModels.ModuleManagerPopupViewModel),ModuleUniqueGUID);

            // Starts true. If loading the online catalog settings throws, the exception is
            // swallowed and this default stands.
            bool enabledForShell = true;
            try
            {
                ModuleCatalogSettings settings = new ModuleCatalogSettings(null, _container);
                settings.Load(SettingsImplementationLevel.OnlineServices); // read from service

                // Example: DoNotInstallUpdates true gives enabledForShell false, so true is passed
                // as the last argument when the Application Update screen is added.
                enabledForShell = !settings.DoNotInstallUpdates;  
            } catch (Exception)
            {

            }
            _cfgs.Add("Application Update","/PriraVik.Desktop.ModuleManager;component/Views/Images/UpdateIcon.png",
                typeof(PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel), ModuleUniqueGUID,!enabledForShell);

            // Only this item is marked Integration. All three item-based screens are enabled,
            // restricted, and keyed by ModuleUniqueGUID.
            _cfgs.Add(new ConfigurationScreenItem() { Integration = true, Name = "C# Link Modules", ImagePackPath = "/PriraVik.Desktop.ModuleManager;component/Views/Images/csproj.png",
                  ViewModelType = typeof(PriraVik.Desktop.ModuleManager.ViewModels.IntegrationPopupViewModel), EventGUID = "",
                Enabled = true, PriraVikRestricted = true, SecurityKey = ModuleUniqueGUID });

            // Marked Advanced, with Integration explicitly off.
            _cfgs.Add(new ConfigurationScreenItem()
            {
                Integration = false,
                Advanced = true,
                Name = "Offline Package Install",
                ImagePackPath = "/PriraVik.Desktop.ModuleManager;component/Views/Images/Zip40.png",
                ViewModelType = typeof(PriraVik.Desktop.ModuleManager.ViewModels.OfflinePackagePopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = ModuleUniqueGUID
            });


          
            // Advanced, with Integration left at its default.
            _cfgs.Add(new ConfigurationScreenItem() { Advanced = true, Name = "C# Development Modules", ImagePackPath= "/PriraVik.Desktop.ModuleManager;component/Views/Images/csproj.png",
                  ViewModelType = typeof(PriraVik.Desktop.ModuleManager.ViewModels.DevelopmentPopupViewModel), EventGUID = "",
                Enabled = true, PriraVikRestricted = true, SecurityKey = ModuleUniqueGUID });

        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// All of the module's registration happens here in one synchronous pass.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }

    }
}
