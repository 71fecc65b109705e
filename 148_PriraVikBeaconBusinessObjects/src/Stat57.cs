using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 139
    /// STAT57 Industry
    /// </summary>
    public class Stat57 : StatBase
    {
        /// <summary>
        /// Sets exception code 57; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat57()
        {
            TrackExceptionType = "57";
        }
    }
}
