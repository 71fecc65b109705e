/*
 * Builds the list of rating batches by combining wizard batches from the integration wizard engine
 * with rating integration services, both resolved from the Unity container. LoadBatches runs on a
 * background task and creates one BatchItem per batch mapping. A matching integration service
 * extends an item's description. Items are sorted by description and added to a fresh Batches
 * collection. Errors are not thrown to the caller; their message is stored in Message, so callers
 * should check Message after awaiting.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Desktop.Rating.Batches;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class LoadBatchesAsyncOperation : ILoadBatchesAsyncOperation
    {
        private IUnityContainer container;
        private ObservableCollection<BatchItem> batches;

        public LoadBatchesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
        }

        public ObservableCollection<BatchItem> Batches
        {
            get
            {
                // When no collection has been assigned, the getter returns a new empty collection
                // each time without storing it, so items added to that instance are lost;
                // LoadBatches assigns a collection before adding.
                if (batches != null)
                {
                    return batches;
                }
                else
                {
                    return new ObservableCollection<BatchItem>();
                }
            }
            set { batches = value; }
        }

        /// <summary>
        /// Holds the message of the last exception caught during LoadBatches; a new load does not
        /// clear it.
        /// </summary>
        public string Message { get; set; }

        public async Task LoadBatches()
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Assigned before any lookup, so the later Adds reach a stored collection and
                    // a failed load leaves Batches empty rather than unset.
                    Batches = new ObservableCollection<BatchItem>();

                    IIntegrationWizardEngine _wizardEngine = container.Resolve<IIntegrationWizardEngine>();

                    List<IntegrationServiceItem> _integrationServiceItems = new List<IntegrationServiceItem>();

                    IIntegrationService _integrationService = container.Resolve<IIntegrationService>();

                    if (_integrationService != null)
                    {
                        foreach (IntegrationServiceItem _integrationService1 in _integrationService.IntegrationItems)
                        {
                            // Only rating integrations whose batch provider is a BatchProvider are
                            // kept; they are used below to extend batch descriptions.
                            if (_integrationService1.ProcessType == IntegrationProcessType.Rating && _integrationService1.BatchProvider is BatchProvider)
                            {
                                _integrationServiceItems.Add(_integrationService1);
                            }
                        }
                    }

                    List<BatchItem> _collectionOfItems = new List<BatchItem>();
                    // Inner handler: if reading the wizard batches throws, the items collected
                    // before the failure are still sorted and added below, and Message records the
                    // error.
                    try
                    {
                        if (_wizardEngine != null)
                        {
                            #region New integration mechanism
                            List<string> _validBatches = new List<string>()
                                {
                                    "BatchRate_Simple_ID_20151104",
                                    "BatchRate_All_ID_20151104",
                                    "BatchTransitTimes_ID_20151104",
                                    "BatchRate_PkgLTL_ID_20170329",
                                    "BatchRating_ID_20190328",
                                    "BatchRating_LANNEVEL_ID_20190327"
                                };

                            // Mappings whose value is in this list are built but never added, so
                            // LANNEVEL batches stay out of the list.
                            List<string> _lannevelRelatedGUIDs = new List<string>()
                                {
                                    "BatchRating_LANNEVEL_ID_20190327"
                                };

                            // Only wizard batches whose IDs appear in the fixed list above are
                            // requested from the engine.
                            List<IntegrationWizardItem> batches = _wizardEngine.GetWizardBatches(_validBatches);

                            if (batches != null)
                            {
                                foreach (IntegrationWizardItem batch in batches)
                                {
                                    foreach (var item in batch.BatchMappings)
                                    {
                                        BatchItem _itemBatch = new BatchItem();
                                        // DatabaseID.Value throws when a batch has no database ID;
                                        // the inner handler catches that exception, which ends the
                                        // loop with the items gathered so far.
                                        _itemBatch.ParentID = batch.DatabaseID.Value;
                                        _itemBatch.DatabaseID = item.Key;
                                        _itemBatch.TypeGUID = item.Value;
                                        _itemBatch.Description = batch.Name;

                                        // Example: a batch named "Rates" whose mapping value
                                        // equals the GUID of an integration described as "Import"
                                        // gets the description "Rates Import"; when several
                                        // integrations match, the first one is used.
                                        if (_integrationServiceItems.Count(fi => fi.IntegrationGUID == item.Value) > 0)
                                        {
                                            IntegrationServiceItem _integrationItem = _integrationServiceItems.FirstOrDefault(fi => fi.IntegrationGUID == item.Value);
                                            _itemBatch.Description = batch.Name + " " + _integrationItem.Description;
                                        }
                                        if (!_lannevelRelatedGUIDs.Contains(item.Value))
                                        {
                                            _collectionOfItems.Add(_itemBatch);
                                        }

                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    catch (Exception exc)
                    {
                        Message = exc.Message.ToString();
                    }

                    // Items are added in ascending description order, so the collection is sorted
                    // regardless of the order of the engine's results.
                    foreach (BatchItem batch in _collectionOfItems.OrderBy(or => or.Description))
                    {
                        Batches.Add(batch);
                    }
                }
                catch (Exception exep)
                {
                    Message = exep.Message.ToString();
                }
            });
        }
    }
}
