/*
 * Registers the New Install Wizard as a Prism module. The constructor keeps the injected services.
 * Initialize registers the wizard's view and view-model pairs, creates the singleton install
 * listener at once so it subscribes to NewInstallEvent, and adds an Install Wizard entry to the
 * configuration screen service. The remaining properties give the host the module's fixed
 * identifier, display name, menu image, settings path and log name.
 */
using System.Windows.Media.Imaging;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Reflection;

namespace PriraVik.Desktop.NewInstallWizard
{
    [Module(ModuleName = "New Install Wizard")]
    public class ModuleBootstrapper : IBaseModule
    {
        /// <summary>
        /// Used by RegisterViewsAndServices and RegisterSetupScreens to register types and resolve
        /// services.
        /// </summary>
        private IUnityContainer _container;

        private IRegionManager _regionManager;


        private IApplicationMenuRegistry _menus;

        private ILogger _logger;

        private ISecuritySecuredItemRegistry _securityRegistry;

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
            get
            {
                // A fixed string, returned unchanged on every read.
                return "FE334C47-C2BB-4090-886B-A187CEB631FC";
            }
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var _resourcePath = Assembly.GetExecutingAssembly().GetName().Name;
                var _imagePath = "Views/Images/Installer.png";
                // The pack URI takes the assembly's short name as its component path.
                return BitmapFrame.Create(new System.Uri("pack://application:,,,/" + _resourcePath + ";component/" + _imagePath, System.UriKind.RelativeOrAbsolute));
            }
        }

        public string ModuleDisplayName
        {
            get { return "New Install Wizard"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            // A new one-element array is returned on every read.
            get { return new[] { "New Install Wizard" }; }
        }

        /// <summary>
        /// Called by the Prism module loader. All registration work happens in
        /// RegisterViewsAndServices.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        /// <summary>
        /// Has an empty body, so the module registers no secured items.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        protected void RegisterViewsAndServices() 
        {
            // Registered without a lifetime manager, so Unity creates a new instance on each
            // resolve.
            _container.RegisterType<ViewModels.IInstallPopupViewModel, ViewModels.InstallPopupViewModel>();
            _container.RegisterType<Views.IInstallPopupView, Views.InstallPopupView>();
 
            _container.RegisterType< ViewModels.ICreateAccountPopupViewModel,  ViewModels.CreateAccountPopupViewModel>();
            _container.RegisterType< Views.ICreateAccountPopupView,  Views.CreateAccountPopupView>();

            // The container-controlled lifetime makes the listener a single shared instance.
            // Resolving it right away runs its constructor, which subscribes to NewInstallEvent
            // now rather than on some later first use.
            _container.RegisterType<INewInstallListener, NewInstallListener>(new ContainerControlledLifetimeManager());
            _container.Resolve<INewInstallListener>();

            _container.RegisterType<ViewModels.IFSMSPopupViewModel, ViewModels.FSMSPopupViewModel>();
            _container.RegisterType<Views.IFSMSPopupView, Views.FSMSPopupView>();

            _container.RegisterType<ViewModels.IProductCodePopupViewModel, ViewModels.ProductCodePopupViewModel>();
            _container.RegisterType<Views.IProductCodePopupView, Views.ProductCodePopupView>();

            _container.RegisterType<ViewModels.IInstallViewModel, ViewModels.InstallViewModel>();
            _container.RegisterType<Views.IInstallView, Views.InstallView>();

            // Runs after the type registrations, because the screen entry refers to
            // InstallViewModel.
            RegisterSetupScreens();
        }

        private void RegisterSetupScreens()
        {
            var _configurationService = _container.Resolve<IConfigurationScreenService>();

            // Unlike MenuDisplayImage, this path names the assembly as a literal rather than
            // reading it at run time.
            var resourceName = "/PriraVik.Desktop.NewInstallWizard;component/Views/Images/Installer.png";

            // Marked Advanced and PriraVikRestricted, with an empty EventGUID and SecurityKey.
            _configurationService.Add(new ConfigurationScreenItem
                                      {
                                          Advanced = true,
                                          Name = "Install Wizard",
                                          ImagePackPath = resourceName,
                                          ViewModelType = typeof(ViewModels.InstallViewModel),
                                          EventGUID = "",
                                          Enabled = true,
                                          PriraVikRestricted = true,
                                          SecurityKey = ""
                                      }
                                     );
        }
    }
}
