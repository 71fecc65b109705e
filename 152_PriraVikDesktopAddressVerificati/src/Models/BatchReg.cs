using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using Unity;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// Registers the address-check batch with the integration service, so the wizard can map files
    /// onto BatchAddressItem rows and the batch engine runs them through BatchProvider; and answers
    /// the Address Checker's Batch button (007), which asks for the batch options, with this
    /// module's batch screen: it lists the address-check batches and runs the chosen one.
    /// </summary>
    public static class BatchReg
    {
        public static void RegisterBatch(IUnityContainer container)
        {
            IIntegrationService service = container.Resolve<IIntegrationService>();
            service.Add(new IntegrationServiceItem()
            {
                Description = "Batch Address Checker",
                IntegrationGroupingID = BatchConstants.BATCH_GROUPING_ID,
                IntegrationGUID = BatchConstants.AddressChecker_BATCH,
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(BatchAddressItem),
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = true,
                IntegrationMappingType = IntegrationImportExportType.None
            });
        }

        public static void RegisterBatchOptions(IUnityContainer container)
        {
            container.Resolve<IEventAggregator>().GetEvent<ViewBatchOptionsRequested>().Subscribe(
                p => container.Resolve<IApplicationCommands>().OpenView("Batch Address Checker", typeof(ViewModels.MainViewModel)), true);
        }
    }
}
