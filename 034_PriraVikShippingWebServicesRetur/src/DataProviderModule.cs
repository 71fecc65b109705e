using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;
using System.ServiceModel.Channels;

namespace PriraVik.Shipping.WebServices.ReturnTags
{
    [Module(ModuleName = "Shipping Web Services Return Tags")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container = null;

        /// <summary>
        /// constructor for the module that recieves the prism container for use elsewhere in the module
        /// </summary>
        /// <param name="container"></param>
        public DataProviderModule(IUnityContainer container)
        {
            this._container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        /// <summary>
        /// defined initialization routine required by Prism to intialize the module
        /// </summary>
        public void Initialize()
        {
			try
			{
                // ReturnTag
                this._container.RegisterType<IReturnTag, ReturnTag>("Web Srv ReturnTag");


                //register that the module has a mapped screen object in the transaction store
                Client.Infrastructure.Services.ITransactionStore tstore = _container.Resolve<Client.Infrastructure.Services.ITransactionStore>();
                // The mapping links the interface to its concrete type for the transaction store;
                // adding it twice on a repeat Initialize leaves duplicate entries.
                tstore.TransactionMappedTypes.Add(new Client.Infrastructure.Transaction.TransactionStoreMapping(typeof(BusinessObjects.Shipping.IReturnTag), typeof(ReturnTag), "Web Services Return Tags"));
			}
			catch (Exception ex)
			{

			}
        }

        public string ModuleUniqueGUID
        {
            // Must stay constant across builds so the host keeps recognising this module.
            get { return "89260cf4-1075-4c26-82bf-69c9a1594619"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "Shipping Web Services Return Tags"; }
        }
    }
}
