/*
 * Lists and looks up the batches the job can run, using services resolved from the Unity
 * container. GetBatches asks the integration wizard engine for batch mappings under one fixed
 * identifier list and wraps each mapping as a BatchesToRun. GetBatch and BatchInputObjectType then
 * search those results, or the integration service's batch items, by ID. GetBatch goes back
 * through the container instead of calling its own GetBatches, so it uses whichever IGetBatches is
 * registered there.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.ReturnTechnology.Batch.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Services
{
    public class GetLinkBatches : IGetBatches
    {
        IUnityContainer Container { get; set; }
        public GetLinkBatches(IUnityContainer container)
        {
            this.Container = container;
        }
        Type ReturnType(string typeName)
        {
            return GetTypes.ReturnType(typeName);
        }
        /// <summary>
        /// Ignores batchID, so every batch reports the same reply model type, resolved by name
        /// through GetTypes.
        /// </summary>
        public Type BatchReplyObjectType(string batchID)
        {
            return ReturnType("PriraVik.Desktop.ReturnTechnology.Batch.Models.ReturnsBatchReply");
        }
        /// <summary>
        /// Throws when the list is null or has no entry whose DatabaseID equals id; if several
        /// entries match, the first one in the list wins.
        /// </summary>
        public BatchItem GetBatch(int id)
        {
            var batchService = Container.Resolve<IGetBatches>();
            var batches = batchService.GetBatches();
            if (batches == null || batches.Count(p => p.DatabaseID == id) < 1)
                throw new Exception("A batch was not found with id='" + id.ToString() + "' please ensure you have configured your system correctly.");
            var result = batches.First(p => p.DatabaseID == id).Item;
            return result;
        }
        /// <summary>
        /// Returns the ObjectType of the first batch-type integration item whose BatchGroupingID
        /// equals batchUniqueID; a missing service or no match ends in the exception below.
        /// </summary>
        public Type BatchInputObjectType(string batchUniqueID)
        {
            var integartionService = Container.Resolve<Client.Infrastructure.Integration.IIntegrationService>();
            if (integartionService != null)
                foreach (var item in integartionService.IntegrationItems)
                {
                    if (item.ProcessType == Client.Infrastructure.Integration.IntegrationProcessType.Batch && item.BatchGroupingID == batchUniqueID)
                    {
                        return item.ObjectType;
                    }
                }
            throw new Exception("A batch was not found with id='" + batchUniqueID + "' please ensure you have configured your system correctly.");
        }

        public List<BatchesToRun> GetBatches()
        {
            var results = new List<BatchesToRun>();
            var wizardEngine = Container.Resolve<Client.Infrastructure.Integration.IIntegrationWizardEngine>();
            var enabledBatchIntegrationWizardItems = new List<Client.Infrastructure.Integration.IntegrationServiceItem>();
            var integartionService = Container.Resolve<Client.Infrastructure.Integration.IIntegrationService>();
            if (integartionService != null)
                foreach (var item in integartionService.IntegrationItems)
                {
                    if (item.ProcessType == Client.Infrastructure.Integration.IntegrationProcessType.Batch)
                        enabledBatchIntegrationWizardItems.Add(item);
                }

            var batches = new List<BatchItem>();
            // Any exception in this block is swallowed, so the caller gets whatever batches were
            // added before the failure, possibly none.
            try
            {
                if (wizardEngine != null)
                {
                    var integrations = wizardEngine.GetWizardBatches(new List<String> { "ReturnTech-9FE4-360163C3B46D" });
                    if (integrations != null)
                        foreach (var integration in integrations)
                        {
                            foreach (var Batch in integration.BatchMappings)
                            {
                                // Each mapping's Key becomes the DatabaseID and its Value the
                                // TypeGUID, while the parent integration supplies ParentID and
                                // Description.
                                var batchitem = new BatchItem();
                                // Value throws when the integration has no ID, and the catch below
                                // then ends the listing at this point.
                                batchitem.ParentID = integration.DatabaseID.Value;
                                batchitem.DatabaseID = Batch.Key;
                                batchitem.TypeGUID = Batch.Value;
                                batchitem.Description = integration.Name;
                                if (enabledBatchIntegrationWizardItems.Count(l => l.BatchGroupingID == Batch.Value) > 0)
                                {
                                    var target = enabledBatchIntegrationWizardItems.FirstOrDefault(l => l.IntegrationGUID == Batch.Value);
                                    batchitem.Description = integration.Name;
                                }
                                var isSystem = false;
                                results.Add(new BatchesToRun(batchitem, isSystem));
                            }
                        }
                }
            }
            catch (Exception)
            {
            }
            // The returned list is sorted by BatchName rather than kept in the engine's order.
            var orderedList = results.OrderBy(k => k.BatchName).ToList();
            return orderedList;
        }
    }
}
