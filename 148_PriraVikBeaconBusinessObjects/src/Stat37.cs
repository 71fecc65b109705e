using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 149
    /// STAT37 Industry
    /// </summary>
    public class Stat37 : StatBase
    {
        /// <summary>
        /// Sets exception code 37; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat37()
        {
            TrackExceptionType = "37";
        }
    }
}
