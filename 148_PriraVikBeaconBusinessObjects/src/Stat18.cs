using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 130
    /// STAT18 Industry
    /// </summary>
    public class Stat18 : StatBase
    {
        /// <summary>
        /// Sets exception code 18; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat18()
        {
            TrackExceptionType = "18"; 
        }
    }
}
