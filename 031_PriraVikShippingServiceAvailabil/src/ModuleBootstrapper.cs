using System.Collections.Generic;
using System.Reflection;

using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;

using PriraVik.Shipping.ServiceAvailability.Configuration.Models;

namespace PriraVik.Shipping.ServiceAvailability.Configuration
{
    /// <summary>
    /// Prism registers the module under the same constant that supplies the display name and the
    /// log name, so renaming it changes all three.
    /// </summary>
    [Module(ModuleName = ModuleBootstrapper.ModuleName)]
    public class ModuleBootstrapper : IBaseModule
    {
        /// <summary>
        /// This one string is the Prism module name, the menu display name and the only entry in
        /// LogNames.
        /// </summary>
        private const string ModuleName = "Service Availability Configuration";

        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Ctror used by Unity to create us
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        /// <param name="menuRegistry"></param>
        /// <param name="securityRegistry"></param>
        /// <param name="logger"></param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Unique GUID for the module
        /// </summary>
        public string ModuleUniqueGUID
        {
            // Must stay identical to the SecurityKey given to the setup screen in
            // RegisterSetupScreens, which repeats this literal.
            get { return "27ec205e-db46-4d8e-913c-eb047a8480df"; }
        }
        
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securitys = new List<SecuredItem>();

            // Registers one module-level secured item, built from the name and key in
            // Models.Security.Menu.
            securitys.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securitys);
        }

        /// <summary>
        /// Image to be used for the module... based on the 256x256 blank PNG
        /// </summary>
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                // The pack URI needs the full assembly name, and the PNG must be compiled into
                // this assembly as a resource at the path below.
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string imageFile = "Views/Images/IntgDefaults.png";
                return System.Windows.Media.Imaging.BitmapFrame.Create(new System.Uri("pack://application:,,,/" + assemblyName + ";component/" + imageFile, System.UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// What to display for the module name
        /// </summary>
        public string ModuleDisplayName
        {
            get { return ModuleBootstrapper.ModuleName; }
        }

        /// <summary>
        /// Path to which settings are stored
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Internally unique names that have logging available about it
        /// </summary>
        public string[] LogNames
        {
            get { return new string[] { ModuleBootstrapper.ModuleName }; }
        }


        /// <summary>
        /// Override the ViewModels for any needed Views
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // RegisterType with no lifetime manager is transient in Unity, so every resolve
            // returns a new view or view model and no popup state survives between openings.
            _container.RegisterType<ViewModels.IConfigurationPopupViewModel, ViewModels.ConfigurationPopupViewModel>();
            _container.RegisterType<Views.IConfigurationPopupView, Views.ConfigurationPopupView>();

            _container.RegisterType<ViewModels.IEditCountryServicesPopupViewModel, ViewModels.EditCountryServicesPopupViewModel>();
            _container.RegisterType<Views.IEditCountryServicesPopupView, Views.EditCountryServicesPopupView>();

            _container.RegisterType<ViewModels.IEditServiceMappingPopupViewModel, ViewModels.EditServiceMappingPopupViewModel>();
            _container.RegisterType<Views.IEditServiceMappingPopupView, Views.EditServiceMappingPopupView>();

            _container.RegisterType<ViewModels.IEditPackageOptionsPopupViewModel, ViewModels.EditPackageOptionsPopupViewModel>();
            _container.RegisterType<Views.IEditPackageOptionsPopupView, Views.EditPackageOptionsPopupView>();

            _container.RegisterType<ViewModels.IEditAllowedPackageTypesPopupViewModel, ViewModels.EditAllowedPackageTypesPopupViewModel>();
            _container.RegisterType<Views.IEditAllowedPackageTypesPopupView, Views.EditAllowedPackageTypesPopupView>();

            _container.RegisterType<ViewModels.IEditAllowedPaymentTypesPopupViewModel, ViewModels.EditAllowedPaymentTypesPopupViewModel>();
            _container.RegisterType<Views.IEditAllowedPaymentTypesPopupView, Views.EditAllowedPaymentTypesPopupView>();

            _container.RegisterType<ViewModels.IEditSpecialServicesPopupViewModel, ViewModels.EditSpecialServicesPopupViewModel>();
            _container.RegisterType<Views.IEditSpecialServicesPopupView, Views.EditSpecialServicesPopupView>();

            _container.RegisterType<ViewModels.IEditSpecialServiceConstraintsPopupViewModel, ViewModels.EditSpecialServiceConstraintsPopupViewModel>();
            _container.RegisterType<Views.IEditSpecialServiceConstraintsPopupView, Views.EditSpecialServiceConstraintsPopupView>();

            _container.RegisterType<ViewModels.IBlockedTypePopupViewModel, ViewModels.BlockedTypePopupViewModel>();
            _container.RegisterType<Views.IBlockedTypePopupView, Views.BlockedTypePopupView>();

            // The popup types are registered first, so they are already in the container when the
            // setup screen is added and can be opened.
            RegisterBackup();
            RegisterModuleSecurity();//Register Security options

            RegisterSetupScreens();//Give ability to have an engine point to us
        }
        /// <summary>
        /// RegisterSetupScreens... to be displayed in menu system
        /// </summary>
        private void RegisterSetupScreens()
        {
            // IConfigurationScreenService must already be registered before Initialize runs, or
            // Unity throws here.
            IConfigurationScreenService settingsScreenService = _container.Resolve<IConfigurationScreenService>();
            string assemblyName = Assembly.GetExecutingAssembly().FullName;
            string imageFile = "Views/Images/IntgDefaults.png";
            // Shown only in the Advanced setup screen. The "\n" splits the label onto two lines,
            // and SecurityKey repeats ModuleUniqueGUID.
            ConfigurationScreenItem item = new ConfigurationScreenItem()
            {
                Peripherals = false,                    //true to include in Peripherals setup screen
                Integration= false,                    //true to include in Integration setup screen
                Advanced = true,                        //true to include in Advanced setup screen
                Name = "Availability\nConfig",                //Name to be used above the setting screen
                ImagePackPath = "pack://application:,,,/" + assemblyName + ";component/" + imageFile,//Image to show in setting list
                ViewModelType = typeof(ViewModels.ConfigurationPopupViewModel), //UI to be shown, will be within the tab shown from above areas (Advanced vs Peripherals)
                EventGUID = "",
                Enabled = true,                                        //Enable the tab
                PriraVikRestricted = true,
                SecurityKey = "27ec205e-db46-4d8e-913c-eb047a8480df"
            };
            settingsScreenService.Add(item);//Register our new Setup Configuration Screen
        }
        /// <summary>
        /// Register items that will allow for backup
        /// </summary>
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initialize... Register the types
        /// </summary>
        public void Initialize()
        {
            // Prism calls this once when it loads the module, and all container and screen
            // registration happens from here.
            RegisterViewsAndServices();
        }
    }
}
