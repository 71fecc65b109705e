using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 148
    /// STAT33 Industry
    /// </summary>
    public class Stat33 : StatBase
    {
        /// <summary>
        /// Sets exception code 33; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat33()
        {
            TrackExceptionType = "33";
        }
    }
}
