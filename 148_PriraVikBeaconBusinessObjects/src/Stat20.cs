using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{ 
    /// <summary>
    /// Description:          Tracking string clerded from page 129
    /// STAT20 Industry
    /// </summary>
    public class Stat20 : StatBase
    { 
        /// <summary>
        /// Sets exception code 20; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat20()
        {
            TrackExceptionType = "20";
        }
    }
}
