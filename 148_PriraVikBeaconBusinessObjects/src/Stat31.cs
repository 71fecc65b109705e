using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 147
    /// STAT31 Industry
    /// </summary>
    public class Stat31 : StatBase
    {
        /// <summary>
        /// Sets exception code 31; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat31()
        {
            TrackExceptionType = "31";
        }
    }
}
