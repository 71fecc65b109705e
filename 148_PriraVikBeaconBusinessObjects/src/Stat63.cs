namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 142
    /// STAT63 Industry
    /// </summary>
    public class Stat63 : StatBase
    {
        /// <summary>
        /// Sets exception code 63; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat63()
        {
            TrackExceptionType = "63";
        }
    }
}
