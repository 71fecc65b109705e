/*
 * Contract for loading batch items asynchronously; callers read Batches after LoadBatches
 * completes.
 */
using PriraVik.Desktop.Rating.Batches;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface ILoadBatchesAsyncOperation
    {
        ObservableCollection<BatchItem> Batches { get; set; }
        Task LoadBatches();
    }
}
