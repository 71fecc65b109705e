namespace PriraVik.Desktop.ReturnTechnology.Batch.AsyncOperations
{
    using System.Threading.Tasks;
    using PriraVik.BusinessObjects.ReturnsTechnology.Models;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Message is not part of this contract, so code using only this interface cannot see load
    /// failures.
    /// </summary>
    public interface ILoadBatchesAsyncOperation
    {
        /// <summary>
        /// Gets or sets the batches.
        /// </summary>
        /// <value>
        ///The batches.
        /// </value>
        ObservableCollection<BatchItem> Batches
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the selected batch.
        /// </summary>
        /// <value>
        ///The selected batch.
        /// </value>
        BatchItem SelectedBatch
        {
            get;
            set;
        }

        /// <summary>
        /// Loads the batches.
        /// </summary>
        /// <returns></returns>
        Task LoadBatches();
    }
}
