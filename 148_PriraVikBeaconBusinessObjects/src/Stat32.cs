using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 147
    /// STAT32 Industry
    /// </summary>
    public class Stat32 : StatBase
    {
        /// <summary>
        /// Sets exception code 32; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat32()
        {
            TrackExceptionType = "32";
        }
    }
}
