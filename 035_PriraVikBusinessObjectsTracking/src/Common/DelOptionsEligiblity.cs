using System;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The delivery options a tracked shipment is eligible for: the tracking engine sets "Yes", "No"
    /// or "Possibly" for each option the carrier reports.
    /// </summary>
    [Serializable]
    public class DelOptionsEligiblity
    {
        public string INDIRECT_SIGNATURE_RELEASE { get; set; }
        public string REDIRECT_TO_HOLD_AT_LOCATION { get; set; }
        public string REROUTE { get; set; }
        public string RESCHEDULE { get; set; }
    }
}
