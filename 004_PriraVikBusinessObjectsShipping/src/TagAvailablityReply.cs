using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply of IReturnTag.Availability.
    /// </summary>
    [Serializable]
    public class TagAvailablityReply
    {
    }
}
