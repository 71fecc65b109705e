using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 134
    /// STAT65 Industry
    /// </summary>
    public class Stat65 : StatBase
    {
        /// <summary>
        /// Sets exception code 65; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat65()
        {
            TrackExceptionType = "65";
        }
    }
}
