/*
 * Prism event pairing a scan upload reply with the imported record it answers; both members start
 * null.
 */
using PriraVik.Beacon.BusinessObjects;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Beacon.GUI.Events
{
    public class UpdateScanEvent : CompositePresentationEvent<UpdateScan>
    {

    }

    public class UpdateScan
    {
        public UploadScanReply Reply { get; set; }
        public ImportedRecord Record { get; set; }
    }
}
