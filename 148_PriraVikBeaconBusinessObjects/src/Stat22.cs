using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 147
    /// STAT22 Industry
    /// </summary>
    public class Stat22 : StatBase
    {
        /// <summary>
        /// Sets exception code 22; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat22()
        {
            TrackExceptionType = "22"; 
        }
    }
}
