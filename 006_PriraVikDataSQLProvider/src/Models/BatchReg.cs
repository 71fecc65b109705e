/*
 * Registers two batch integrations in the resolved integration service under one shared grouping
 * ID. One creates senders from SenderModel rows through a single BatchProvider instance. The other
 * is an export-only entry for Sender objects backed by IntegrationProvider.
 */
using Unity;
using PriraVik.Client.Infrastructure.Integration;


namespace PriraVik.Data.SQLProvider.Models
{
    public static class BatchReg
    {
        public static void RegisterBatch(IUnityContainer container)
        {
            var service = container.Resolve<IIntegrationService>();
            // The create entry is registered with threading disabled; its one BatchProvider
            // instance stores per-item state in fields between steps.
            bool BatchThreadingAllowed = false;
            // Shows a result message for each row but no blocking status, and allows both import
            // and export mapping.
            service.Add(new IntegrationServiceItem()
            {
                Description = "Batch Create Sender",
                IntegrationGroupingID = "BatchSenderGroup_C991E2D",
                IntegrationGUID = "BatchSender-9FE4-360163C3B46D",
                IntegrationProvider = null,
                BatchProvider = new BatchProvider(),
                ObjectType = typeof(Models.SenderModel),
                ProcessType = IntegrationProcessType.Batch,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = BatchThreadingAllowed,
                IntegrationMappingType = IntegrationImportExportType.ImportExport
            });


            service.Add(new IntegrationServiceItem()
            {
                Description = "Batch Sender Export",
                IntegrationGroupingID = "BatchSenderGroup_C991E2D",
                IntegrationGUID = "BatchSenderWB-9FE4-AGHB46D",
                IntegrationProvider = new IntegrationProvider(),
                ObjectType = typeof(BusinessObjects.Sender),
                IntegrationMappingType = IntegrationImportExportType.ExportOnly,
                ProcessType = IntegrationProcessType.Batch
            });



        }


    }
}
