/*
 * Makes the shipping-engine class Ship available as the FSMS transaction engine when the module
 * host calls Initialize. The Unity container held by the module gets named registrations of Ship
 * for shipping, rating, printed returns and child meter registration. It also gets container-held
 * single instances for label files and file printing. The same kinds are then added to the
 * transaction store resolved from that container, each paired with Ship and a display name.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Modularity;
using Unity; using Unity.Lifetime;

namespace PriraVik.Shipping.LormeVik
{
    [Module(ModuleName = "Shipping FSMS Transaction Engine")]
    public class FSMSTransactionModule : IBaseModuleNonGraphic
    {
        /// <summary>
        /// Supplied by the constructor; every registration and resolve below goes through this one
        /// container, so the types land wherever the module loader's container is.
        /// </summary>
        private IUnityContainer _container;

        public FSMSTransactionModule(IUnityContainer container)
        {
            _container = container;
        }

        #region IModule Members

        public void RegisterModuleSecurity()
        {
        }

        /// <summary>
        /// Nothing is registered until the host calls this method; the security hook above does no
        /// work.
        /// </summary>
        public void Initialize()
        {
            //Register shipping engine transactions with the transaction store
            RegisterKnownTranscationTypes();
        }



        #endregion

        #region IModule Members

        /// <summary>
        /// The four named Ship registrations pass no lifetime manager, so under Unity's default
        /// each named resolve builds a new Ship, separate from the single Ship held for
        /// IFilePrinting.
        /// </summary>
        private void RegisterKnownTranscationTypes()
        {
            //Register the main shipping engine transaction objects
            _container.RegisterType<IShippingEngine, Ship>("FSMS Ship");
            _container.RegisterType<IRate, Ship>("FSMS Rate");
            _container.RegisterType<IPrintedReturn, Ship>("FSMS Printed Return");

            //Register the child meter registration transaction object
            _container.RegisterType<IFSMSMeterRequest, Ship>("FSMS Child Meter Registration");

            //register label stock
            _container.RegisterType<IMPSLabelFiles, LANNEVELLabelFiles>(new ContainerControlledLifetimeManager());

            //Register the child printing component
            _container.RegisterType<IFilePrinting, Ship>(new ContainerControlledLifetimeManager());


            // Resolving right after registration makes the container build its one Ship for
            // IFilePrinting and its one LANNEVELLabelFiles now, during initialization, instead of
            // at first use.
            _container.Resolve<IFilePrinting>();

            _container.Resolve<IMPSLabelFiles>();

            //Register our FSMS types with the transaction store
            ITransactionStore trxmap = _container.Resolve<ITransactionStore>();
            // Each mapping pairs an interface with Ship under a display name; the names here are
            // separate strings from the container registration names above.
            trxmap.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IShippingEngine), typeof(Ship), "FSMS Shipping"));
            trxmap.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IRate), typeof(Ship), "FSMS Rating"));
            trxmap.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IPrintedReturn), typeof(Ship), "FSMS Printed Return"));
            trxmap.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IFSMSMeterRequest), typeof(Ship), "FSMS Child Meter Registration"));
        }

        #endregion

        #region IBaseModuleNonGraphic Members

        public string ModuleUniqueGUID
        {
            // Returned unchanged on every call, so it identifies this module the same way each
            // time the module is loaded.
            get { return "803DDBF7-E3FE-4ADA-8F7B-A3BC7DFF80C4"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "Shipping FSMS Transaction Engine"; }
        }

        #endregion
    }
}
