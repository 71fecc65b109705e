/*
 * Plugs the integration data layer into a Prism application through Unity. When Prism calls
 * Initialize, the module maps each provider interface to its concrete class, registers a named
 * database update step and binds three mapping backup interfaces. It then adds two entries to the
 * backup and restore registry under "Client". The registry is resolved from the container, so it
 * must already be registered when this module initializes. An exception anywhere in this sequence
 * stops the remaining registrations and is caught without reaching the caller.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Integration.Business.DataProviders;
using System.Windows;
using PriraVik.Integration.DataProvider.BackupRestore;
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Integration.DataProvider
{
    [Module(ModuleName = "Link Data Provider")]
    public class IntegrationWizardDataProviderModule : IBaseModuleNonGraphic, IModule
    {
        /// <summary>
        /// Container injected through the constructor and used for every registration and
        /// resolution below.
        /// </summary>
        private IUnityContainer _container;

        public IntegrationWizardDataProviderModule(IUnityContainer container)
        {
            this._container = container;
        }

        /// <summary>
        /// Empty: the module registers no security items.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            //Register all providers
            try
            {

                // RegisterType without a lifetime manager gives transient registrations, so each
                // Resolve of these interfaces creates a new provider instance.
                _container.RegisterType<IExportOnDemand, ExportOnDemandProvider>();

                _container.RegisterType<IIntegrationWizardEventProvider, IntegrationWizardEventProvider>();

                _container.RegisterType<IIntegrationWizardEventSubItemProvider, IntegrationWizardEventSubItemProvider>();

                _container.RegisterType<IIntegrationProvider, IntegrationProvider>();

                _container.RegisterType<IIntegrationMappingProvider, IntegrationMappingProvider>();
                // The string name keeps this registration distinct from other
                // ICodeFirstMigrateable registrations in the same container.
                _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("PriraVik.Integration.DataProviderUpdateProvider540d4601-29eb-4cba-8b3f-bcbc9b4b5780");
                _container.RegisterType<IChildMappingBackup, ChildMappingBackup>();
                _container.RegisterType<ILogicalMappingBackup, LogicalMappingBackup>();
                _container.RegisterType<IIntegrationMappingBackup, IntegrationSingleItemBackup>();

                // Runs after the type registrations, so the backup entries are added only if all
                // of them succeeded.
                RegisterBackup();
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
        }

        private void RegisterBackup()
        {

            var backUpRegistry = _container.Resolve<IBackupRestoreRegistry>();

            // Each entry leaves path, file name, extension and setting types null and supplies
            // only a display name and the provider type that performs backup and restore; the
            // registry receives the type, not an instance.
            PriraVik.Client.Infrastructure.BackupFields backUpD = new PriraVik.Client.Infrastructure.BackupFields();
            backUpD.BasePath = null;
            backUpD.Extension = null;
            backUpD.FileName = null;
            backUpD.ItemBackupRestoreProvider = typeof(DataSourcesBackupRestoreProvider);
            backUpD.Name = "Integration Mappings";
            backUpD.SettingSubType = null;
            backUpD.SettingType = null;
            backUpRegistry.AddField(backUpD, "Client");

            PriraVik.Client.Infrastructure.BackupFields backUpD2 = new PriraVik.Client.Infrastructure.BackupFields();
            backUpD2.BasePath = null;
            backUpD2.Extension = null;
            backUpD2.FileName = null;
            backUpD2.ItemBackupRestoreProvider = typeof(BatchBackupRestoreProvider);
            backUpD2.Name = "Batch Mappings";
            backUpD2.SettingSubType = null;
            backUpD2.SettingType = null;
            backUpRegistry.AddField(backUpD2, "Client");
        }
        public string ModuleUniqueGUID
        {
            get { return "E0D5E593-B5EE-4582-95AB-39075AE604D7"; }
        }

        /// <summary>
        /// Returns the shared infrastructure settings path rather than a module-specific folder.
        /// </summary>
        public string SettingPath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "Link Data Provider"; }
        }
    }
}
