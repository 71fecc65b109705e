using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 136
    /// STAT67 Industry
    /// </summary>
    public class Stat67 : StatBase
    {
        /// <summary>
        /// Sets exception code 67; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat67()
        {
            TrackExceptionType = "67";
        }
    }
}
