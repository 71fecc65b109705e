using System;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using ModuleName = PriraVik.Shipping.WebServices.Labels.Models.ModuleName;
using Security = PriraVik.Shipping.WebServices.Labels.Models.Security;
using Unity;

namespace PriraVik.Shipping.WebServices.Labels
{
    /// <summary>
    /// Registers the web services Ship engine as a shipping and printed-return provider, and maps it
    /// in the transaction store under the name the stored transaction settings use.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class ShippingModule : IBaseModuleNonGraphic
    {
        private readonly IUnityContainer _container;

        public ShippingModule(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            try
            {
                _container.RegisterType<IShippingEngine, Ship>(ModuleName.Name);
                _container.RegisterType<IPrintedReturn, Ship>(ModuleName.Name);

                ITransactionStore tstore = _container.Resolve<ITransactionStore>();
                tstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IShippingEngine), typeof(Ship), ModuleName.Name));
                tstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IPrintedReturn), typeof(Ship), ModuleName.Name));
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
        }

        public string ModuleUniqueGUID
        {
            get { return Security.GUID; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }
    }
}
