/*
 * Registers the new-install wizard with the host application when the module is initialized. The
 * constructor only stores the injected services. Initialize then registers the main view and view
 * model, a single shared NewInstallListener, and the address-editing popup pair with the Unity
 * container. After that it adds a menu entry, but only when the toolbox-in-development flag is
 * set. It always adds a setup screen entry through the configuration screen service, and finally
 * registers the module's security item.
 */
using System;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;
using PELVAVIO.NewInstall.GUI.ViewModels;
using PELVAVIO.NewInstall.GUI.Views;
using Exception = System.Exception;
using System.Collections.Generic;
using PELVAVIO.NewInstall.GUI.Services;
using PriraVik.Client.Admin.Databases.Services;
using PriraVik.Desktop.Databases.Services;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;

namespace PELVAVIO.NewInstall.GUI
{
	[Module(ModuleName = "PELVAVIO New Install Wizard")]
	public class ModuleBootstrapper : IBaseModule
	{
		private IUnityContainer _container = null;
		private IRegionManager _regionManager = null;
		private readonly IApplicationMenuRegistry _menus = null;
		private readonly ILogger _logger = null;
		private readonly ISecuritySecuredItemRegistry _securityRegistry = null;
   
		public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
		{
			this._container = container;
			_regionManager = regionManager;            
			_menus = menuRegistry;
			_logger = logger;
			_securityRegistry = securityRegistry;
		}
		public string ModuleUniqueGUID { get { return "a98ce358-9177-4752-9468-5ff1a4806643"; } }
		public void RegisterModuleSecurity()
		{
			// The only secured item is module-level, built from the menu's name and key. The menu
			// entry reuses that key, which ties its visibility to this item.
			var collection = new List<SecuredItem>
				{
					BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key)
				};
			_securityRegistry.RegisterSecureItem(collection);
		}

		public BitmapFrame MenuDisplayImage
		{
			get
			{
				// Every read builds a new BitmapFrame, loading the logo from this assembly's
				// resources through a WPF pack URI.
				var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
				var imageLocation = "Views/Images/PELVAVIOLogo.png";
				return System.Windows.Media.Imaging.BitmapFrame.Create(new Uri("pack://application:,,,/" + assemblyName + ";component/" + imageLocation, UriKind.RelativeOrAbsolute));
			}
		}

		public string ModuleDisplayName { get { return "PELVAVIO New Install Wizard"; } }

		public string SettingPath { get { return Paths.SettingsPath; } }

		public string[] LogNames { get { return new string[] { "PELVAVIO New Install Wizard" }; } }

        protected void RegisterViewsAndServices()
		{
			_container.RegisterType<IMainViewModel, MainViewModel>();

			_container.RegisterType<IMainView, MainView>();

			var applicationMenuRegistry = _container.Resolve<IApplicationMenuRegistry>();
            // The container-controlled lifetime keeps one listener instance. The Resolve on the
            // next line forces its constructor to run during initialization instead of on first
            // request.
            _container.RegisterType<INewInstallListener, NewInstallListener>(new ContainerControlledLifetimeManager());
            _container.Resolve<INewInstallListener>();
            _container.RegisterType<IdbEditAddressPopupViewModel, dbEditAddressesViewModel>();
            _container.RegisterType<IdbEditAddressView, dbEditAddressView>();
			// The label swaps spaces for line breaks, so "New Install Wizard" is shown on three
			// lines, while the untouched name is passed as the title.
			if (InDebug.ToolboxInDevelopment)
			{
				var menuName = Resources.PELVAVIONewInstall.PELVAVIONewInstallWizard;
				applicationMenuRegistry.RegisterMenuItem(menuName.Replace(" ",Environment.NewLine),
					menuName, typeof(MainViewModel),
					Models.Security.Menu.Key, MenuType.General,
					MenuDisplayImage
					);
			}
            // This registration runs whatever the flag is. The empty image argument makes
            // RegisterSetupScreen fall back to its default logo path.
            var menuName2 = Resources.PELVAVIONewInstall.PELVAVIONewInstallWizard;
            RegisterSetupScreen(menuName2, "", typeof(MainViewModel));

            RegisterBackup();
            RegisterModuleSecurity();
        }
        void RegisterSetupScreen(string name, string img, Type ViewModel)
		{
			var ser = _container.Resolve<IConfigurationScreenService>();
			// Used whenever the caller passes null or an empty string for the image.
			var defimg = "/PELVAVIO.NewInstall.GUI;component/Views/Images/PELVAVIOLogo.png";

			if (string.IsNullOrEmpty(img))
			{
				img = defimg;
			}
			// The item is not a database screen and carries no event identifier or security key.
			var val = new ConfigurationScreenItem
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
			ser.Add(val);
        }



        void RegisterBackup()
        {
		}


        /// <summary>
        /// Initialize is the only caller of RegisterViewsAndServices, so every registration above
        /// happens here.
        /// </summary>
        public void Initialize()
		{
			RegisterViewsAndServices();
		}
	}
}
