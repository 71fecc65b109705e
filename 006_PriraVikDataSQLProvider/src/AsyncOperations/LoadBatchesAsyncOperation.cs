/*
 * Builds the list of selectable batches on a background task. It resolves the wizard engine and
 * the integration service from the Unity container, and keeps only import services whose batch
 * provider is a BatchProvider. Each batch mapping of each wizard returned for the batch sender
 * type becomes a BatchItem. The items are sorted by description and added to a fresh Batches
 * collection, and the first one becomes SelectedBatch. Errors are never thrown to the caller;
 * their text is stored in Message instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Unity;

using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Data.SQLProvider.Models;

namespace PriraVik.Data.SQLProvider.AsyncOperations
{
    public class LoadBatchesAsyncOperation : ILoadBatchesAsyncOperation
    {
        private IUnityContainer container;

        private ObservableCollection<BatchItem> batches;
        private BatchItem selectedBatch;

        public LoadBatchesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
        }

        public ObservableCollection<BatchItem> Batches
        {
            // While the field is null, each read returns a new empty collection that is not stored
            // in the field, so callers never get null.
            get { return batches ?? new ObservableCollection<BatchItem>(); }
            set { batches = value; }
        }

        public BatchItem SelectedBatch
        {
            get { return selectedBatch; }
            set
            {
                selectedBatch = value;
            }
        }

        /// <summary>
        /// Holds the text of the last caught exception and is not part of the interface. A later
        /// successful load does not clear it.
        /// </summary>
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// The returned task finishes once the list is built; exceptions inside the lambda are
        /// caught and recorded rather than faulting it.
        /// </summary>
        public async Task LoadBatches()
        {
            await Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        // Assigning the collection first makes the Adds below go into the stored
                        // collection rather than a temporary one from the getter.
                        Batches = new ObservableCollection<BatchItem>();

                        IIntegrationWizardEngine engine = this.container.Resolve<IIntegrationWizardEngine>();

                        List<IntegrationServiceItem> importServices = new List<IntegrationServiceItem>();

                        IIntegrationService integrationService = this.container.Resolve<IIntegrationService>();
                        if (integrationService != null)
                        {
                            foreach (IntegrationServiceItem item in integrationService.IntegrationItems)
                            {
                                // Only import services backed by a BatchProvider are kept; they
                                // are used solely to extend descriptions below.
                                if (item.ProcessType == IntegrationProcessType.Import && item.BatchProvider is BatchProvider)
                                    importServices.Add(item);
                            }
                        }

                        //Import services
                        List<BatchItem> items = new List<BatchItem>();
                        try
                        {
                            if (engine != null)
                            {
                                List<string> batchGuidTypes = new List<string>();
                                // Asks the engine only for wizards of the BatchSender_BATCH type.
                                batchGuidTypes.Add(BatchConstants.BatchSender_BATCH);

                                List<IntegrationWizardItem> wizardItems = engine.GetWizardBatches(batchGuidTypes);

                                //databaseID = WizardId, guid = batch type
                                if (wizardItems != null)
                                {
                                    foreach (IntegrationWizardItem item in wizardItems)
                                    {
                                        // One BatchItem is made per mapping, so a wizard with
                                        // three mappings yields three items sharing its ParentID
                                        // and name.
                                        foreach (KeyValuePair<int, string> batchMapping in item.BatchMappings)
                                        {
                                            BatchItem bItem = new BatchItem();
                                            // Reading Value on a null DatabaseID throws, which the
                                            // inner catch handles while keeping the items already
                                            // collected.
                                            bItem.ParentID = item.DatabaseID.Value;
                                            bItem.DatabaseID = batchMapping.Key; //IntegrationType
                                            bItem.TypeGUID = batchMapping.Value; //Type Guid
                                            bItem.Description = item.Name;

                                            // When a kept import service has the mapping's GUID,
                                            // the first such service's description is appended:
                                            // wizard "Daily" with service "Orders" gives "Daily
                                            // Orders". Otherwise only the wizard name is used.
                                            if (importServices.Count(l => l.IntegrationGUID == batchMapping.Value) > 0)
                                            {
                                                IntegrationServiceItem service = importServices.FirstOrDefault(l => l.IntegrationGUID == batchMapping.Value);
                                                bItem.Description = item.Name + " " + service.Description;
                                            }

                                            items.Add(bItem);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An engine failure is recorded, but the items gathered so far are
                            // still sorted and added below.
                            Message = ex.Message.ToString();
                        }

                        // Sorting happens before adding, so the entry selected next is the one
                        // whose description sorts lowest.
                        foreach (BatchItem item in items.OrderBy(n => n.Description))
                            Batches.Add(item);

                        if (Batches.Count > 0)
                        {
                            // With no items, SelectedBatch keeps whatever value it had before.
                            SelectedBatch = Batches[0];
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures outside the inner block, such as resolving from the container,
                        // end the load with Message set and Batches possibly left empty.
                        Message = ex.Message.ToString();
                    }
                }
            );
        }
    }
}
