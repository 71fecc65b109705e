namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 143
    /// STAT73 Industry
    /// </summary>
    public class Stat73 : StatBase
    {
        /// <summary>
        /// Sets exception code 73; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat73()
        {
            TrackExceptionType = "73";
        }
    }
}
