/*
 * Plugs the EULA screens into a Prism and Unity desktop shell as a loadable module. The container
 * creates the module and injects its services; the constructor only stores them, and Initialize
 * does all the work. Initialize maps the popup views, their view models and the EULA check service
 * in the container. It then registers a secured item for the module and adds a "License
 * Agreements" entry to the configuration screens. That last step resolves
 * IConfigurationScreenService from the container, so another module must register that service
 * before this module initializes.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using static PriraVik.Desktop.EULA.GUI.Models.Security;
using PriraVik.Desktop.EULA.GUI.Services;
using PriraVik.Desktop.EULA.GUI.ViewModels;
using PriraVik.Desktop.EULA.GUI.Views;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

namespace PriraVik.Desktop.EULA.GUI
{
    /// <summary>
    /// The module name here is the same text that ModuleDisplayName and LogNames return.
    /// </summary>
    [Module(ModuleName = "EULA User Interface")]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;
        EULAToCountry _EULAs;

        #region Constructor
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
            _EULAs = new EULAToCountry();
        }
        #endregion

        #region IBaseModule
        /// <summary>
        /// This is a constant, so every instance and every run report the same identifier.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "a9f4608e-062e-483b-afe3-fbd2e978afff"; }
        }

        /// <summary>
        /// Builds a one-item list holding a module-level secured item made from Menu.Name and
        /// Menu.Key. It registers the list in a single call, and RegisterSetupScreens passes the
        /// same Menu.Key to the configuration screen.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        /// <summary>
        /// Builds a pack URI to Views/Images/Icon.png embedded in this assembly, with the
        /// assembly's full name as the component prefix. BitmapFrame.Create then loads the image,
        /// and this happens again on every read of the property.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyFullName = Assembly.GetExecutingAssembly().FullName;
                string imageName = @"Views/Images/Icon.png";
                Uri imageUri = new Uri("pack://application:,,,/" + assemblyFullName + ";component/" + imageName, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(imageUri);
            }
        }

        public string ModuleDisplayName
        {
            get { return "EULA User Interface"; }
        }


        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get
            {
                return new string[] { "EULA User Interface" };
            }
        }

        /// <summary>
        /// Runs the container registrations first, then security, then the setup screen entry.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IAcceptEULAPopupViewModel, AcceptEULAPopupViewModel>();
            _container.RegisterType<IAcceptEULAPopupView, AcceptEULAPopupView>();
            _container.RegisterType<IViewEULAsPopupViewModel, ViewEULAsPopupViewModel>();
            _container.RegisterType<IViewEULAsPopupView, ViewEULAsPopupView>();
            _container.RegisterType<ICheckEULA, CheckEULAService>();

            RegisterBackup();
            RegisterModuleSecurity();
            RegisterSetupScreens();
        }
        private void RegisterSetupScreens()
        {
            // Throws from Resolve if nothing has registered IConfigurationScreenService by the
            // time Initialize runs.
            IConfigurationScreenService _configurationService = _container.Resolve<IConfigurationScreenService>();
            // Names the assembly by its short name, unlike MenuDisplayImage, which uses the full
            // name at runtime.
            string imagePath4 = ("/PriraVik.Desktop.EULA.GUI;component/Views/Images/Legal40.png");
            // Passes the ViewEULAsPopupViewModel type registered above, together with the module's
            // Menu.Key.
            _configurationService.Add("License Agreements", imagePath4, typeof(EULA.GUI.ViewModels.ViewEULAsPopupViewModel), Menu.Key, false);
        }

        private void RegisterBackup()
        {
        }
        #endregion

        #region IModule
        /// <summary>
        /// Prism calls this once the module is loaded; all container and registry calls happen here
        /// and not in the constructor.
        /// </summary>
        public void Initialize()
        {
            this.RegisterViewsAndServices();
        }
        #endregion
    }

}
