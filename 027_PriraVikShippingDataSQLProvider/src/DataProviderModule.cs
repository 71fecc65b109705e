/*
 * Registers the shipping SQL data providers in the Unity container that the Prism bootstrapper
 * passes in. Initialize maps each provider interface to its implementation and adds a named
 * code-first migration entry. Two of the mappings are container-wide singletons, and the writeback
 * handler is resolved at the end so it is built during module start-up. Any registration or
 * construction failure is rethrown to the caller.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;


namespace PriraVik.Shipping.Data.SQLProvider
{
    [Module(ModuleName = "Shipping SQL Data Provider")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {

        private IUnityContainer _container;

        public DataProviderModule(IUnityContainer container)
        {
            //create module based off of container from prism bootstrapper
            this._container = container;
        }

        public void RegisterModuleSecurity() { }

        public void Initialize() 
        {
            string test;
            try
            {
                // The registration name lets this entry sit beside other ICodeFirstMigrateable
                // registrations instead of replacing a default mapping.
                this._container.RegisterType<ICodeFirstMigrateable, UpdateEntity>("Shipping Code First Database");

                //Register items to the right container
                this._container.RegisterType<IBatchErrorsProvider, BatchErrorsProvider>();
                
                // Two different IOpenShipIndex interfaces are mapped here. This one, with its
                // lifetime manager, yields one shared OpenShipIndexes per container. The one at
                // the end maps the data-provider interface to a new OpenShipIndexProvider on each
                // resolve.
                this._container.RegisterType<PriraVik.BusinessObjects.Shipping.IOpenShipIndex, OpenShipIndexes>(new ContainerControlledLifetimeManager());
                this._container.RegisterType<IHoldFileProvider, HoldFileProvider>();
                this._container.RegisterType<IIPDProvider, IPDProvider>();
                this._container.RegisterType<IShipmentProvider, ShipmentProvider>();
                this._container.RegisterType<IOpenShippingProvider, OpenShipmentProvider>();
                this._container.RegisterType<IPortMappingProvider, PortMappingProvider>();
                this._container.RegisterType<IHandleShipmentWriteback, HandleShipmentWriteback>(new ContainerControlledLifetimeManager());
                this._container.RegisterType<PriraVik.BusinessObjects.Shipping.DataProviders.IOpenShipIndex, OpenShipIndexProvider>();

                // Resolving here constructs the singleton writeback handler now rather than on
                // first use.
                this._container.Resolve<IHandleShipmentWriteback>();
            }
            catch (Exception ex)
            {
                test = ex.Message;
                throw;
            }
        }

        public string ModuleUniqueGUID
        { get { return "81E29919-DE3E-463F-8A4E-8DA687A72EA8"; } }

        public string SettingPath
        { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName
        { get { return "Shipping SQL Data Provider"; } }
    }
}
