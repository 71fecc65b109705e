using System;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The notifications a tracked shipment offers; the tracking engine fills no detail of it.
    /// </summary>
    [Serializable]
    public class AvailableNotificationTypes
    {
    }
}
