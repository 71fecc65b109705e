/*
 * Plugs the import wizard into a Prism shell backed by a Unity container. Prism builds the module
 * with its shared services and then calls Initialize, which does all the setup in order. It
 * registers the wizard's view, view-model and service types, creates the shared IHandleBatchEdit
 * instance, adds an "Import Mappings" entry to the backup/restore registry, and registers the
 * module's secured menu item. The other members are read-only properties the shell queries for the
 * module's identity, menu icon, settings path and log names.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Desktop.ImportWizard.GUI.ViewModels;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using PriraVik.Desktop.ImportWizard.GUI.Services;
using PriraVik.Desktop.ImportWizard.GUI.BackupRestore;
using PriraVik.Desktop.ImportWizard.GUI.Models;


namespace PriraVik.Desktop.ImportWizard.GUI
{

    /// <summary>
    /// Prism identifies the module by ModuleName.Name, and ModuleDisplayName returns the same
    /// constant, so the two always agree.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class IntegrationWizardGUIModule : IBaseModule
    {
        /// <summary>
        /// These are injected services kept for the module's lifetime; _container also resolves the
        /// backup registry and the IHandleBatchEdit instance during Initialize.
        /// </summary>
        readonly IUnityContainer _container;
        readonly IRegionManager _regionManager;
        readonly IApplicationMenuRegistry _menus;
        readonly ILogger _logger;
        readonly ISecuritySecuredItemRegistry _securityRegistry;
        readonly IEventAggregator _EventAggregator;

        // Prism Automatically passes these into the constuctor
        // IApplicationMenuRegistry registers menu
        public IntegrationWizardGUIModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry, IEventAggregator events)
        {
            _container = container;
            _EventAggregator = events;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;

        }

        /// <summary>
        /// Returns the module GUID constant defined in Security.
        /// </summary>
        public string ModuleUniqueGUID { get { return Security.GUID; } }

        /// <summary>
        /// Registers one module-level secured item from Security.Menu's name and key. Security.Menu
        /// builds a new SecuredKeyDescription on every access, so the two reads here give separate
        /// objects with equal values.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> list = new List<SecuredItem>();
            list.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(list);
        }

        public BitmapFrame MenuDisplayImage
        {
            // Builds an application pack URI into this assembly's compiled resources, so
            // Views/Images/Icon.png must be embedded in this assembly. Each read creates a new
            // BitmapFrame; nothing is cached.
            get
            {

                // Load the menu image from the assembly resources
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string fileName = @"Views/Images/Icon.png";
                var uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + fileName, UriKind.RelativeOrAbsolute);
                return System.Windows.Media.Imaging.BitmapFrame.Create(uri);
            }
        }
        // Unique Module DisplayName, used by backup restore and dependency manager, not GUI
        public string ModuleDisplayName { get { return ModuleName.Name; } }
        // Sets where settings are saved, used for caching and backup restore
        public string SettingPath { get { return Paths.SettingsPath; } }
        // Logname on MEF Loader
        public string[] LogNames { get { return new string[] { ModuleName.Name }; } }

        /// <summary>
        /// A plain RegisterType call gives a transient lifetime, so every Resolve of these
        /// interfaces constructs a new view or view model. These registrations must happen before
        /// anything resolves the interfaces.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // Just in case, Import Wizard can also run on its own
            _container.RegisterType<IImportService, ImportService>();
            _container.RegisterType<ILoadImportMappingService, LoadImport>();

            _container.RegisterType<IImportListSelectionService, ImportListSelectionService>();
            _container.RegisterType<IImportFromTemplate, ImportFromTemplate>();
            _container.RegisterType<ISelectImportGroupPopupViewModel, SelectImportGroupPopupViewModel>();

            _container.RegisterType<ISelectImportGroupPopupView, SelectImportGroupPopupView>();
            // ContainerControlledLifetimeManager keeps one instance per container, so later
            // resolves return the object created by the Resolve call below.
            _container.RegisterType<IHandleBatchEdit, HandleBatchEdit>(new ContainerControlledLifetimeManager());

            _container.RegisterType<IIntegrationMainPopupViewModel, IntegrationMainPopupViewModel>();
            _container.RegisterType<IIntegrationMainPopupView, IntegrationMainPopupView>();

            _container.RegisterType<IEditMappingPopupViewModel, EditMappingPopupViewModel>();
            _container.RegisterType<IEditMappingPopupView, EditMappingPopupView>();

            _container.RegisterType<IColumnSelectionPopupViewModel, ColumnSelectionPopupViewModel>();
            _container.RegisterType<IColumnSelectionPopupView, ColumnSelectionPopupView>();

            _container.RegisterType<ICSharpScriptPopupViewModel, CSharpScriptPopupViewModel>();
            _container.RegisterType<ICSharpScriptPopupView, CSharpScriptPopupView>();


            // convieniently resolve this to begin regoster property
            _container.Resolve<IHandleBatchEdit>();

            // RegisterBackup resolves IBackupRestoreRegistry from the same container, so that
            // registry has to be registered elsewhere beforehand. Unity cannot construct an
            // unregistered interface, and the resolve throws.
            RegisterBackup();

            this.RegisterModuleSecurity();
        }

        /// <summary>
        /// Register Backup Restore will register Backup Restore Settings for export / import settings
        /// </summary>
        private void RegisterBackup()
        {
            IBackupRestoreRegistry reg = _container.Resolve<IBackupRestoreRegistry>();

            // Only the provider type and display name are filled in; the path, extension, file
            // name and setting type fields are passed as null.
            BackupFields field = new BackupFields();
            field.BasePath = null;
            field.Extension = null;
            field.FileName = null;

            field.ItemBackupRestoreProvider = typeof(DataSourcesBackupRestoreProvider);
            field.Name = "Import Mappings";
            field.SettingSubType = null;
            field.SettingType = null;

            reg.AddField(field, "Client");
        }


        /// <summary>
        /// Prism calls this once, after the constructor. The order is views and services first,
        /// then the backup field, then security.
        /// </summary>
        public void Initialize()
        {

            RegisterViewsAndServices();                
            
        }
    }
}
