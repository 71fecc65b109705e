namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 150
    /// STAT44 Industry
    /// </summary>
    public class Stat44 : StatBase
    {
        /// <summary>
        /// Sets exception code 44; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat44()
        {
            TrackExceptionType = "44";
        }
    }
}
