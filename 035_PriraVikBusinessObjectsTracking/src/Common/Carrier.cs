using System;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The carrier of a tracked shipment; the tracking engine fills no detail of it.
    /// </summary>
    [Serializable]
    public class Carrier
    {
    }
}
