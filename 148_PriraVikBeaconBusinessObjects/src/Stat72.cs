namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 142
    /// STAT72 Industry
    /// </summary>
    public class Stat72 : StatBase
    {
        /// <summary>
        /// Sets exception code 72; TrackType 07 and the empty comment come from StatBase.
        /// </summary>
        public Stat72()
        {
            TrackExceptionType = "72";
        }
    }
}
