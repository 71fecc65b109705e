/*
 * Plugs the Build Installer feature into the Prism host as a module. The constructor receives the
 * container and host services, and the module keeps them in fields. When the host calls
 * Initialize, the module registers its popup view and view model with Unity. It then resolves the
 * configuration screen service and adds a Create Toolbox Installer screen that is bound to that
 * view model. The module GUID also serves as the screen's security key. Other properties give the
 * display name, icon, settings path and log names that the host reads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.MassInstaller.ViewModels;
using PriraVik.Desktop.MassInstaller.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace PriraVik.Desktop.MassInstaller
{
	[Module(ModuleName = "Build Installer")]
	public class ModuleBootstrapper : PriraVik.Client.Infrastructure.IBaseModule
	{
		private IUnityContainer _container;
		private IRegionManager _regionManager;
		private IApplicationMenuRegistry _menus;
		private ILogger _logger;
		private ISecuritySecuredItemRegistry _securityRegistry;
		/// <summary>
		/// This fixed identifier is returned by ModuleUniqueGUID and is also the SecurityKey of the
		/// configuration screen, so changing it changes both.
		/// </summary>
		private string guid = "5314E9C4-67BE-4411-9F03-E3EAEB883307";

		public ModuleBootstrapper(
			IUnityContainer container,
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

		public string ModuleUniqueGUID { get { return guid; } }

		public void RegisterModuleSecurity()
		{
		}

		public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
		{
			get
			{
				string asmname = Assembly.GetExecutingAssembly().FullName;
				string image = "Views/Images/Icon.png";
				return System.Windows.Media.Imaging.BitmapFrame.Create(new Uri("pack://application:,,,/" + asmname + ";component/" + image, System.UriKind.RelativeOrAbsolute));
			}
		}

		public string ModuleDisplayName
		{
			get
			{
				return "Build Installer";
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
				return new string[] { "Build Installer"};
			}
		}

		#region IModule Members

		protected void RegisterViewsAndServices()
		{
			// Both types are registered as interface-to-implementation mappings before the screen
			// that names the view model type is published.
			_container.RegisterType<IMassInstallerPopupViewModel, MassInstallerPopupViewModel>();
			_container.RegisterType<IMassInstallerPopupView, MassInstallerPopupView>();

			// The service is resolved from the container at this point, so it must already be
			// registered when Initialize runs.
			IConfigurationScreenService service = _container.Resolve<IConfigurationScreenService>();
			ConfigurationScreenItem screen = new ConfigurationScreenItem()
				{
					Name = "Create Toolbox Installer",
					ImagePackPath = "/PriraVik.Desktop.MassInstaller;component/Views/Images/Installer.png",
					ViewModelType = typeof(MassInstallerPopupViewModel),
					EventGUID = "",
					Enabled = true,
					Basic = true,
					Database = false,
					Integration = false,
					Peripherals = false,
					Testing = false,
					Advanced = false,
					PriraVikRestricted = false,
					SecurityKey = guid,
					Tooltip = "Create a new Toolbox installer that contains the features configured on this device.",
				};			
			service.Add(screen);
		}

		public void Initialize()
		{
			RegisterViewsAndServices();
		}

		#endregion
	}
}
