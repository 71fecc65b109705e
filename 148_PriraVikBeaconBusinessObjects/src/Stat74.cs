namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 143
    /// STAT74 Industry
    /// </summary>
    public class Stat74 : StatBase
    {
        /// <summary>
        /// Sets exception code 74; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat74()
        {
            TrackExceptionType = "74";
        }
    }
}
