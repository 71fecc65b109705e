/*
 * Builds the list of batches offered for selection by combining wizard batch definitions with
 * batch-type integration service items, both resolved from a Unity container. LoadBatches does the
 * work inside a started task: it resets Batches, collects the service items whose process type is
 * Batch and whose provider is a BatchProvider, then turns each wizard item's BatchMappings into
 * one BatchItem per mapping. The items are added to Batches sorted by description, and the first
 * one becomes SelectedBatch. Exceptions are not rethrown; their message text is stored in Message
 * instead.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.AsyncOperations
{
    using Client.Infrastructure.Integration;
    using PriraVik.Desktop.ReturnTechnology.Batch.Models;
    using PriraVik.BusinessObjects.ReturnsTechnology.Models;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Unity;

    public class LoadBatchesAsyncOperation : ILoadBatchesAsyncOperation
    {
        #region Constructors
        public LoadBatchesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
        }
        #endregion

        #region Declarations
        private IUnityContainer container;

        private ObservableCollection<BatchItem> batches;

        private BatchItem selectedBatch;
        #endregion

        #region Public Properties


        /// <summary>
        /// Gets or sets the batches.
        /// </summary>
        /// <value>
        ///The batches.
        /// </value>
        public ObservableCollection<BatchItem> Batches
        {
            get
            {
                // Before any assignment this returns a new empty collection on every read without
                // storing it, so LoadBatches assigns Batches first and only then adds to it.
                return this.batches ?? new ObservableCollection<BatchItem>();
            }
            set
            {
                this.batches = value;
            }
        }
        /// <summary>
        /// Gets or sets the selected batch.
        /// </summary>
        /// <value>
        ///The selected batch.
        /// </value>
        public BatchItem SelectedBatch
        {
            get
            {
                return this.selectedBatch;
            }
            set
            {
                this.selectedBatch = value;
            }
        }
        /// <summary>
        /// Holds the text of the last exception caught by LoadBatches; nothing here clears it after
        /// a later successful load.
        /// </summary>
        public string Message { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the batches.
        /// </summary>
        public async Task LoadBatches()
        {
            // The whole load runs in a task started with Task.Factory.StartNew, so Batches and
            // SelectedBatch are assigned inside that task, and callers only await its completion.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Clear the list
                    Batches = new ObservableCollection<BatchItem>();

                    // Both engines are resolved up front; the null checks below skip their
                    // sections when either one comes back null.
                    IIntegrationWizardEngine integrationWizardEngine = this.container.Resolve<IIntegrationWizardEngine>();
                    List<IntegrationServiceItem> batchService = new List<IntegrationServiceItem>();
                    // Get all the integration Items
                    var integrationServiceEngine = this.container.Resolve<IIntegrationService>();
                    if (integrationServiceEngine != null)
                    {
                        // Find the Batch Provider.
                        foreach (IntegrationServiceItem item in integrationServiceEngine.IntegrationItems)
                        {
                            // Only Batch process items backed by a BatchProvider instance are
                            // kept, because they supply the descriptions matched by
                            // IntegrationGUID below.
                            if (item.ProcessType == IntegrationProcessType.Batch && item.BatchProvider is BatchProvider)
                            {
                                batchService.Add(item);
                            }
                        }
                    }

                    List<BatchItem> wizardBatches = new List<BatchItem>();

                    // This inner try lets a wizard failure still reach the sort and selection
                    // below, so batches converted before the exception are still added.
                    try
                    {
                        if (integrationWizardEngine != null)
                        {
                            // Strings that will hold the known IntegrationGUIDs for the Batches
                            List<string> guids = new List<string>();
                            // Only the ReturnTech_BATCH GUID is requested from the wizard.
                            guids.Add(BatchConstants.ReturnTech_BATCH);

                            // Get the batches from the Wizard
                            List<IntegrationWizardItem> batches = integrationWizardEngine.GetWizardBatches(guids);

                            if (batches != null)
                            {
                                // Convert the integration batches to a BatchItem that will be used in the Batch Combo box
                                foreach (IntegrationWizardItem wItem in batches)
                                {
                                    // Each mapping becomes its own BatchItem, with the key as
                                    // DatabaseID and the value as TypeGUID; a wizard item with two
                                    // mappings yields two items sharing ParentID and the wizard
                                    // name.
                                    foreach(KeyValuePair<int, string> map in wItem.BatchMappings)
                                    {
                                        BatchItem nItem = new BatchItem();

                                        nItem.ParentID = (int)wItem.DatabaseID;
                                        nItem.DatabaseID = map.Key;
                                        nItem.TypeGUID = map.Value;
                                        nItem.Description = wItem.Name;

                                        // Set the Child Description, if it's found
                                        if (batchService.Count(l => l.IntegrationGUID == map.Value) > 0)
                                        {
                                            // The Count check above guarantees a match here; with
                                            // several matches the first is used, so name "Weekly"
                                            // plus description "Labels" gives "Weekly Labels".
                                            IntegrationServiceItem bItem = batchService.FirstOrDefault(l => l.IntegrationGUID == map.Value);
                                            nItem.Description = wItem.Name + " " + bItem.Description;
                                        }

                                        wizardBatches.Add(nItem);
                                    }
                                }                                
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Message = ex.Message.ToString();
                    }

                    // Order by the description
                    foreach (var b in wizardBatches.OrderBy(r => r.Description))
                    {
                        // OrderBy uses the default string comparer on the combined descriptions,
                        // so items from different wizard entries can interleave.
                        Batches.Add(b);
                    }

                    // Select the first batch
                    if (Batches.Count > 0)
                    {
                        // When no batches were built, SelectedBatch keeps its previous value.
                        SelectedBatch = Batches[0];
                    }
                }
                catch (Exception ex)
                {
                    Message = ex.Message.ToString();
                }
            });
        }
        #endregion
    }
}
