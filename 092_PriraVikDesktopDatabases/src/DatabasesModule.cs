using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Databases.Models;
using static PriraVik.Desktop.Databases.Models.Security;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider.Models;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Data.SQLProvider.AsyncOperations;
using Resources = PriraVik.Languages.Resources.Resources;
using DBCoreResources = PriraVik.Languages.Resources.DBCore;

namespace PriraVik.Desktop.Databases
{
	/// <summary>
	/// The module name "Databases" is the same text returned by ModuleDisplayName and LogNames.
	/// </summary>
	[Module(ModuleName = "Databases")]
	public class DatabasesModule : IBaseModule
	{
		private IUnityContainer _container;
		private IRegionManager _regionManager;
		private IApplicationMenuRegistry _menus;
		private ILogger _logger;
		private ISecuritySecuredItemRegistry _securityRegistry;
		private enum AddressBookType { Group, User, Both }

		/// <summary>
		/// Only the dependencies are stored here, and no registration happens until Initialize is
		/// called.
		/// </summary>
		public DatabasesModule(	
								IUnityContainer container, 
								IRegionManager regionManager, 
								IApplicationMenuRegistry menuRegistry,
								ILogger logger ,
								ISecuritySecuredItemRegistry securityRegistry )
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
				// A fixed string is returned on every call.
				return "F98AE23C-5490-4995-B0FD-3AC2F0A7AD54";
			}
		}

		public void RegisterModuleSecurity()
		{
			// Each menu key is first registered as a module-level item, followed by the explicit
			// admin items.
			List<SecuredItem> securedItems = new List<SecuredItem>();

			securedItems.Add(BaseSecurityItem.CreateModule(SmartPostHubsMenu.Name, SmartPostHubsMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(LTLItemsMenu.Name, LTLItemsMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(CafeMeterMenu.Name, CafeMeterMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(FSMCafeMenu.Name, FSMCafeMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(AddressMenu.Name, AddressMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(DimensionsMenu.Name, DimensionsMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(ReferencesMenu.Name, ReferencesMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(BrokersMenu.Name, BrokersMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(SendersMenu.Name, SendersMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(CommodityMenu.Name, CommodityMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(HazMatMenu.Name, HazMatMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(ThirdPartyAccountMenu.Name, ThirdPartyAccountMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(WebServicesAccountMenu.Name, WebServicesAccountMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(FSMSServerMenu.Name, FSMSServerMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(IORMenu.Name, IORMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(ImagesMenu.Name, ImagesMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(LocationsMenu.Name, LocationsMenu.Key));
			securedItems.Add(BaseSecurityItem.CreateModule(AccountMenu.Name, AccountMenu.Key));

			_container.RegisterType<IBackupRestoreProvider , BackupProviders.DataSourcesBackupRestoreProvider>();

			// LocationsMenu.Key is used both by a CreateModule item above and by this SecuredItem.
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: City / Country / States / Provinces",
				KeyName = LocationsMenu.Key
			});
			// Every explicit item here sets DefaultAllowed to false and GroupBased to true. A new
			// admin item should follow the same pattern unless it is meant to behave differently.
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Importer Of Record",
				KeyName = "IOR_FC49124G95F1_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: LTL Items",
				KeyName = "LTLItems_20151102_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: FSM Cafe",
				KeyName = "FSMCafeAdmin_7BD111BF8278_"
			}); securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Images",
				KeyName = "ImagesAdmin_481121AEB4BB_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: FSM Cafe Meters",
				KeyName = "CafeMetersAdmin_7BD111BF8278_"
			});			
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Address Book",
				KeyName = "AddressBookAdmin_A3FCED1F7CF5_"
			});
			// The description is partly localized through Resources.Boxes. The key stays a fixed
			// string, so stored permissions do not depend on the language.
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: " + Resources.Boxes,
				KeyName = "DimensionsAdmin_1DB2238C08E0_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Brokers",
				KeyName = "BrokersAdmin_4A46D7187080_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: References",
				KeyName = "ReferencesAdmin_0A274BA50411_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Senders",
				KeyName = "SendersAdmin_1F6761ADE30D_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Commodity",
				KeyName = "CommodityAdmin_EB755DAFFD30_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: HazMat",
				KeyName = "HazMatAdmin_2B7EE24AAA0B_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Third Party Accounts",
				KeyName = "ThirdPartyAccountAdmin_BB2DB11A25EF_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: Web Services Meters",
				KeyName = "WebServicesAdmin_31DDBC9E2F76_"
			});			
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: SmartPost Hubs",
				KeyName = "SmartPostAdmin_FC49134A95F1_"
			});
			securedItems.Add(new SecuredItem
			{
				DefaultAllowed = false,
				GroupBased = true,
				Description = "Database Admin: FSM Servers",
				KeyName = "FSMSServerAdmin_369FFEB30925_"
			});

			// All items are passed to the registry in a single call, after the list is complete.
			_securityRegistry.RegisterSecureItem(securedItems);
		}

		public BitmapFrame MenuDisplayImage
		{
			get
			{
				// FullName is the complete display name of this assembly, including version,
				// culture and public key token.
				string Name = Assembly.GetExecutingAssembly().FullName;
				string path = "Views/Images/MenuIcon.png";
				string appPath = @"pack://application:,,,/"
								+ Name + ";component/" + path;
				Uri uriSource = new Uri(appPath, UriKind.RelativeOrAbsolute);
				// Every read of this property decodes a new frame, and no value is cached.
				return BitmapFrame.Create(uriSource);
			}
		}
		public string ModuleDisplayName
		{
			get { return "Databases"; }
		}
		public string SettingPath
		{
			get { return Models.Paths.SettingsPath; }
		}
		public string[] LogNames
		{
			// A new one-element array is created on every read.
			get { return new string[1] { "Databases" }; }
		}

		/// <summary>
		/// All container registrations must come before the Resolve calls in RegisterSetupScreens
		/// and RegisterBackupItems, which run at the end of this method.
		/// </summary>
		protected void RegisterViewsAndServices()
		{
			_container.RegisterType<IBillingAddressPopupViewModel, BillingAddressPopupViewModel>();
			_container.RegisterType<IBillingAddressPopupView, BillingAddressPopupView>();

			_container.RegisterType<IPostalCodeLookupPopupViewModel, PostalCodeLookupPopupViewModel>();
			_container.RegisterType<IPostalCodeLookupPopupView, PostalCodeLookupPopupView>();
			_container.RegisterType<IPostalCodeService, Models.PostalCodeLookup>();

			_container.RegisterType<IAddAccountDatabaseItem, AddAccountShow>();
			_container.RegisterType<IAddFSMSDatabaseItem, AddFSMSDatabaseItem>();

			_container.RegisterType<IAccountPopupViewModel, AccountPopupViewModel>();
			_container.RegisterType<IAccountPopupView, AccountPopupView>();

			_container.RegisterType<ILTLLineItemsViewModel, LTLLineItemsViewModel>();
			_container.RegisterType<ILTLLineItemsView, LTLLineItemsView>();
			_container.RegisterType<IPurgeDatabasePopupViewModel, PurgeDatabasePopupViewModel>();
			_container.RegisterType<IPurgeDatabasePopupView, PurgeDatabasePopupView>();

			_container.RegisterType<ICountryLookupPopupViewModel, CountryLookupPopupViewModel>();
			_container.RegisterType<ICountryLookupPopupView, CountryLookupPopupView>();
			_container.RegisterType<ICountryLookupService, Services.CountryLookupService>();

			_container.RegisterType<IStateImport, Models.StateImport>();
			_container.RegisterType<ICityImport, Models.CityImport>();

			_container.RegisterType<ICountriesViewModel, CountriesViewModel>();
			_container.RegisterType<ICountriesView, CountriesView>();
			_container.RegisterType<ICountryImport, Models.CountryImport>();
			_container.RegisterType<PriraVik.Client.Infrastructure.Settings.ISettingsCollection, LookupSettings>(Models.SettingsName.LocationProvider);

			_container.RegisterType<IBackupRestoreProvider, BackupProviders.DataSourcesBackupRestoreProvider>();

			_container.RegisterType<IIORViewModel, IORViewModel>();
			_container.RegisterType<IIORView, IORView>();

			_container.RegisterType<IFSMCafeViewModel, FSMCafeViewModel>();
			_container.RegisterType<IFSMCafeView, FSMCafeView>();

			_container.RegisterType<ISmartPostHubsViewModel, SmartPostHubViewModel>();
			_container.RegisterType<ISmartPostHubView, SmartPostView>();

			_container.RegisterType<IFSMMeterViewModel, FSMMeterViewModel>();
			_container.RegisterType<IFSMMeterView, FSMAccountsView>();

			_container.RegisterType<IEditAddressPopupViewModel, EditAddressesViewModel>();
			_container.RegisterType<IEditAddressView, EditAddressView>();

			_container.RegisterType<IAddressBookViewModel, AddressBookViewModel>();
			_container.RegisterType<IAddressBookView, AddressBookView>();

			_container.RegisterType<IDimensionsViewModel, DimensionsViewModel>();
			_container.RegisterType<IDimensionsView, DimensionsView>();

			_container.RegisterType<IPostalCodeLookupPopupViewModel, PostalCodeLookupPopupViewModel>();
			_container.RegisterType<IPostalCodeLookupPopupView, PostalCodeLookupPopupView>();

			_container.RegisterType<IReferencesViewModel, ReferencesViewModel>();
			_container.RegisterType<IReferencesView, ReferencesView>();

			_container.RegisterType<IBrokerViewModel, BrokerViewModel>();
			_container.RegisterType<IBrokerView, BrokerView>();

			_container.RegisterType<ISenderViewModel, SenderViewModel>();
			_container.RegisterType<ISenderView, SenderView>();

			_container.RegisterType<IEditSenderPopupViewModel, EditSenderPopupViewModel>();
			_container.RegisterType<IEditSenderPopupView, EditSenderPopupView>();

			_container.RegisterType<ICommodityViewModel, CommodityViewModel>();
			_container.RegisterType<ICommodityView, CommodityView>();

			_container.RegisterType<IHazMatViewModel, HazMatViewModel>();
			_container.RegisterType<IHazMatView, HazMatView>();

			_container.RegisterType<IThirdPartyViewModel, ThirdPartyViewModel>();
			_container.RegisterType<IThirdPartyAccountView, ThirdPartyAccountView>();

			_container.RegisterType<IWebServicesViewModel, WebServicesViewModel>();
			_container.RegisterType<IWebServices, WebServicesView>();

			_container.RegisterType<IFSMSViewModel, FSMSViewModel>();
			_container.RegisterType<IFSMSView, FSMSView>();

			_container.RegisterType<IImagessViewModel, ImagesViewModel>();
			_container.RegisterType<IImagesView, ImagesView>();

			_container.RegisterType<IGroupsPopupViewModel, GroupsPopupViewModel>();
			_container.RegisterType<IGroupsPopupView, GroupsPopupView>();

			_container.RegisterType<ISelectGroupAddressesPopupViewModel, SelectGroupAddressesPopupViewModel>();
			_container.RegisterType<ISelectGroupAddressesPopupView, SelectGroupAddressesPopupView>();

			// ContainerControlledLifetimeManager makes Unity return the same AdHocGroupService
			// instance for every ISelectAddressGroup resolve from this container. Every other
			// registration here creates a new instance on each resolve.
			_container.RegisterType<ISelectAddressGroup, Services.AdHocGroupService>(new ContainerControlledLifetimeManager());

			_container.RegisterType<IBatchSenderViewModel, BatchSenderViewModel>();
			_container.RegisterType<IBatchSenderView, BatchSenderView>();

			_container.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();

			// BatchReg receives the container so that it can add its own registrations.
			BatchReg.RegisterBatch(_container);

			// The Address Groups entry is added only when InDebug.ToolboxInDevelopment is true.
			// Its label is localized, and the second argument is the resource key as text.
			if (InDebug.ToolboxInDevelopment)
				_menus.RegisterMenuItem(
									DBCoreResources.Menu_AddressGroups,
									"PriraVik.Languages.Resources.DBCore.Menu_AddressGroups",
									typeof(GroupsPopupViewModel),
									AddressMenu.Key
									);

			// The "\n" splits the ribbon button label over two lines. This is the only entry here
			// that passes MenuDisplayImage, so it is the only one that reads the icon resource.
			_menus.RegisterMenuItem(
									"Address\nBook",
									"Address Book",
									typeof(AddressBookViewModel),
									AddressMenu.Key,
									MenuType.RibbonButton,
									MenuDisplayImage
									);

			// Each of the three Address Book entries uses the same view model and key but a
			// different MenuType.
			_menus.RegisterMenuItem(
									"Address Book",
									"Address Book",
									typeof(AddressBookViewModel),
									AddressMenu.Key,
									 MenuType.RibbonItem
									);

			_menus.RegisterMenuItem(
									"Address Book",
									"Address Book",
									typeof(AddressBookViewModel),
									AddressMenu.Key,
									 MenuType.RibbonfectedItem
									);

			// The Boxes label is localized through Resources.Boxes, while the other labels are
			// fixed English text.
			_menus.RegisterMenuItem(
									Resources.Boxes,
									Resources.Boxes,
									typeof(DimensionsViewModel),
									DimensionsMenu.Key
									);

			_menus.RegisterMenuItem(
									"Commodities",
									"Commodities",
									typeof(CommodityViewModel),
									CommodityMenu.Key
									);

			_menus.RegisterMenuItem(
									"Third Party Accounts",
									"Third Party Accounts",
									typeof(ThirdPartyViewModel),
									ThirdPartyAccountMenu.Key
									);

			// The shipping view model is looked up by its full type name, so this module needs no
			// compile-time reference to it.
			var temp = "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel";
			var shippingType = GetTypes.ReturnType(temp);

			// References, Broker, Importer Of Record, Freight Line Items and Hazardous Materials
			// go on the menu only when the lookup returns a type. A null result leaves all five
			// off, although their security items are still registered below.
			if (shippingType != null)
			{
				// The References entry is keyed to DimensionsMenu.Key, so it shares the Boxes
				// permission, not ReferencesMenu.Key.
				_menus.RegisterMenuItem(
										"References",
										"References",
										typeof(ReferencesViewModel),
										DimensionsMenu.Key
										);

				_menus.RegisterMenuItem(
										"Broker",
										"Brokers",
										typeof(BrokerViewModel),
										BrokersMenu.Key
										);

				_menus.RegisterMenuItem(
										"Importer Of Record",
										"Importer Of Record",
										typeof(IORViewModel),
										IORMenu.Key
										);

				// The display text and the second text differ here, unlike most other entries.
				_menus.RegisterMenuItem(
										"Freight Line Items",
										"PriraVik Freight Line Items",
										typeof(LTLLineItemsViewModel),
										LTLItemsMenu.Key
										);

				_menus.RegisterMenuItem(
										"Hazardous Materials",
										"Hazardous Materials",
										typeof(HazMatViewModel),
										HazMatMenu.Key
										);
			}

			// Backup items, security items, address information and setup screens are registered
			// only after every view, service and menu entry above has been registered.
			RegisterBackupItems();
			RegisterModuleSecurity();

			RegisterAddressAdditionalInformation();
			RegisterSetupScreens();
		}

		private void RegisterSetupScreens()
		{
			// Resolve needs IConfigurationScreenService to be registered in the container before
			// Initialize runs.
			var setupService = _container.Resolve<IConfigurationScreenService>();

			// Unlike MenuDisplayImage, which builds its path from the full assembly name, these
			// pack paths hardcode the short assembly name. Renaming the assembly therefore breaks
			// every setup-screen icon.
			var imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/CountryCityStateSmall.png";
			// This screen is PriraVikRestricted and appears with Database set to true. The
			// SecurityKey is empty, so no permission key is attached to it.
			var configurationItem = new ConfigurationScreenItem
			{
				Database = true,
				Name = "Express Location Data",
				ImagePackPath = imageSource,
				ViewModelType = typeof(CountriesViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = true,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			// This screen is added twice, and the two entries differ only in Database. The first
			// has Database false and the second has Database true.
			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/Account40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Database = false,
				Name = "Account/Sender Maintenance",
				ImagePackPath = imageSource,
				ViewModelType = typeof(AccountPopupViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = false,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/Account40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Database = true,
				Name = "Account/Sender Maintenance",
				ImagePackPath = imageSource,
				ViewModelType = typeof(AccountPopupViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = false,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/KeyW40.png";
			// The web-service, sender and FSM server screens set Advanced rather than Database, so
			// Database keeps its default value.
			configurationItem = new ConfigurationScreenItem
			{
				Advanced = true,
				Name = "Web Service Accounts",
				ImagePackPath = imageSource,
				ViewModelType = typeof(WebServicesViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = true,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/KeyS40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Advanced = true,
				Name = "Senders (Legacy)",
				ImagePackPath = imageSource,
				ViewModelType = typeof(SenderViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = true,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/KeyF40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Advanced = true,
				Name = "FSM Servers",
				ImagePackPath = imageSource,
				ViewModelType = typeof(FSMSViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = true,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/Letter40.png";
			// SmartPost Hubs, Images and Third Party Accounts are database screens without
			// PriraVikRestricted set.
			configurationItem = new ConfigurationScreenItem
			{
				Database = true,
				Name = "SmartPost Hubs",
				ImagePackPath = imageSource,
				ViewModelType = typeof(SmartPostHubViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = false,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/Hand40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Database = true,
				Name = "Images",
				ImagePackPath = imageSource,
				ViewModelType = typeof(ImagesViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = false,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);

			imageSource = @"/PriraVik.Desktop.DatabasesGUI;component/Views/Images/KeyT40.png";
			configurationItem = new ConfigurationScreenItem
			{
				Database = true,
				Name = "Third Party Accounts",
				ImagePackPath = imageSource,
				ViewModelType = typeof(ThirdPartyViewModel),
				EventGUID = string.Empty,
				Enabled = true,
				PriraVikRestricted = false,
				SecurityKey = string.Empty
			};
			setupService.Add(configurationItem);
		}

		public void RegisterAddressAdditionalInformation()
		{
		}

		private void RegisterBackupItems()
		{
			var backupRestoreRegistry = _container.Resolve<IBackupRestoreRegistry>();
			// Data Sources is filed under "Client", while User Profiles is filed under "Database".
			// All path, file and setting fields are null, so the provider type alone handles the
			// item.
			backupRestoreRegistry.AddField(new BackupFields
			{
				BasePath = null,
				Extension = null,
				FileName = null,
				ItemBackupRestoreProvider = typeof(BackupProviders.DataSourcesBackupRestoreProvider),
				Name = "Data Sources",
				SettingSubType = null,
				SettingType = null
			}, "Client");
			// A failure while adding the User Profiles entry is caught and dropped. The Data
			// Sources entry added above stays registered either way.
			try
			{
				backupRestoreRegistry.AddField(new BackupFields
				{
					BasePath = null,
					Extension = null,
					FileName = null,
					ItemBackupRestoreProvider = typeof(BackupProviders.UserProfilesBackupProvider),
					Name = "User Profiles",
					SettingSubType = null,
					SettingType = null
				}, "Database");
			}
			catch (Exception) { }
		}

		/// <summary>
		/// This is the single entry point, and all registration work starts from here.
		/// </summary>
		public void Initialize()
		{
			RegisterViewsAndServices();
		}
	}
}
