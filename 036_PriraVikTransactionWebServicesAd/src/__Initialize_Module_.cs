/*
 * Registers the web-services address checker with the application's module system. When the module
 * initializes, it registers CheckAddresses as a named ICheckAddress implementation in the Unity
 * container and adds a matching mapping to the transaction store. The module also describes a
 * secured item, denied by default, keyed on its display name and fixed GUID.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.Transaction.WebServices.AddressVerification.WebServicesAddressChecker;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Reflection;
using PriraVik.Client.Infrastructure.Security;
namespace PriraVik.Transaction.WebServices.AddressVerification
{
    public class ModuleName
    {
        /// <summary>
        /// Used both as the module's display name and as the source name in CheckAddresses' error
        /// log entries.
        /// </summary>
        public const string Name = "Address Checker Web Services Provider";
    }

    [Module(ModuleName = "Address Checker Web Services Provider")]
    public class AddressVerificationModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
        public AddressVerificationModule(IUnityContainer container)
        {
            _container = container;
        }

        #region IBaseModule Implementation
        public SecuredItem ModuleSecuredItem
        {
            get
            {
                SecuredItem item = new SecuredItem();
                item.DefaultAllowed = false;
                // Spaces are removed from the display name before the GUID is appended, e.g.
                // "AddressCheckerWebServicesProvider_2929C47A-…".
                item.KeyName = ModuleDisplayName.Replace(" ", "") + "_" + ModuleUniqueGUID;
                item.Description = "Module: " + ModuleDisplayName;
                return item;
            }
        }
        public void RegisterModuleSecurity() { }
        public void Initialize()
        {

            // The container registration and the store mapping below use the same name, so a
            // lookup by that name resolves to CheckAddresses.
            _container.RegisterType<ICheckAddress, CheckAddresses>("Web Services Address Checker");

            var store = _container.Resolve<ITransactionStore>();
            store.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ICheckAddress), typeof(CheckAddresses), "Web Services Address Checker"));
        }

        private void RegisterKnownTranscationTypes()
        {
        }
        public string ModuleUniqueGUID { get { return "2929C47A-1CB2-4A0D-9A60-9D4B66E660C5"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return ModuleName.Name; ; } }
        #endregion IBaseModule Implementation
    }
}
