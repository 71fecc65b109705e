using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Events
{
    /// <summary>
    /// Progress of a running batch: rows processed, rows left and seconds per row.
    /// </summary>
    public class UpdateCountEvent : CompositePresentationEvent<UpdateCount>
    {
    }

    public class UpdateCount
    {
        public double AverageSpeed { get; set; }
        public int Records { get; set; }
        public int Processed { get; set; }

        public int Remaining
        {
            get { return Records - Processed < 0 ? 0 : Records - Processed; }
        }
    }

    /// <summary>
    /// Occurs when the screen data is to be cleared.
    /// </summary>
    public class ClearScreenDataEvent : CompositePresentationEvent<ClearScreenDataPayload>
    {
    }

    /// <summary>
    /// Carries no data. Only the event itself matters.
    /// </summary>
    public class ClearScreenDataPayload
    {
    }
}

namespace PriraVik.Desktop.ReturnTechnology.Batch.Events
{
    /// <summary>
    /// The most records a batch may hold (null: no limit).
    /// </summary>
    public class BatchMaxRecordCount : CompositePresentationEvent<int?>
    {
    }

    /// <summary>
    /// The ID of the batch being processed.
    /// </summary>
    public class SetBatchProcessingIDEvent : CompositePresentationEvent<string>
    {
    }
}
