using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.Prism.Logging;
using PriraVik.Logging;
using EntLibCategoryFilter = Microsoft.Practices.EnterpriseLibrary.Logging.Filters.CategoryFilter;
using EntLibPriorityFilter = Microsoft.Practices.EnterpriseLibrary.Logging.Filters.PriorityFilter;
using PrismCategory = Microsoft.Practices.Prism.Logging.Category;
using PrismPriority = Microsoft.Practices.Prism.Logging.Priority;

namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// The program's logger: writes entries through Enterprise Library Logging, set up from the
    /// log settings (LogSettings.XML in the settings folder). Each event category of the settings
    /// is a log source with its own file; the settings' filters (logging on/off, categories,
    /// priorities) decide which entries are written. It is also Prism's logger.
    /// </summary>
    public class EnterpriseLibraryLoggerAdapter : ILogger, ILoggerFacade
    {
        private readonly object _lock = new object();
        private bool _enabled;

        public EnterpriseLibraryLoggerAdapter()
        {
            ReloadSettings("");
        }

        /// <summary>
        /// Reads the log settings from the given folder, or from the settings folder when empty,
        /// and builds a new log writer from them; the previous writer is closed.
        /// </summary>
        public void ReloadSettings(string settingsPath)
        {
            lock (_lock)
            {
                string folder = string.IsNullOrEmpty(settingsPath) ? Paths.SettingsPath : settingsPath;
                var settings = new LogSettings();
                settings.Load(folder);

                var config = new LoggingConfiguration();
                config.IsLoggingEnabled = settings.LoggingFilters == null || settings.LoggingFilters.AllLoggingEnabled;
                if (settings.CategoryFilters != null && settings.CategoryFilters.Categories != null && settings.CategoryFilters.Categories.Count > 0)
                {
                    var mode = settings.CategoryFilters.FilterMode == PriraVik.Logging.CategoryFilterMode.AllowAllExceptDenied
                        ? Microsoft.Practices.EnterpriseLibrary.Logging.Filters.CategoryFilterMode.AllowAllExceptDenied
                        : Microsoft.Practices.EnterpriseLibrary.Logging.Filters.CategoryFilterMode.DenyAllExceptAllowed;
                    config.Filters.Add(new EntLibCategoryFilter("Category", settings.CategoryFilters.Categories, mode));
                }
                if (settings.PriorityFilters != null && settings.PriorityFilters.Enabled)
                {
                    config.Filters.Add(new EntLibPriorityFilter("Priority", settings.PriorityFilters.MinPriority, settings.PriorityFilters.MaxPriority));
                }
                foreach (EventCategory category in settings.Events ?? new List<EventCategory>())
                {
                    TraceListener listener = CreateListener(category.Listener);
                    var listeners = listener == null ? new TraceListener[0] : new[] { listener };
                    config.AddLogSource(category.Name, ToSourceLevels(category.MinimumSeverity), category.AutoFlush, listeners);
                }
                _enabled = config.IsLoggingEnabled;
                Logger.SetLogWriter(new LogWriter(config), false);
            }
        }

        public bool LoggingEnabled()
        {
            return _enabled;
        }

        public void Log(string message, string category = "General", Priority priority = Priority.Normal, int eventId = 1, TraceEventType severity = TraceEventType.Information)
        {
            TraceEventType eventType = severity;
            if (!_enabled) return;
            lock (_lock)
            {
                var entry = new LogEntry(message, category, (int)priority, eventId, (System.Diagnostics.TraceEventType)(int)eventType, category);
                Logger.Write(entry);
            }
        }

        /// <summary>
        /// Prism's log calls (module loading) go to the "Startup" category.
        /// </summary>
        public void Log(string message, PrismCategory category, PrismPriority priority)
        {
            TraceEventType type = TraceEventType.Information;
            if (category == PrismCategory.Exception) type = TraceEventType.Error;
            else if (category == PrismCategory.Warn) type = TraceEventType.Warning;
            else if (category == PrismCategory.Debug) type = TraceEventType.Verbose;
            Priority p = priority == PrismPriority.High ? Priority.High : priority == PrismPriority.Medium ? Priority.Medium : priority == PrismPriority.Low ? Priority.Low : Priority.None;
            Log(message, "Startup", p, 0, type);
        }

        private static TraceListener CreateListener(Listener listener)
        {
            if (listener == null) return null;
            var formatter = new TextFormatter(string.IsNullOrEmpty(listener.MessageFormat) ? FormatTokens.DefaultTemplate : listener.MessageFormat);
            switch (listener.ListenerType)
            {
                case ListenerTypes.FlatFile:
                    if (listener.FlatFileData == null) return null;
                    return new FlatFileTraceListener(LogFile(listener.FlatFileData.FileName), listener.FlatFileData.MessageHeader, listener.FlatFileData.MessageFooter, formatter);
                case ListenerTypes.RollingFlatFile:
                    var file = listener.FlatFileData != null ? listener.FlatFileData.FileName : listener.Name + ".log";
                    var rolling = listener.RollingFlatFileData ?? new RollingFlatFileListener();
                    return new RollingFlatFileTraceListener(LogFile(file), listener.FlatFileData?.MessageHeader, listener.FlatFileData?.MessageFooter, formatter,
                        rolling.RollSizeKb, listener.TimeStampPattern, RollFileExistsBehavior.Increment,
                        (Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners.RollInterval)(int)rolling.RollingInterval, rolling.MaxArchivedFiles);
                default:
                    // The Windows event log and XML listeners have no host here.
                    return null;
            }
        }

        private static string LogFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) fileName = "Log.log";
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(Paths.LoggingPath, fileName);
        }

        private static SourceLevels ToSourceLevels(Severity severity)
        {
            switch (severity)
            {
                case Severity.All: return SourceLevels.All;
                case Severity.Off: return SourceLevels.Off;
                case Severity.Critcal: return SourceLevels.Critical;
                case Severity.Error: return SourceLevels.Error;
                case Severity.Warning: return SourceLevels.Warning;
                case Severity.Information: return SourceLevels.Information;
                case Severity.Verbose: return SourceLevels.Verbose;
                default: return SourceLevels.ActivityTracing;
            }
        }
    }
}
