/*
 * Registers the web services pickup implementation with the Unity container under the name "Web
 * Services Pickup" when the module is initialized. It also adds a mapping from IPickup to that
 * implementation to the transaction store. The module exposes a security item and its display
 * name, id and settings path.
 */
#region Using Directives

using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Session;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.BusinessObjects.Pickup;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;

#endregion Using Directives

namespace PriraVik.Transaction.WebServices.Pickups
{
    [Module(ModuleName = "Pickup Web Services Provider")]
    public class WebServicesPickupModule : IBaseModuleNonGraphic
    {
        /// <summary>
        /// The container
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// Constructor
        /// </summary>
        public WebServicesPickupModule(IUnityContainer container)
        {
            this._container = container;
        }

        #region Module Specific Overrides

        public SecuredItem ModuleSecuredItem
        {
            // The key is built from the display name with spaces removed, an underscore and the
            // module id. A new item, denied by default, is returned on each read.
            get { return new SecuredItem { DefaultAllowed = false, KeyName = this.ModuleDisplayName.Replace(" ", "") + "_" + ModuleUniqueGUID, Description = "Module: " + this.ModuleDisplayName }; }
        }

        public void RegisterModuleSecurity()
        {
        }

        /// <summary>
        /// Called from container when this class is needed
        /// </summary>
        public void Initialize()
        {
            // This is a named registration, so callers resolving IPickup must ask for this name to
            // get this implementation.
            this._container.RegisterType<IPickup, global::PriraVik.Transaction.WebServices.Pickups.Pickups>("Web Services Pickup");

            ITransactionStore transactionStoreService = this._container.Resolve<ITransactionStore>();

            // The transaction store associates IPickup with this concrete type under the label
            // "Web Services Pickups".
            transactionStoreService.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(BusinessObjects.Pickup.IPickup), typeof(global::PriraVik.Transaction.WebServices.Pickups.Pickups), "Web Services Pickups"));
        }

        /// <summary>
        /// Register the known transaction types that user attempts.  This is so that the transaction viewer can easily strongly type the deserialization process
        /// </summary>
        private void RegisterKnownTranscationTypes()
        {
        }

        /// <summary>
        /// This fixed id also forms part of the security key, so changing it changes that key.
        /// </summary>
        public string ModuleUniqueGUID { get { return "9a9e5014-1871-4e57-86a4-4eeb4e47549a"; } }


        #endregion Module Specific Overrides


        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName
        {
            get { return "Pickups Business Object"; }
        }

    }
}
