/*
 * Registers the shipping data providers with the Unity container for a module with no user
 * interface. It then creates the shared addresses singleton right away and adds three database
 * backup entries to the backup registry. The container comes in through the constructor and is
 * kept for Initialize, which must run before any of these interfaces can be resolved from it. The
 * remaining members return fixed identification values and the settings path.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Windows.Controls;
using PriraVik.BusinessObjects;
using PriraVik.Data.SQLProvider;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.SqlClient;
using System.Data.Common;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using System.Windows;
using PELVAVIO.Shipping.DataProvider.Providers;
using Unity.Lifetime;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
namespace PELVAVIO.Shipping.DataProvider
{
    [Module(ModuleName = "PELVAVIO SQL Provider")]
    public class DataProviderModule :    IBaseModuleNonGraphic
    {
        #region Variables and constructor
        /// <summary>
        /// Container supplied through the constructor; every registration in Initialize goes into
        /// it, so the providers can be resolved from this container afterwards.
        /// </summary>
        IUnityContainer _container;
        public DataProviderModule(IUnityContainer container)
            :base()
        {
            _container = container;
        }
        #endregion
        #region module initialisation
        #region ModuleUniqueGUID
        /// <summary>
        /// Returns the module unique GUID for Providers
        /// </summary>
        /// <returns>Module Unique ID string</returns>
        public string ModuleUniqueGUID
        {
            // The same fixed value is returned on every call, so the module is recognised by one
            // identifier on every run.
            get { return "aad767eb-a7c9-4efc-be40-18022c09f2b0"; }
        }
        #endregion
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }
        public string ModuleDisplayName
        {
            get { return "PELVAVIO SQL Provider"; }
        }
        /// <summary>
        /// Left empty, so the module registers no security entries.
        /// </summary>
        public void RegisterModuleSecurity() { }
        /// <summary>
        /// Registers the data providers, creates the shared addresses instance, then adds backup
        /// entries. Any exception stops the method at the failing step, so later registrations are
        /// not made. The exception is then rethrown to the caller.
        /// </summary>
        public void Initialize()
        {
            try
            {
                #region Register database updater
                // A named registration adds this updater beside other ICodeFirstMigrateable
                // registrations instead of replacing the unnamed default for that interface.
                _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("PELVAVIO.Shipping.DataProvider Update Provider 73324e60-dda6-4c27-81d8-f68660d62ccb");
                #endregion
                // Unnamed registrations use Unity's default transient lifetime, so each resolve
                // builds a new provider instance.
                _container.RegisterType<ITNTAddressesProvider, PELVAVIOAddressesProvider>();
                _container.RegisterType<ITNTArticlesProvider, PELVAVIOArticlesProvider>();
                _container.RegisterType<ITNTConsignmentNumbersProvider, PELVAVIOConsignmentNumbersProvider>();
                _container.RegisterType<ITNTTemplatesProvider, PELVAVIOTemplatesProvider>();
                _container.RegisterType<ITNTShippingProvider, PELVAVIOShippingProvider>();
                _container.RegisterType<ITNTUniqueMachineIDProvider, PELVAVIOUniqueMachineIDProvider>();
                _container.RegisterType<ITNTBatchErrorsProvider, BatchErrorsProvider>();
                // The templates provider is also registered by name under ITemplateMergeable, so
                // it sits beside other mergeable template sources without replacing them.
                _container.RegisterType<ITemplateMergeable, PELVAVIOTemplatesProvider>("PELVAVIOTemplateProvider_20191106_NZ");
                // With ContainerControlledLifetimeManager the container keeps one instance and
                // returns it for every later resolve.
                _container.RegisterType<ITNTSharedAddresses, PELVAVIOSharedAddresses>(new ContainerControlledLifetimeManager());
                // Resolving at once creates that single instance during module initialisation, so
                // its construction runs now rather than at first use, and a construction failure
                // surfaces from Initialize.
                _container.Resolve<ITNTSharedAddresses>();
                // Each entry names only a backup provider type and a display name under the
                // Database group; the path, file and setting fields stay null.
                _container.Resolve<IBackupRestoreRegistry>().AddField(new BackupFields()
                {
                     BasePath = null
                    ,Extension= null
                    ,FileName = null
                    ,ItemBackupRestoreProvider = typeof(PELVAVIOAddressesBackupProvider)
                    ,Name = "PELVAVIO Addresses"
                    ,SettingSubType = null
                    ,SettingType = null
                }, "Database");
                _container.Resolve<IBackupRestoreRegistry>().AddField(new BackupFields()
                {
                     BasePath = null
                    ,Extension= null
                    ,FileName = null
                    ,ItemBackupRestoreProvider = typeof(PELVAVIOArticlesBackupProvider)
                    ,Name = "PELVAVIO Articles"
                    ,SettingSubType = null
                    ,SettingType = null
                }, "Database");
                _container.Resolve<IBackupRestoreRegistry>().AddField(new BackupFields()
                {
                     BasePath = null
                    ,Extension= null
                    ,FileName = null
                    ,ItemBackupRestoreProvider = typeof(BackupRestore.TemplateBackuProvider)
                    ,Name = "PELVAVIO Templates"
                    ,SettingSubType = null
                    ,SettingType = null
                }, "Database");                
            }
            catch (Exception e)
            {
                string s = e.Message;
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
        #endregion

    }
}
