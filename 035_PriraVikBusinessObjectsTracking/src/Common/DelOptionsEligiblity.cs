using System;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The delivery options a tracked shipment is eligible for; the tracking engine fills no detail of it.
    /// </summary>
    [Serializable]
    public class DelOptionsEligiblity
    {
    }
}
