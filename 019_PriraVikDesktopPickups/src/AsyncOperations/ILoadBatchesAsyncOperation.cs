namespace PriraVik.Desktop.Pickups.AsyncOperations
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using PriraVik.Desktop.Pickups.Models;

    public interface ILoadBatchesAsyncOperation
    {
        ObservableCollection<BatchItem> Batches { get; set; }

        BatchItem SelectedBatch { get; set; }

        string Message { get; set; }

        Task LoadBatches();
    }
}
