/*
 * Prism module that plugs the migration screen into the host application. Unity injects the
 * container, region manager, menu registry, logger and security registry into the constructor;
 * Prism then calls Initialize, which runs RegisterViewsAndServices. That method maps interfaces to
 * this module's view, view model and wizard service, adds a menu item only in the development
 * toolbox build, adds a configuration screen entry, then registers the module's secured menu item.
 * The IBaseModule members give the host a display name, icon, settings path and log names.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Database.DTO;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Commands;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Models;
using static PriraVik.Desktop.GUI.PELVAVIO.Import.Models.Security;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import
{
    /// <summary>
    /// The module name here matches ModuleDisplayName and the single entry in LogNames.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Express Manager Migration")]
    public class ModuleBootstrapper : IBaseModule, IModule
    {

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        #region Injection Properties

        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

        public String ModuleUniqueGUID
        {
            get { return "13b4d5e2-c3e1-4bc0-a6db-617d6f203658"; }
        }

        public void RegisterModuleSecurity()
        {
            // Registers exactly one secured item: the module entry built from the menu name and
            // key in Models.Security.
            var securedItems = new List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        #region IBaseModule

        /// <summary>
        /// Show this icon on the menu
        /// This can be changed at "/Views/Images/Icon.png"
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Uses the assembly's full name so the pack URI points at the Icon.png resource
                // compiled into this assembly; a new BitmapFrame is created on each read.
                var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                var imagePath = @"Views/Images/Icon.png";
                var uri = "pack://application:,,,/" + executingAssembly + ";component/" + imagePath;
                var imageUri = new Uri(uri, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(imageUri);
            }
        }

        public String ModuleDisplayName
        {
            get { return "PELVAVIO Express Manager Migration"; }
        }

        public String SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public String[] LogNames
        {
            get { return new[] {"PELVAVIO Express Manager Migration"}; }
        }

        #endregion

        /// <summary>
        /// A long function that puts all View -> ViewModel bindings and menu items in one place
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            //Add unity mappings so the container will return our implementations when asked
            _container

                //ViewModels
                .RegisterType<IMultiselectPopupViewModel, MultiselectPopupViewModel>()

                //Views
                .RegisterType<IMultiselectPopupView, MultiselectPopupView>()

                //Open dialog HostService
                .RegisterType<ITNTImportExpressManagerWizard, ShowImportView>()
                ;

            // The localized app name serves both as the menu caption and as the setup screen name.
            var appName = Localization.Resources.AppName;
            var configService = _container.Resolve<IConfigurationScreenService>();
            var theIcon = "/PriraVik.Desktop.GUI.PELVAVIO.Import;component/Views/Images/Icon.png";
            

            // A menu item is added only when the development toolbox flag is on; spaces in its
            // caption become line breaks, so a name such as "A B" shows as two lines.
            if (PriraVik.Client.Infrastructure.Services.InDebug.ToolboxInDevelopment)
                _menus.RegisterMenuItem(appName.Replace(" ", Environment.NewLine), appName, typeof(MultiselectPopupViewModel), Menu.Key, MenuType.NotSet, MenuDisplayImage);
            // Registers the same view model type as a configuration screen, passing the icon pack
            // path above, so the fallback logo in RegisterSetupScreen is not used here.
            RegisterSetupScreen(appName, theIcon, typeof(MultiselectPopupViewModel));
            RegisterBackup();
            RegisterModuleSecurity();

        }

        private void RegisterSetupScreen(string name, string img, Type ViewModel)
        {
            var configService = _container.Resolve<IConfigurationScreenService>();
            var theImage = "/PELVAVIO.NewInstall.GUI;component/Views/Images/PELVAVIOLogo2.png";
            // A null or empty image path falls back to the logo pack path.
            if (String.IsNullOrEmpty(img)) img = theImage;

            var item = new ConfigurationScreenItem
            {
                Database = false,
                Name = name,
                ImagePackPath = img,
                ViewModelType = ViewModel,
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = "",
                PELVAVIO = true
            };
            // Adds the screen as enabled and not database-backed, with an empty event GUID and
            // security key.
            configService.Add(item);
        }

        private void RegisterBackup()
        {
        }

        public void Initialize()
        {
            // All registration happens here, once Prism has constructed the module with its
            // injected services.
            RegisterViewsAndServices();
        }
    }
}
