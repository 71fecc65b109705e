/*
 * Registers the pickup data-access implementations with the Unity container when the module is
 * initialized. The container comes in through the constructor, and Initialize maps each interface
 * to its SQL-backed class. It then resolves the writeback handler once, so that handler is built
 * at module load rather than on first use.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Pickups.Data.SQLProvider.Migrations;
using PriraVik.Pickups.Data.SQLProvider;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.Pickups.Data.SQLProvider.Providers;
using System; 

namespace PriraVik.Pickups.Data.SQLProvider
{
    [Module(ModuleName = "Pickups SQL Data Provider")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {
        public DataProviderModule(IUnityContainer container)
        {
            _container = container;
        }
        private IUnityContainer _container;
        

        public void RegisterModuleSecurity()
        {
        
        }

        public void Initialize()
        {
            try
            {
                // The registration is named, so it sits beside other ICodeFirstMigrateable
                // registrations instead of replacing an unnamed default.
                _container.RegisterType<ICodeFirstMigrateable, UpdateEntity>("Pickups Code First Database");
                  _container.RegisterType<IBatchErrorsProvider, PriraVik.Pickups.Data.SQLProvider.Providers.BatchErrorsProvider>();
                _container.RegisterType<IPickupProvider, PickupProvider>();
                // ContainerControlledLifetimeManager keeps one shared instance, so the Resolve
                // below creates the object that every later resolve of IHandlePickupWriteback
                // returns.
                _container.RegisterType<IHandlePickupWriteback, HandlePickupWriteback>(new ContainerControlledLifetimeManager());
                _container.Resolve<IHandlePickupWriteback>(); //Force the interface to be loaded.
            }
            catch (Exception ext)
            {
                
                string s = ext.Message;
                // A bare throw rethrows the original exception with its stack trace, so a failed
                // registration still aborts module initialization.
                throw;
            }
        }


        public string ModuleUniqueGUID { get { return "25F8E76B-167C-4FD0-8B14-A75A52D9735E"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "Pickups SQL Data Provider"; } }

    }
}
