/*
 * Stores the event aggregator, Unity container and logger it receives through constructor
 * injection in private fields. The class defines no other members, so it does nothing beyond
 * holding them.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.CSharpActions
{
    public class AssemblyService : IAssemblyService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;


        public AssemblyService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

    }
}
