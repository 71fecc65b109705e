using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.AddressVerification.Batch.Events
{
    /// <summary>
    /// Clears the rows of the batch results grid.
    /// </summary>
    public class ClearScreenDataEvent : CompositePresentationEvent<ClearScreenDataPayload>
    {
    }

    /// <summary>
    /// Carries no data; only the event matters.
    /// </summary>
    public class ClearScreenDataPayload
    {
    }

    /// <summary>
    /// The most rows the results grid keeps for a run (null: no cap).
    /// </summary>
    public class BatchMaxRecordCount : CompositePresentationEvent<int?>
    {
    }

    /// <summary>
    /// The job ID of the run that the batch screen follows.
    /// </summary>
    public class SetBatchProcessingIDEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Published when the auto batch action starts a run from a file or watch folder.
    /// </summary>
    public class AddAutoBatchEvent : CompositePresentationEvent<string>
    {
    }
}
