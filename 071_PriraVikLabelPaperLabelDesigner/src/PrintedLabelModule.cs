/*
 * Prism module that plugs the label designer into the host application. The constructor stores the
 * injected services and registers a secured menu item. When Prism calls Initialize, the designer's
 * views and view models are registered with Unity, a configuration screen entry with its logo is
 * added, and backup fields and a product code record are registered. The same identifier string
 * serves as the module ID, the product code's module ID and its container registration name.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Label.PaperLabel;
using Paths = PriraVik.Label.PaperLabel.Paths;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using PriraVik.Label.PaperLabelDesigner.ViewModels.Interfaces;
using PriraVik.Label.PaperLabelDesigner.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace PriraVik.Label.PaperLabelDesigner
{
	/// <summary>
	/// Prism has a special attribute ModuleAttribute.
	/// This attribute makes this class a module to Prism and it
	/// can therefore be added to the Prism project definition file.
	/// </summary>
	[Module(ModuleName = "Pick Ticket Designer")]
	public class PrintedLabelModule : IBaseModule
	{
		#region Private Properties
		/// <summary>
		/// Used both to register this module's types and to resolve host services.
		/// </summary>
		private IUnityContainer _container;
		private IRegionManager _regionManager;
		private IApplicationMenuRegistry _menus;
		private IBackupRestoreRegistry _backupRegistry;
		private ISecuritySecuredItemRegistry _securityRegistry;
		#endregion

		#region Constructor
		/// <summary>
		/// Local Constructor
		/// </summary>
		/// <param name="container">method parameter</param>
		/// <param name="regionManager">method parameter</param>
		/// <param name="menuRegistry">method parameter</param>
		public PrintedLabelModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, IBackupRestoreRegistry backupRegistry, ISecuritySecuredItemRegistry securityRegistry)
		{
			_container = container;
			_regionManager = regionManager;
			_menus = menuRegistry;
			_backupRegistry = backupRegistry;
			_securityRegistry = securityRegistry;
			RegisterModuleSecurity();
		}

		public void RegisterModuleSecurity()
		{
			// Creates a module-level secured item from Security.Menu's name and key and hands it
			// to the security registry.
			SecuredItem securedItem = BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key);
			_securityRegistry.RegisterSecureItem(securedItem);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Must match the ID string used in RegisterProductCode, which also names that registration
		/// in the container.
		/// </summary>
		public string ModuleUniqueGUID
		{
			get { return "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F"; }
		}
		/// <summary>
		/// Returns the name of the module
		/// </summary>
		public string ModuleDisplayName 
		{
			get { return ModuleNamez.Name; }
		}

		public string SettingPath
		{
			get
			{
				// Returns a different Paths member from the SettingPath used for the settings file
				// and the backup fields.
				return PriraVik.Label.PaperLabel.Paths.ApplicationDataPath;
			}
		}


		#endregion

		#region Private Methods
		protected void RegisterViewsAndServices()
		{
			// Registrations without a lifetime manager are transient, so each Resolve builds a new
			// instance.
			this._container.RegisterType<IDesignerViewModel ,DesignerViewModel>();
			this._container.RegisterType<IDesignerView, DesignerView>();
			this._container.RegisterType<ILabelItemView, LabelItemView>();
			this._container.RegisterType<ILabelItemViewModel, LabelItemViewModel>();
			// The help file is a named registration, resolved by that name rather than by type
			// alone.
			this._container.RegisterType<IHelpFile, PickTicketDesignerHelp>("PTD_01172014_140205");
			this._container.RegisterType<IOpenProfilePopupViewModel, OpenProfilePopupViewModel>();
			this._container.RegisterType<IOpenProfilePopupView, OpenProfilePopupView>();
			this._container.RegisterType<ISaveAsPopupViewModel, SaveAsPopupViewModel>();
			this._container.RegisterType<ISaveAsPopupView, SaveAsPopupView>();
			this._container.RegisterType<IDeleteProfilePopupViewModel, DeleteProfilePopupViewModel>();
			this._container.RegisterType<IDeleteProfilePopupView, DeleteProfilePopupView>();
			this._container.RegisterType<IExportProfilePopupViewModel, ExportProfilePopupViewModel>();
			this._container.RegisterType<IExportProfilePopupView, ExportProfilePopupView>();
			this._container.RegisterType<ISettingsPopupViewModel, SettingsPopupViewModel>();
			this._container.RegisterType<ISettingsPopupView, SettingsPopupView>();
			this._container.RegisterType<IEditItemPopupViewModel, EditItemPopupViewModel>();
			this._container.RegisterType<IEditItemPopupView, EditItemPopupView>();
			
			// The host must already have registered this service, because Unity cannot build an
			// unregistered interface and throws.
			IConfigurationScreenService config = this._container.Resolve<IConfigurationScreenService>();

			string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
			string logo = "pack://application:,,,/" + assemblyName + ";component/Images/Print.png";

			// Adds a screen entry under the module name that opens DesignerViewModel and carries
			// the security menu key.
			config.Add(ModuleNamez.Name, logo, typeof(DesignerViewModel), PriraVik.Label.PaperLabelDesigner.Models.Security.Menu.Key, false);
			RegisterBackup();
			RegisterProductCode();
		}

		private void RegisterProductCode()
		{
			ProductCodeSolutionType code = new ProductCodeSolutionType();
			code.ModuleName = ModuleNamez.Name;
			code.ModuleUniqueID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F";
			code.SolutionIdentifier = "C";
			code.ThreeDigitSolutionIdentifierUsed = false;
			// ContainerControlledLifetimeManager makes the code object a singleton, stored under
			// the module's ID as its name.
			_container.RegisterInstance<IProductCodeSolutionType>("3E51EB9B-4F90-4D31-90FC-C1E9D23B452F", code, new ContainerControlledLifetimeManager());
		}

		public BitmapFrame MenuDisplayImage
		{
			get
			{
				string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
				string path = "Images/print.png";
				// Each access decodes a new BitmapFrame from the image embedded in this assembly.
				return (BitmapFrame.Create(new Uri("pack://application:,,,/" + assemblyName + ";component/" + path, UriKind.RelativeOrAbsolute)));
			}
		}


		private void RegisterBackup()
		{
			BackupRestoreItem yourItem = new BackupRestoreItem();
			yourItem.ModuleName = ModuleNamez.Name;
			// Backs up the settings file by its full path and the label profiles by their .lbl
			// extension, both in the settings folder.
			yourItem.Fields.Add(new BackupFields("Designer Settings", DesignerSettings.FilePath, "", Paths.SettingPath));
			yourItem.Fields.Add(new BackupFields("Label Profiles", "", ".lbl", Paths.SettingPath));
			_backupRegistry.RegisterModule(yourItem);
			RegisterModuleSecurity();
		}

		/// <summary>
		/// Module Initializer
		/// </summary>
		public void Initialize()
		{
			// Prism calls this after constructing the module; type registrations happen here, not
			// in the constructor.
			this.RegisterViewsAndServices();
		}
		
		#endregion
	}
}
