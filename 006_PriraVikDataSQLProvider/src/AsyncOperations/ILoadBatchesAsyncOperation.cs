/*
 * Contract for filling an observable list of batch items asynchronously and tracking the currently
 * selected batch.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using PriraVik.Data.SQLProvider.Models;

namespace PriraVik.Data.SQLProvider.AsyncOperations
{
    public interface ILoadBatchesAsyncOperation
    {
        ObservableCollection<BatchItem> Batches { get; set; }

        BatchItem SelectedBatch { get; set; }

        Task LoadBatches();
    }
}
