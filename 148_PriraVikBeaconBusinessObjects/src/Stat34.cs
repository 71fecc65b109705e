using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 148
    /// STAT34 Industry
    /// </summary>
    public class Stat34 : StatBase
    {
        /// <summary>
        /// Sets exception code 34; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat34()
        {
            TrackExceptionType = "34";
        }
    }
}
