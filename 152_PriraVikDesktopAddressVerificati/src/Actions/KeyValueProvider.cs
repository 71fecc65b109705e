/*
 * Flag the auto-batch action resolves from the container: it is set while a run is active and
 * cleared when the run completes.
 */
namespace PriraVik.Desktop.AddressVerification.Batch.Actions
{
    public class BatchProcessingFlag: IBatchProcessingFlag
    {
        public bool ProcessingAddresses { get; set; }
        public BatchProcessingFlag()
        {
            ProcessingAddresses = false;
        }
    }

    public interface IBatchProcessingFlag
    {
        bool ProcessingAddresses { get; set; }
    }


}
