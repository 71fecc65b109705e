using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A request to IReturnTag.Availability for the return tag pickups a location offers.
    /// </summary>
    [Serializable]
    public class TagAvailabilityRequest
    {
    }
}
