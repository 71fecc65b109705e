using System;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Additional Info for a batch event
    /// </summary>
    [Serializable()]
    public class BatchAdditionalInformation
    {
    }
}
