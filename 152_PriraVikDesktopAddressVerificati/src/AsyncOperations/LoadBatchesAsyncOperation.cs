/*
 * Builds the list of address-checker batches a user can choose from. LoadBatches runs on a task,
 * collects batch-type integration items whose provider is a BatchProvider, then asks the wizard
 * engine for batches registered under the AddressChecker_BATCH id. Each batch mapping becomes one
 * BatchItem. Results are sorted by description into a fresh Batches collection, and the first item
 * becomes SelectedBatch. Failures are not thrown to the caller; the exception message is stored in
 * Message instead.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PriraVik.Desktop.AddressVerification.Batch.AsyncOperations
{
    public class LoadBatchesAsyncOperation: ILoadBatchesAsyncOperation
    {
        IUnityContainer container;

        ObservableCollection<BatchItem> batches;
        /// <summary>
        /// When the field is null the getter returns a new empty collection without storing it, so
        /// items added to that instance are not kept; LoadBatches assigns a collection before
        /// adding anything.
        /// </summary>
        public ObservableCollection<BatchItem> Batches { get { return batches ?? new ObservableCollection<BatchItem>(); } set { batches = value; } }

        private BatchItem selectedBatch;
        public BatchItem SelectedBatch { get { return selectedBatch; } set { selectedBatch = value; } }

        public LoadBatchesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
        }

        public string Message { get; set; }

        public async Task LoadBatches()
        {
            // The work is scheduled with Task.Factory.StartNew, and awaiting it lets callers
            // continue once loading has finished or failed.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Replaced at the start, so a reload discards earlier entries even if the load
                    // later fails.
                    Batches = new ObservableCollection<BatchItem>();
                    var wizard = container.Resolve<IIntegrationWizardEngine>();

                    var processes = new List<IntegrationServiceItem>();
                    var integrations = container.Resolve<IIntegrationService>();
                    if (integrations != null)
                    {
                        foreach (var i in integrations.IntegrationItems)
                        {
                            if (i.ProcessType == IntegrationProcessType.Batch)
                            {
                                // These items are used only to enrich descriptions below; items of
                                // other process types or with other providers are ignored.
                                if (i.BatchProvider is BatchProvider) processes.Add(i);
                            }
                        }

                    }

                    var results = new List<BatchItem>();
                    // An exception from the wizard, such as a batch whose DatabaseID has no value,
                    // stores its message here, and the items gathered before it are still added.
                    try
                    {


                        if (wizard != null)
                        {
                            var ids = new List<string>();
                            ids.Add(BatchConstants.AddressChecker_BATCH);

                            var wizardbatches = wizard.GetWizardBatches(ids);
                            if (wizardbatches != null)
                            {
                                foreach (var item in wizardbatches)
                                {
                                    // Each mapping becomes one item, with Key as its DatabaseID
                                    // and Value as its TypeGUID, while the wizard batch's
                                    // DatabaseID becomes ParentID; a batch with three mappings
                                    // yields three items sharing one ParentID.
                                    foreach (var map in item.BatchMappings)
                                    {
                                        var b = new BatchItem();
                                        b.ParentID = item.DatabaseID.Value;
                                        b.DatabaseID = map.Key;
                                        b.TypeGUID = map.Value;
                                        b.Description = item.Name;
                                        // When a collected integration has the mapping's GUID, its
                                        // description is appended; if several match, the first one
                                        // is used.
                                        if (processes.Count(l => l.IntegrationGUID == map.Value) > 0)
                                        {
                                            var i = processes.FirstOrDefault(l => l.IntegrationGUID == map.Value);
                                            b.Description = item.Name + " " + i.Description;
                                        }
                                        results.Add(b);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        Message = e.Message.ToString();
                    }

                    // Items are ordered by their final, possibly extended description before being
                    // added.
                    foreach (var b in results.OrderBy(v => v.Description))
                    {
                        Batches.Add(b);
                    }
                    if (Batches.Count > 0)
                    {
                        // The first item in sorted order is preselected; an empty list leaves
                        // SelectedBatch as it was.
                        SelectedBatch = Batches[0];
                    }
                }
                catch (Exception e)
                {
                    Message = e.Message.ToString();
                }

            });
        }
    }
}
