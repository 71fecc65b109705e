using PriraVik.Client.Infrastructure.Integration;

using Unity;




namespace PriraVik.Desktop.ReturnTechnology.Batch
{
    /// <summary>
    /// knows of this module's integration settings, and can register them with the main framework integration service provider
    /// </summary>
    public static class BatchReg
    {
        /// <summary>
        /// IIntegrationService must already be registered in the container, or Unity's Resolve
        /// throws.
        /// </summary>
        public static void RegisterBatch(IUnityContainer container)
        {
            IIntegrationService integrationService = container.Resolve<IIntegrationService>();

            //hard coded to true right now, because we have no way of synching the ShipMethodID without threading off properly.
            //the threading is sometimes fixed by code in the tech module, so a general flag will have to be created to 
            //force us to return to integration thread, or call a generic return value such as if the shipping method was found
            bool threadOk = true;

            // A single BatchProvider instance serves every record of every batch. ObjectType must
            // stay BatchItem to match the cast in ProcessItem.
            IntegrationServiceItem item = new IntegrationServiceItem()
            {
                Description = "Returns Technology",
                IntegrationGroupingID = "RT_C991E2D",
                IntegrationGUID = "ReturnTech-9FE4-360163C3B46D",
                IntegrationProvider = null,
                BatchProvider = new Models.BatchProvider(),
                ObjectType = typeof(PriraVik.BusinessObjects.ReturnsTechnology.Models.BatchItem),
                ProcessType = IntegrationProcessType.ObjectByObject,
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = true,
                BatchThreadingAllowed = threadOk,
                IntegrationMappingType = IntegrationImportExportType.First
            };
            integrationService.Add(item);
        }
    }
}
