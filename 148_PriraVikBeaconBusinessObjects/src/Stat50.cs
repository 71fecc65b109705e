using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary> 
    /// Description:          Tracking string clerded from page 149
    /// STAT50 Industry
    /// </summary>
    public class Stat50 : StatBase
    {
        /// <summary>
        /// Sets exception code 50; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat50()
        { 
            TrackExceptionType = "50";
        }
    }
}
