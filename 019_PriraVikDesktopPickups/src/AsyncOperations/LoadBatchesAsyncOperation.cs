namespace PriraVik.Desktop.Pickups.AsyncOperations
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Desktop.Pickups.Models;
    using Unity;

    /// <summary>
    /// Lists the wizard batches mapped to the "Pickups Import Batch" integration, for the batch tab.
    /// </summary>
    public class LoadBatchesAsyncOperation : ILoadBatchesAsyncOperation
    {
        /// <summary>
        /// The IntegrationGUID that RegisterIntegrationBatch gives the pickups batch import.
        /// </summary>
        public const string PickupsBatchGUID = "PickBatch-4311-AD2B-8CB749C2D46D";

        private IUnityContainer container;

        public LoadBatchesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
            this.Batches = new ObservableCollection<BatchItem>();
        }

        public ObservableCollection<BatchItem> Batches { get; set; }

        public BatchItem SelectedBatch { get; set; }

        public string Message { get; set; }

        public async Task LoadBatches()
        {
            await Task.Factory.StartNew(() =>
            {
                var loaded = new List<BatchItem>();
                try
                {
                    var integrationService = this.container.Resolve<IIntegrationService>();
                    var batchService = integrationService.IntegrationItems
                        .Where(i => i.ProcessType == IntegrationProcessType.Batch && i.BatchProvider != null).ToList();

                    var wizardEngine = this.container.Resolve<IIntegrationWizardEngine>();
                    var batches = wizardEngine.GetWizardBatches(new List<string> { PickupsBatchGUID });
                    if (batches != null)
                    {
                        foreach (IntegrationWizardItem wItem in batches)
                        {
                            foreach (KeyValuePair<int, string> map in wItem.BatchMappings)
                            {
                                var item = new BatchItem { ParentID = (int)wItem.DatabaseID, DatabaseID = map.Key, TypeGUID = map.Value, Description = wItem.Name };
                                var service = batchService.FirstOrDefault(l => l.IntegrationGUID == map.Value);
                                if (service != null)
                                {
                                    item.Description = wItem.Name + " " + service.Description;
                                }
                                loaded.Add(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Message = ex.Message;
                }

                Batches = new ObservableCollection<BatchItem>(loaded.OrderBy(b => b.Description));
                SelectedBatch = Batches.FirstOrDefault();
            });
        }
    }
}
