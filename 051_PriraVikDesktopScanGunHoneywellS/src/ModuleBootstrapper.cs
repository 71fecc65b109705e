/*
 * Prism module entry point for the SF61 scan gun. When Initialize is called, it registers the
 * settings, setup popup and service types in the Unity container. It then resolves the start/stop
 * service so that it begins listening for application events, registers the module's security item
 * and adds a peripherals setup screen. The remaining properties give the host the module's GUID,
 * display name, menu image, settings path and log names. The settings registration name is the one
 * ReadSF61 resolves with, and the menu security key ties the setup screen to the secured item.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Services;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Views;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61
{
    [Module(ModuleName = PriraVik.Desktop.ScanGun.Honeywell.SF61.Models.ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry = null;

        public ModuleBootstrapper(IUnityContainer container , IRegionManager regionManager, 
            IApplicationMenuRegistry menuRegistry , ILogger logger, 
            ISecuritySecuredItemRegistry securityRegistry)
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
                return Models.Security.GUID;
            }
        }

        private void RegisterSetupScreens()
        {
            // The configuration screen service is resolved at registration time, so the host must
            // have registered it before this module initializes.
            IConfigurationScreenService configSetupScreen = _container.Resolve<IConfigurationScreenService>();
            string imagePack = @"/PriraVik.Desktop.ScanGun.Honeywell.SF61;component/Views/Images/Scanner.png";
            // The entry is listed under peripherals and opens SetupPopupViewModel; its SecurityKey
            // is the same key registered as the secured root in RegisterModuleSecurity.
            ConfigurationScreenItem model = new ConfigurationScreenItem()
            {
                Peripherals = true,
                Integration = false,
                Name = "SF61 Scan Gun",
                ImagePackPath = imagePack,
                ViewModelType = typeof(SetupPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = Models.Security.Menu.Key
            };
            configSetupScreen.Add(model);
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> list = new List<SecuredItem>();
            // A single root item is named and keyed from Security.Menu; each access to Menu builds
            // a new description with the same values.
            SecuredItem root = BaseSecurityItem.CreateModule(PriraVik.Desktop.ScanGun.Honeywell.SF61.Models.Security.Menu.Name, PriraVik.Desktop.ScanGun.Honeywell.SF61.Models.Security.Menu.Key);
            list.Add(root);
            _securityRegistry.RegisterSecureItem(list);       
        }

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            { 
                // Each get builds a pack URI into this assembly's resources and decodes the image
                // again.
                string asm = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string packageURI = "Views/Images/Scale.png";
                Uri packageURL = new Uri("pack://application:,,,/" + asm + ";component/" + packageURI, UriKind.RelativeOrAbsolute);
                return System.Windows.Media.Imaging.BitmapFrame.Create(packageURL);
            }
        }
        public string ModuleDisplayName
        {
            get
            {
                return Models.ModuleName.Name;
            }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get { return new string[] { Models.ModuleName.Name }; }
        }
        
        protected void RegisterViewsAndServices()
        {
            // This name must match the one ReadSF61 passes to Resolve to get its settings.
            _container.RegisterType<ISettingsCollection, ScanGunSettings>("SF61 ScanGun Settings");
            _container.RegisterType<ISetupPopupViewModel, SetupPopupViewModel>();
            _container.RegisterType<ISetupPopupView, SetupPopupView>();
            // Singleton lifetime gives every Resolve<IReadSF61> in StartStop the same instance, so
            // one listener owns the COM port.
            _container.RegisterType<IReadSF61, ReadSF61>(new ContainerControlledLifetimeManager());
            // Singleton lifetime also keeps the StartStop instance that subscribed alive, because
            // Prism event subscriptions hold weak references to subscribers by default.
            _container.RegisterType<IStartStop, StartStop>(new ContainerControlledLifetimeManager());

            //REGISTER THIS AS THE STARTSTOP! (THIS IS GOING TO BE LIKE A PROGRAM EXECUTION ENTRY POINT)
            _container.Resolve<IStartStop>();

            RegisterBackup();

            RegisterModuleSecurity();
            RegisterSetupScreens();            
        }

        private void RegisterBackup()
        {
           
        }

        /// <summary>
        /// Prism calls this once the module is loaded; all registration happens here rather than in
        /// the constructor.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
