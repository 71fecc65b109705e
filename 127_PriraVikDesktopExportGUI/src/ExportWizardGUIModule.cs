/*
 * Sets up the export wizard module in Prism. Initialize registers the popup views and view models,
 * the export services and a backup/restore provider with Unity. It then adds an "Export Mappings"
 * backup field and registers the module's secured menu item. The steps run in that order because
 * RegisterBackup resolves the backup registry from the same container. The module also reports its
 * identity: a fixed GUID, its display name, an icon loaded as a pack URI, the settings path and
 * its log name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Export.GUI.BackupRestore;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Desktop.Export.GUI.Services;
using PriraVik.Desktop.Export.GUI.ViewModels;
using PriraVik.Desktop.Export.GUI.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace PriraVik.Desktop.Export.GUI
{
    [Module(ModuleName = ModuleName.Name)]
    public class ExportWizardGUIModule : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;


        /// <summary>
        /// Keeps the services the container injects when Prism creates the module, for the
        /// registration methods below to use.
        /// </summary>
        public ExportWizardGUIModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// The GUID is the constant from Models.Security, so it is the same on every run.
        /// </summary>
        public string ModuleUniqueGUID { get { return Security.GUID; }}

        public void RegisterModuleSecurity()
        {
            var securedItems = new List<Client.Infrastructure.Security.SecuredItem>();
            // Registers one secured item, the module menu, built from the name and key in
            // Security.Menu.
            securedItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var assemblyName = Assembly.GetExecutingAssembly().FullName;
                var url = "Views/Images/Icon.png";
                var uri = new System.Uri("pack://application:,,,/" + assemblyName + ";component/" + url, UriKind.RelativeOrAbsolute);
                var imgFrame = BitmapFrame.Create(uri);
                return imgFrame;
            }
        }

        public string ModuleDisplayName { get { return ModuleName.Name; } }

        public string SettingPath { get { return Client.Infrastructure.Paths.SettingsPath; } }

        public string[] LogNames
        {
            get
            {
                return new string[]
                {
                    ModuleName.Name, 
                };
            }
        }


        protected void RegisterViewsAndServices()
        {

            // With no lifetime manager, Unity creates a new instance every time one of these
            // interfaces is resolved.
            _container.RegisterType<IExportWizardPopupViewModel, ExportWizardPopupViewModel>();
            _container.RegisterType<IExportWizardPopupView, ExportWizardPopupView>();
            _container.RegisterType<IEditMappingPopupViewModel, EditMappingPopupViewModel>();
            _container.RegisterType<IEditMappingPopupViewPopupView, EditMappingPopupViewPopupView>();

            _container.RegisterType<IExportWizard, ExportService>();
            
            _container.RegisterType<IExportServiceRunner, ExportServiceRunner>();
            _container.RegisterType<ILoadExportMappingService, LoadExport>();



            _container.RegisterType<IBackupRestoreProvider, DataSourcesBackupRestoreProvider>();
            // Runs after the provider registration above; the backup field refers to the same
            // provider type.
            RegisterBackup();


            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
            // Resolve throws if IBackupRestoreRegistry is not registered in the container before
            // Initialize runs.
            var backupManager = _container.Resolve<IBackupRestoreRegistry>();
            var fields = new BackupFields();
            fields.BasePath = null;
            fields.Extension = null;
            fields.FileName = null;
            fields.ItemBackupRestoreProvider = typeof (DataSourcesBackupRestoreProvider);
            fields.Name = "Export Mappings";
            fields.SettingSubType = null;
            fields.SettingType = null;

            // Adds the entry under the "Client" group; of its fields, only Name and
            // ItemBackupRestoreProvider are set.
            backupManager.AddField(fields, "Client");
            
        }

        /// <summary>
        /// Prism calls this entry point once; all registration happens in it.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
