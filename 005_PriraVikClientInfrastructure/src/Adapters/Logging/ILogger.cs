namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// The program's logger, resolved from the container by every module. Log writes one entry
    /// under a category (a module's log name); LoggingEnabled tells whether logging is switched on;
    /// ReloadSettings reads the log settings again.
    /// </summary>
    public interface ILogger
    {
        void Log(string message, string category = "General", Priority priority = Priority.Normal, int eventId = 1, TraceEventType severity = TraceEventType.Information);
        bool LoggingEnabled();
        void ReloadSettings(string settingsPath);
    }
}
