using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 139
    /// STAT53 Industry
    /// </summary>
    public class Stat53 : StatBase
    {
        /// <summary>
        /// Sets exception code 53; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat53()
        {
            TrackExceptionType = "53"; 
        }
    }
}
