using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Tracking.PELVAVIO;

namespace PriraVik.Desktop.Tracking.Events
{
    /// <summary>
    /// Asks the tracking view to add a batch results column.
    /// </summary>
    public class AddBatchColumnEvent : CompositePresentationEvent<AddColumnPayload>
    {
    }

    public class AddColumnPayload
    {
        public string Header { get; set; }
        public string BindingPath { get; set; }
        public int Index { get; set; }
    }

    /// <summary>
    /// Asks the tracking view to remove the batch results column with this header.
    /// </summary>
    public class RemoveBatchColumnEvent : CompositePresentationEvent<RemoveColumnPayload>
    {
    }

    public class RemoveColumnPayload
    {
        public string Header { get; set; }
    }

    /// <summary>
    /// The tracking profile's SPOD settings, sent to HandleTrackEvent when the profile changes.
    /// </summary>
    public class ProfileChangedEvent : CompositePresentationEvent<ProfileChangedEventPayload>
    {
    }

    public class ProfileChangedEventPayload
    {
        public string SPODDownloadPath { get; set; }
        public bool SingleFileSPODs { get; set; }
    }

    /// <summary>
    /// The last PELVAVIO search, kept by HandleTrackEvent.
    /// </summary>
    public class PELVAVIOSearchRequestEvent : CompositePresentationEvent<PELVAVIOSearchRequestPayload>
    {
    }

    public class PELVAVIOSearchRequestPayload
    {
        public TrackRequest PELVAVIOSearchRequest { get; set; }
        public PELVAVIOTrackingType PELVAVIOSearchType { get; set; }
    }

    /// <summary>
    /// The PELVAVIO settings popup's merged settings.
    /// </summary>
    public class PELVAVIOSubmitSettingsEvent : CompositePresentationEvent<PELVAVIORequestSettings>
    {
    }

    /// <summary>
    /// The columns chosen for a SPOD download (null: non-freight).
    /// </summary>
    public class ChooseSPODEvent : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Published when the tracking link action starts a run from a file or watch folder.
    /// </summary>
    public class AddAutoBatchEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// The job ID of the run that the tracking screen follows.
    /// </summary>
    public class SetBatchProcessingIDEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// The most rows the results grid keeps for a run (null: no cap).
    /// </summary>
    public class BatchMaxRecordCount : CompositePresentationEvent<int?>
    {
    }
}
