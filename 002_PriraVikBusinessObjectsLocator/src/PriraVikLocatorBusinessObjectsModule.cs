/*
 * Plugs the locator business objects into a Prism module host. The container handed to the
 * constructor is kept so that Initialize can resolve the transaction store and add IFindLocations
 * to its known transaction types. The other members report the module's fixed identifier, settings
 * path and display name, and RegisterModuleSecurity does nothing.
 */
using System.Reflection;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects.Locator;

namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// The Module attribute gives Prism the module name, taken from the same constant that
    /// ModuleDisplayName returns.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class PriraVikLocatorBusinessObjectsModule : IBaseModuleNonGraphic
    {

        #region Private Properties

        private IUnityContainer _container;
        public PriraVikLocatorBusinessObjectsModule(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
           RegisterKnownTranscationTypes();
        }

        /// <summary>
        /// Resolve needs ITransactionStore to be registered in the container already, or Unity
        /// throws; each call adds one more item, so every Initialize call registers the type again.
        /// </summary>
        private void RegisterKnownTranscationTypes()
        {
            //Add known transactiontypes to the transaction store
            ITransactionStore ts = _container.Resolve<ITransactionStore>();
            // Registers the interface type, not an implementation, under the label "PriraVik
            // Locator".
            ts.TransactionTypes.Add(new TransactionStoreItem(typeof(IFindLocations), "PriraVik Locator"));
        }

        #region IBaseModule Implementations
        public string ModuleUniqueGUID
        {
            get
            {
                // Locator Business Objects
                return "C14C0C3E-8ED3-482A-86D1-80391C0DCCA9";
            }
        }

        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return ModuleName.Name;
            }
        }
        #endregion

    }
}
