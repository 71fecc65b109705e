using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 150
    /// STAT41 Industry
    /// </summary>
    public class Stat41 : StatBase
    {
        /// <summary>
        /// Sets exception code 41; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat41()
        {
            TrackExceptionType = "41";
        }
    }
}
