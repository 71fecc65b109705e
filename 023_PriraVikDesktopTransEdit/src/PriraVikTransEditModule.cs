/*
 * Prism module that plugs the TransEdit screens into the host application. Prism calls Initialize,
 * which runs RegisterViewsAndServices. That method registers the view, view model and provider
 * types in Unity, adds named registrations for the migration runner and the seeder, and may add a
 * main-menu entry. It then registers the module's security item and its setup screen. The menu
 * item, the secured item, the setup screen and the view's security check all use the same
 * Security.Menu.Key. The fields hold the constructor-injected services that this later
 * registration work needs.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Desktop.TransEdit.Models;
using PriraVik.Desktop.TransEdit.ViewModels;
using PriraVik.Desktop.TransEdit.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;

namespace PriraVik.Desktop.TransEdit
{
    [Module(ModuleName = "TransEdit")]
    public class PriraVikTransEditModule : IBaseModule
    {
        /// <summary>
        /// Set once in the constructor. The registration methods use them later, when Initialize
        /// runs.
        /// </summary>
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;

        public PriraVikTransEditModule(IUnityContainer container,
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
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
            // A constant identifier, the same on every read.
            get { return "F89BD0AB-1A65-4BCE-9EB9-E17566009578"; }
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            // A single module-level secured item is registered, keyed by Security.Menu.Key, so
            // that permissions for the menu and screens can be granted against that key.
            items.Add(BaseSecurityItem.CreateModule(TransEdit.Models.Security.Menu.Name, TransEdit.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                var myAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string iconPath = "Views/Images/Server.png";
                Uri uriSource = new Uri(@"pack://application:,,,/" + myAssemblyName + ";component/" + iconPath, UriKind.RelativeOrAbsolute);
                return System.Windows.Media.Imaging.BitmapFrame.Create(uriSource);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "TransEdit";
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
                return new string[]{ TransEdit.Models.LogNames.TransEdit };
            }
        }
        protected void RegisterViewsAndServices()
        {

            // Unnamed registrations map each interface to one concrete type, so resolving the
            // interface builds a new instance of that type.
            _container.RegisterType<ITransEditViewModel, TransEditViewModel>();
            _container.RegisterType<ITransEditView, TransEditView>();
            _container.RegisterType<IParseViewModel, ParseViewModel>();
            _container.RegisterType<IParseView, ParseView>();
            _container.RegisterType<ITransEditProvider, TransEditProvider>();
            // A named registration lets this ICodeFirstMigrateable sit alongside other
            // registrations of the same interface in the container rather than replacing the
            // default mapping.
            _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("PriraVik.Desktop.TransEdit Update Provider 89c00282-2b06-4b87-9a7f-84a3ea43156c", new Unity.Injection.InjectionMember[0]);
            // The name includes the current time as text, so it differs from one registration to
            // the next. Repeat seeding is prevented by the seeder's own SeedName check, not by
            // this name.
            _container.RegisterType<ISeedDatabase, SEEDDatabase>("TransEdit_" + DateTime.Now.ToString(), new Unity.Injection.InjectionMember[0]);
            
            // Only the menu entry depends on the quick-links flag. The backup, security and
            // setup-screen registrations run either way.
            if (ShowOnQuickLinks.GetFlag())
            {
                _menus.RegisterMenuItem("Trans Edit", "Trans Edit", typeof(TransEditViewModel), TransEdit.Models.Security.Menu.Key, MenuType.Main, MenuDisplayImage);
            }
            RegisterBackup();
            RegisterModuleSecurity();
            RegisterSetupScreens();
        }

        private void RegisterSetupScreens()
        {
            // Unity resolves the configuration service here, so it must already be registered in
            // the container before this module initializes, or Resolve throws.
            IConfigurationScreenService configService = _container.Resolve<IConfigurationScreenService>();
            string image = @"/PriraVik.Desktop.TransEdit;component/Views/Images/Server.png";
            string eventGuid = "";
            // The setup screen opens TransEditViewModel and is gated by the same menu key used for
            // the secured item.
            ConfigurationScreenItem toAdd = new Client.Infrastructure.Services.ConfigurationScreenItem() { Testing = true, Name = "Trans Edit", ImagePackPath = image, ViewModelType = typeof(ViewModels.TransEditViewModel), EventGUID = eventGuid, Enabled = true, PriraVikRestricted = false, SecurityKey = TransEdit.Models.Security.Menu.Key };
            configService.Add(toAdd);
        }

        private void RegisterBackup()
        {

        }

        /// <summary>
        /// Prism's entry point for the module. All of the module's registration happens inside this
        /// call.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
