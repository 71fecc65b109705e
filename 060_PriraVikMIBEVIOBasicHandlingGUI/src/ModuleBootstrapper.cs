/*
 * Plugs a "Basic User Profile" module into a Prism host that uses Unity. The host builds it with
 * injected services and then calls Initialize, which registers the popup view, its view model and
 * the profile-loading operation in the container. Initialize also records a module-level secured
 * item and adds a configuration screen entry guarded by the same Menu.Key. The remaining members
 * are read-only metadata the host can query: a fixed identifier, display name, icon, settings path
 * and log names.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.MIBEVIO.BasicHandling.GUI.Interface;
using static PriraVik.MIBEVIO.BasicHandling.GUI.Models.Security;
using PriraVik.MIBEVIO.BasicHandling.GUI.ViewModels;
using PriraVik.MIBEVIO.BasicHandling.GUI.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Windows.Media.Imaging;

namespace PriraVik.MIBEVIO.BasicHandling.GUI
{
    /// <summary>
    /// This name matches ModuleDisplayName and the single LogNames entry; each is a separate
    /// literal, so changing one leaves the others as they are.
    /// </summary>
    [Module(ModuleName = "Basic User Profile")]
    public class ModuleBootstrapper : IBaseModule
    {
        #region Construction
        public ModuleBootstrapper(IUnityContainer container, 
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
        #endregion Construction

        #region IBasicProfileModule Implementation
        public string ModuleUniqueGUID
        {
            get { return "21cec3b8-5a9e-4a68-92a9-89263ad76c9f";}
        }

        public void RegisterModuleSecurity()
        {
            // Only one secured item is registered. Menu comes from the static import of the
            // Security model, and RegisterSetupScreens reuses its Key, so the configuration screen
            // is gated by this same item.
            var securedItems = new System.Collections.Generic.List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Despite the variable name, FullName gives the full display name (name, version,
                // culture and public key token), and that whole string goes into the component
                // segment of the pack URI.
                string assemblyShortname = executingAssembly.FullName;
                string imagePath = "Views/Images/Icon.png";
                // The URI is rebuilt on every get, so each read creates a new BitmapFrame instead
                // of reusing one.
                System.Uri uriSource = new System.Uri($@"pack://application:,,,/{assemblyShortname};component/" + imagePath, System.UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uriSource);
            }
        }
        public string ModuleDisplayName
        {
            get { return "Basic User Profile"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath ; }
        }

        public string[] LogNames
        {
            get { return new [] { "Basic User Profile" }; }
        }

        /// <summary>
        /// Type registrations come first and the setup screen is added last. RegisterSetupScreens
        /// resolves IConfigurationScreenService rather than registering it, so that service must
        /// already be resolvable from the container.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IBasicConfigPopupViewModel, BasicConfigPopupViewModel>();
            _container.RegisterType<IBasicConfigPopupView, BasicConfigPopupView>();
            _container.RegisterType<ILoadProfilesAsyncOperation, LoadProfilesAsyncOperation>();
            RegisterBackup();
            RegisterModuleSecurity();
            RegisterSetupScreens();
        }

        private void RegisterSetupScreens()
        {
            var configurationScreenService = _container.Resolve<IConfigurationScreenService>();

            // The entry names the concrete view-model type, not the interface registered above.
            configurationScreenService.Add(new ConfigurationScreenItem
            {
                Name = "Basic User Profile",
                ImagePackPath = "/PriraVik.Desktop.UserProfiles;component/Views/Images/ShippingProfile.png",
                ViewModelType = typeof(BasicConfigPopupViewModel),
                Basic = true,
                SimpleScreen = true,
                SecurityKey = Menu.Key
            });
        }

        private void RegisterBackup()
        {
        }
        #endregion IBasicProfileModule Implementation

        #region Methods
        /// <summary>
        /// Each call repeats every registration and calls Add on the screen service again.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion Methods

        #region Data
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        #endregion Data
    }
}
