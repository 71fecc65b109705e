/*
 * When the Prism module loads, Initialize registers ShipFIMS in the Unity container as a named
 * implementation of both IFIMSShippingEngine and IRate, then adds matching interface-to-class
 * mappings to the transaction store resolved from that same container. The metadata properties
 * return fixed values.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;

namespace PriraVik.Shipping.FIMS
{
    [Module(ModuleName = "Shipping FIMS Transaction Engine")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        /// <summary>
        /// Injected through the constructor; Initialize uses it both to register types and to
        /// resolve the transaction store.
        /// </summary>
        private IUnityContainer _container;
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        #region IModule Members

        public void RegisterModuleSecurity()
        {
           
        }

        public void Initialize()
        {
            try
            {
                //register FIMS Shipping
                _container.RegisterType<IFIMSShippingEngine, ShipFIMS>("FIMS Shipping");
                //register FIMS Rate
                _container.RegisterType<IRate, ShipFIMS>("FIMS Rate");

                //Add TransactionMappedTypes
                ITransactionStore txnStore = _container.Resolve<ITransactionStore>();
                // Two entries are added, one per interface, and both point to ShipFIMS.
                txnStore.TransactionMappedTypes.Add(new TransactionStoreMapping(
                    typeof(IFIMSShippingEngine), typeof(ShipFIMS), "FIMS Shipping"));
                txnStore.TransactionMappedTypes.Add(new TransactionStoreMapping(
                    typeof(IRate), typeof(ShipFIMS), "FIMS Rating"));
                
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
            }
        }

        #endregion IModule Members

        #region IModuleMetadata
        /// <summary>
        /// A constant identifier, so it is the same on every run.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "40b7f380-d53e-44a3-8083-dd3c9c44cb79"; }
        }

        public string SettingPath
        {
            // Comes from the shared Paths class, not from a value specific to this module.
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "Shipping FIMS Transaction Engine"; }
        }
        #endregion IModuleMetadata
    }     
}
