using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class VersionId
    {
        public int Intermediate { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public string ServiceId { get; set; }
    }
}
