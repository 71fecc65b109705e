using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Client.Infrastructure.BatchService
{
    /// <summary>
    /// The batch service: the integrations registered as batches (ProcessType Batch), each under its
    /// integration GUID; one that maps an export is an export batch, any other an import batch.
    /// </summary>
    public class IntegrationBatchService : IBatchService
    {
        private readonly IIntegrationService _IntegrationService;

        public IntegrationBatchService(IIntegrationService integrationService)
        {
            _IntegrationService = integrationService;
        }

        public List<BatchServiceItem> BatchItems
        {
            get
            {
                return _IntegrationService.IntegrationItems
                    .Where(k => k.ProcessType == IntegrationProcessType.Batch)
                    .Select(k => new BatchServiceItem
                    {
                        UniqueID = k.IntegrationGUID,
                        Description = k.Description,
                        ProcessType = k.IntegrationMappingType == IntegrationImportExportType.Export || k.IntegrationMappingType == IntegrationImportExportType.ExportOnly
                            ? BatchProcessType.Export : BatchProcessType.Import
                    })
                    .ToList();
            }
        }
    }
}
