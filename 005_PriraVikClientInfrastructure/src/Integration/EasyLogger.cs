/*
 * Wraps an ILogger so callers can log in one call. Each overload passes the message with the fixed
 * string "Link" and 0, and does nothing when the logger is null or its LoggingEnabled() returns
 * false.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class EasyLogger
    {
        public EasyLogger(ILogger logger)
        {
            _logger = logger;
        }

        private ILogger _logger;

        public void LogMessage(string message)
        {
            if( (_logger != null) && (_logger.LoggingEnabled() ))
            {
                _logger.Log(message, "Link", Priority.Low, 0, TraceEventType.Information);
            }
        }

        public void LogMessage(string message, TraceEventType traceType)
        {
            if ((_logger != null) && (_logger.LoggingEnabled()))
            {
                _logger.Log(message, "Link", Priority.Low, 0, traceType);
            }
        }

        /// <summary>
        /// This is the only overload that lets the caller choose the priority; the other two always
        /// pass Priority.Low, and the first one also fixes the trace type at Information.
        /// </summary>
        public void LogMessage(string message, TraceEventType traceType, Priority priority)
        {
            if ((_logger != null) && (_logger.LoggingEnabled()))
            {
                _logger.Log(message, "Link", priority, 0, traceType);
            }
        }
    }
}
