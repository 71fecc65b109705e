using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 135
    /// STAT55 Industry
    /// </summary>
    public class Stat55 : StatBase
    {
        /// <summary>
        /// Sets exception code 55; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat55()
        {
            TrackExceptionType = "55"; 
        }
    }
}
