/*
 * Registers the location finder as a batch integration when the class is constructed. The
 * constructor resolves IIntegrationService from the Unity container and adds one
 * IntegrationServiceItem. That item names LocatorBatchProvider as its batch provider and
 * BatchLocatorRequest as its object type, linking the two types that ProcessItem works with. Each
 * construction calls Add again.
 */
namespace PriraVik.Desktop.Locator.Models
{
    using PriraVik.BusinessObjects.Locator;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Integration;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Security.AccessControl;


    public class HandleBatch : IHandleBatch
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        

        public HandleBatch(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;

            //add the locator

            IIntegrationService service = _container.Resolve<IIntegrationService>();

            IntegrationServiceItem it = new IntegrationServiceItem();
            it.Description = "Find Locations";
            it.IntegrationGroupingID = "LocatorGroup_607A825F-A620-4EF6-AE27-79B9A3A26280";
            it.IntegrationGUID = "DALSAVELLocator5A9BA66C-D7F6-46BD-8787-9FD29EAF13E6";
            it.IntegrationProvider = null;
            // LocatorBatchProvider has no fields, so this one instance holds no state between
            // items.
            it.BatchProvider = new LocatorBatchProvider();
            // ProcessItem handles only BatchLocatorRequest inputs and returns an error reply for
            // any other type.
            it.ObjectType = typeof(BatchLocatorRequest);
            it.ProcessType = IntegrationProcessType.Batch;
            it.BatchDisplayBlockingStatus = false;
            it.BatchDisplayResultMessage = true;
            it.BatchThreadingAllowed = true;
            it.IntegrationMappingType = IntegrationImportExportType.None;
            service.Add(it);

        }
    }
}
