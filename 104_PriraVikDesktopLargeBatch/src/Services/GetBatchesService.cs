/*
 * Builds the list of batch types the user can pick, and looks up a batch, or its input object
 * type, by id. LoadBatches combines the batch wizards from the resolved IIntegrationWizardEngine
 * with the BATCH integration items from IIntegrationService. GetBatch searches that list, so each
 * lookup rebuilds it from the container's services. Both lookups throw an exception when nothing
 * matches rather than returning null.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.LargeBatch.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Linq;

namespace PriraVik.Desktop.LargeBatch.Services
{
    class GetBatchesService : IGetBatches
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        public GetBatchesService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

        /// <summary>
        /// Reloads the full list on every call. If several items share a DatabaseID, the first in
        /// description order is returned.
        /// </summary>
        public BatchItem GetBatch(int id)
        {
            List<BatchItem> batches = LoadBatches();
            if (batches == null || batches.Count(k => k.DatabaseID == id) < 1) 
            {
                throw new Exception("A batch was not found with id='" + id.ToString() + "' please ensure you have configured your system correctly.");
            }
            return batches.First(k => k.DatabaseID == id);
        }

        private Type ReturnType(string typeName)
        {
            return PriraVik.Client.Infrastructure.GetTypes.ReturnType(typeName);
        }

        /// <summary>
        /// Scans the integration items in order and returns the ObjectType of the first BATCH item
        /// whose BatchGroupingID equals the given id. A null service or no match ends in the
        /// exception below.
        /// </summary>
        public Type BatchInputObjectType(string batchUniqueID)
        {
            IIntegrationService data = _Container.Resolve<IIntegrationService>();
            if (data != null)
            {
                foreach (IntegrationServiceItem item in data.IntegrationItems)
                {
                    if (item.ProcessType == IntegrationProcessType.BATCH && item.BatchGroupingID == batchUniqueID)
                    {
                        return item.ObjectType;
                    }
                }
            }
            throw new Exception("A batch was not found with id='" + batchUniqueID + "' please ensure you have configured your system correctly.");
        }

        /// <summary>
        /// Each wizard returned contributes one BatchItem per BatchMappings entry: ParentID is the
        /// wizard's DatabaseID, DatabaseID is the mapping key, and TypeGUID is the mapping value.
        /// </summary>
        public List<BatchItem> LoadBatches()
        {
            List<BatchItem> batches = new List<BatchItem>();
            try
            {
                // Placeholder entry with an empty TypeGUID. It is returned only if the outer block
                // throws before the sort below replaces the list.
                batches.Add(new BatchItem() { Description = "Select Batch", ParentID = -1, TypeGUID = "" });

                IIntegrationWizardEngine engine = _Container.Resolve<IIntegrationWizardEngine>();
                List<IntegrationServiceItem> batchItems = new List<IntegrationServiceItem>();
                IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
                if (integrationService != null)
                {
                    foreach (IntegrationServiceItem item in integrationService.IntegrationItems)
                    {
                        // Only BATCH items whose provider is a BatchProvider are kept; they supply
                        // the descriptions for the wizard mappings below.
                        if (item.ProcessType == IntegrationProcessType.BATCH && item.BatchProvider is BatchProvider)
                            batchItems.Add(item);
                    }
                }

                List<BatchItem> batchWizards = new List<BatchItem>();

                try
                {
                    if (engine != null)
                    {
                        List<string> wizards = new List<string>();

                        wizards.Add("SPOD_BATCH-9FE4-360163C3B46D");
                        wizards.Add("TRACKING_BATCH-9FE4-360163C3B46D");
                        wizards.Add("bRate20180205");
                        wizards.Add("bAV20180219");
                        wizards.Add("salmV20210817");
                        wizards.Add("rt20210817");

                        // The engine is asked only for these six wizard identifiers.
                        var wizardItems = engine.GetWizardBatches(wizards);

                        if (wizardItems != null)
                        {

                            foreach (IntegrationWizardItem item in wizardItems)
                            {
                                foreach (KeyValuePair<int, string> map in item.BatchMappings)
                                {
                                    BatchItem b = new BatchItem();

                                    b.ParentID = item.DatabaseID.Value;
                                    b.DatabaseID = map.Key;
                                    b.TypeGUID = map.Value;
                                    b.Description = item.Name;

                                    // When an integration item's IntegrationGUID equals the
                                    // mapping's TypeGUID, its description is appended; for
                                    // example, wizard "Rates" and item "Daily" give "Rates Daily".
                                    // Otherwise the wizard name alone is used.
                                    if (batchItems.Count(l => l.IntegrationGUID == map.Value) > 0)
                                    {
                                        IntegrationServiceItem integrationItem = batchItems.FirstOrDefault(l => l.IntegrationGUID == map.Value);
                                        b.Description = item.Name + " " + integrationItem.Description;
                                    }

                                    batchWizards.Add(b);
                                }
                            }
                        }
                    }
                }
                catch (System.Exception exArtwork2)
                {
                    // A failure while reading wizards keeps the items already added to
                    // batchWizards, which are still sorted and returned.
                    string exw = exArtwork2.Message.ToString();
                }

                // Sorting by Description replaces the list built so far, so the placeholder is not
                // part of a normal result.
                batches = batchWizards.OrderBy(k => k.Description).ToList();
            }
            catch (System.Exception ex)
            {
                string ex2 = ex.Message.ToString();
            }

            return batches;
        }

    }
}
