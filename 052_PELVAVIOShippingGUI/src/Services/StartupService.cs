using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// The module's startup service: registered as the single IStartupService and resolved once
    /// while the module initializes. It answers the screens' address reload request: the shared
    /// address book loads, then the screens hear that it is complete and fill their lists from it.
    /// </summary>
    public class StartupService : IStartupService
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;

        public StartupService(IUnityContainer container, IEventAggregator eventAggregator)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<PELVAVIOAddressesReloadRequested>().Subscribe(ReloadAddresses, true);
        }

        private void ReloadAddresses(string requestor)
        {
            _container.Resolve<ISharedAddressBook>().LoadAddressBook(requestor);
            _eventAggregator.GetEvent<PELVAVIOAddressesReloadCompleted>().Publish(requestor);
        }
    }
}
