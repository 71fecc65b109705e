using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 135
    /// STAT56 Industry
    /// </summary>
    public class Stat56 : StatBase
    {
        /// <summary>
        /// Sets exception code 56; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat56()
        {
            TrackExceptionType = "56";
        }
    }
}
