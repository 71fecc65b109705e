using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 142
    /// STAT66 Industry
    /// </summary>
    public class Stat66 : StatBase
    {
        /// <summary>
        /// Sets exception code 66; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat66()
        {
            TrackExceptionType = "66"; 
        }
    }
}
