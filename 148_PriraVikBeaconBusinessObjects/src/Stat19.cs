using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{  
    /// <summary>
    /// Description:          Tracking string clerded from page 131
    /// STAT19 Industry
    /// </summary>
    public class Stat19 : StatBase
    { 
        /// <summary>
        /// Sets exception code 19; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat19()
        {
            TrackExceptionType = "19"; 
        }
    }
}
