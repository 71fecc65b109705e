/*
 * Contract for loading selectable batches asynchronously: LoadBatches fills Batches and may set
 * SelectedBatch for a view to bind to.
 */
using PriraVik.Desktop.AddressVerification.Batch.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PriraVik.Desktop.AddressVerification.Batch.AsyncOperations
{
    public interface ILoadBatchesAsyncOperation
    {
        ObservableCollection<BatchItem> Batches { get; set; }
        BatchItem SelectedBatch { get; set; }
        Task LoadBatches();
    }
}
