/*
 * Registers the email label transaction type when the module is initialized. It adds a named Unity
 * registration and a mapping in the transaction store, and exposes fixed identity and
 * settings-path values. Security registration does nothing.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Shipping.WebServices.EmailLabels
{
    [Module(ModuleName = "Shipping Web Services Email Labels")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {
        private readonly IUnityContainer _container;

        public DataProviderModule(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            RegisterKnownTranscationTypes();
        }

        private void RegisterKnownTranscationTypes()
        {
            // The name "Web Srv Email Label" here differs from the display name given to the
            // transaction store mapping below.
            _container.RegisterType<IEmailLabel, EmailLabel>("Web Srv Email Label");

            // The transaction store is resolved from the same container, so it must already be
            // registered there before Initialize runs.
            var transStore = _container.Resolve<ITransactionStore>();
            transStore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IEmailLabel), typeof(EmailLabel),
                                                                              "Web Services Email Label"));
        }

        public string ModuleUniqueGUID { get { return "82f3822f-7b9f-4e7f-a3d4-03259c62b420"; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return "Shipping Web Services Email Labels"; } }
    }
}
