/*
 * Provides the logger name as a compile-time string constant.
 */
namespace PriraVik.Beacon.BusinessObjects.Models
{
    public static class LoggerName
    {
        public const string NAME = "Beacon";
    }
}
