using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Transaction.WebServices.Subscription
{
    /// <summary>
    /// Registers Subscribe for the meter, user and version contracts that the sender, database
    /// and migration screens resolve from the container without a name.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class SubscriptionModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        public SubscriptionModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<IWebServicesMeterCreate, Subscribe>();
            _container.RegisterType<IWebServicesCreateUser, Subscribe>();
            _container.RegisterType<IWebServicesVersionUpload, Subscribe>();
        }

        public void RegisterModuleSecurity()
        {
        }

        public string ModuleUniqueGUID { get { return "17b5591f-5d69-448f-a8fe-32cdb549e7cc"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return ModuleName.Name; } }
    }
}
