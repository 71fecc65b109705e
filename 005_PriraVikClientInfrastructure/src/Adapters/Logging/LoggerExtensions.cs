namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// Log under the argument names that callers pass by name: ModuleName is the category and
    /// ErrorNumber the event id.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void Log(this ILogger logger, string message, Priority Priority, string ModuleName, int ErrorNumber, TraceEventType TraceEventType)
        {
            logger.Log(message, ModuleName, Priority, ErrorNumber, TraceEventType);
        }

        /// <summary>
        /// An error entry with no event id, as 138 and 152 log caught exceptions.
        /// </summary>
        public static void Log(this ILogger logger, string message, string category, Priority priority)
        {
            logger.Log(message, category, priority, 0, TraceEventType.Error);
        }
    }
}
