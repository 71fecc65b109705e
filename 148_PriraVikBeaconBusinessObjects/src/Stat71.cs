namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 142
    /// STAT71 Industry
    /// </summary>
    public class Stat71 : StatBase
    {
        /// <summary>
        /// Sets exception code 71; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat71()
        {
            TrackExceptionType = "71";
        }
    }
}
