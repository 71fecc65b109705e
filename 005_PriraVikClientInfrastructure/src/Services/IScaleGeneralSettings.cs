/*
 * Holds the scale polling interval, settable in seconds and readable in milliseconds.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IScaleGeneralSettings
    {
        int ScalePollTimeInSeconds { get; set; }
        /// <summary>
        /// Has no setter, so the seconds property is the only writable form of the interval.
        /// </summary>
        int ScalePollTimeInMilliseconds { get; }
    }
}
