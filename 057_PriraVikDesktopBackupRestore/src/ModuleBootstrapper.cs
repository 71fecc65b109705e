/*
 * Prism module that plugs a set of database backup and restore providers into the application.
 * Unity supplies the container and the registries through the constructor. When Initialize runs,
 * it registers seventeen backup entries with the backup/restore registry, then one secured item
 * for the module's menu. Each entry names a provider type and a display name, is passed with the
 * string "Database", and leaves its file name, extension and setting types null.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using static PriraVik.Desktop.BackupRestore.Models.Security;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Collections.Generic;


namespace PriraVik.Desktop.BackupRestore
{
    /// <summary>
    /// The same text also appears in ModuleDisplayName and LogNames; none of them reads from
    /// another, so a rename needs all three edited.
    /// </summary>
    [Module(ModuleName = "Backup Restore Provider")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;


        /// <summary>
        /// Unity supplies every argument when it builds the module. Nothing is checked for null
        /// here, and no registration work happens until Initialize.
        /// </summary>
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

        /// <summary>
        /// Returns the same hard-coded identifier on each read, so it stays stable across runs.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get 
            {
                return "98554853-5623-4232-8e31-0b0601a25fd7";
            }
        }

        /// <summary>
        /// Builds a one-item list holding a module-level secured item made from the menu name and
        /// key, then hands the whole list to the registry in one call.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var securityList = new List<SecuredItem>();

            securityList.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));

            _securityRegistry.RegisterSecureItem(securityList);
        }

        public string ModuleDisplayName
        {
            get 
            {
                return "Backup Restore Provider";
            }
        }

        /// <summary>
        /// Read from Paths on each access rather than cached in this class.
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Allocates a new one-element array on each read.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new string[] { "Backup Restore Provider" };
            }
        }

        /// <summary>
        /// Backup providers are registered before the security item; the two steps use different
        /// registries.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            RegisterBackup();

            RegisterModuleSecurity();
        }

        /// <summary>
        /// Adds one entry per provider, in the order written. Each block resolves the registry from
        /// the container again and has its own braces only so it can reuse the name s. Apart from
        /// BasePath, only the provider type and display name differ between entries.
        /// </summary>
        private void RegisterBackup()
        {
            {
                // This entry sets BasePath to an empty string, where every other entry sets it to
                // null. A test of BasePath against null sees these differently.
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = "",
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.ProductCodeProvider),
                    Name = "Product Code",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.SmartPostHubProvider),
                    Name = "Smartpost",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.SettingFileProvider),
                    Name = "Setting File",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.SettingsProvider),
                    Name = "Settings",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.BrokerProvider),
                    Name = "Brokers",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.CommodityProvider),
                    Name = "Commodities",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                // The display name comes from the localized Resources.Boxes string rather than a
                // literal like the other entries, so its text depends on the resources available
                // for the current UI culture.
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.DimensionProvider),
                    Name = Resources.Boxes,
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.FreightLineItemsProvider),
                    Name = "Freight Line Items",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.FSMSServerProvider),
                    Name = "FSMS Server",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.HazMatProvider),
                    Name = "Haz Mat",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.ImageProvider),
                    Name = "Images",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }


            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.IORProvider),
                    Name = "Importer Of Record",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.ReferenceProvider),
                    Name = "References",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.SenderProvider),
                    Name = "Senders",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.ThirdPartyProvider),
                    Name = "Third Party",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.WebServiceAccountProvider),
                    Name = "Web Services Account",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }


            {
                var s = _container.Resolve<IBackupRestoreRegistry>();
                s.AddField(new PriraVik.Client.Infrastructure.BackupFields()
                {
                    BasePath = null,
                    Extension = null,
                    FileName = null,
                    ItemBackupRestoreProvider = typeof(PriraVik.Desktop.BackupRestore.Services.AddressBookProvider),
                    Name = "Address Book",
                    SettingSubType = null,
                    SettingType = null,
                }, "Database");
            }

        }

        /// <summary>
        /// Prism's module manager calls this after constructing the module, and all registration
        /// happens here. Backup entries are added before the security item.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
