// Stand-in for Enterprise Library Logging's LoggingConfiguration, LogSource and LogWriter, written
// from the program's callers: the logging adapter builds a configuration from the program's log
// settings (one log source a category, with its lowest severity, auto-flush and listeners, plus
// the filters), and the writer sends each entry that passes the filters to the listeners of its
// categories' sources whose level lets its severity through.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogSource
    {
        public LogSource(string name, IEnumerable<TraceListener> listeners, SourceLevels level, bool autoFlush)
        {
            Name = name;
            Listeners = new List<TraceListener>(listeners);
            Level = level;
            AutoFlush = autoFlush;
        }

        public string Name { get; }

        public List<TraceListener> Listeners { get; }

        public SourceLevels Level { get; set; }

        public bool AutoFlush { get; set; }
    }

    public class LoggingConfiguration
    {
        public LoggingConfiguration()
        {
            IsLoggingEnabled = true;
            Filters = new List<ILogFilter>();
            LogSources = new Dictionary<string, LogSource>(StringComparer.OrdinalIgnoreCase);
        }

        public bool IsLoggingEnabled { get; set; }

        public ICollection<ILogFilter> Filters { get; }

        public IDictionary<string, LogSource> LogSources { get; }

        public LogSource AddLogSource(string name, SourceLevels level, bool autoFlush, params TraceListener[] listeners)
        {
            var source = new LogSource(name, listeners, level, autoFlush);
            LogSources[name] = source;
            return source;
        }
    }

    public class LogWriter : IDisposable
    {
        private readonly object _sync = new object();
        private readonly LoggingConfiguration _configuration;

        public LogWriter(LoggingConfiguration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public bool IsLoggingEnabled() => _configuration.IsLoggingEnabled;

        public void Write(LogEntry log)
        {
            if (log == null || !_configuration.IsLoggingEnabled) return;
            foreach (var filter in _configuration.Filters)
            {
                if (!filter.Filter(log)) return;
            }

            lock (_sync)
            {
                var cache = new TraceEventCache();
                var written = new HashSet<TraceListener>();
                foreach (string category in log.Categories)
                {
                    LogSource source;
                    if (!_configuration.LogSources.TryGetValue(category, out source)) continue;
                    if (((int)source.Level & (int)log.Severity) == 0) continue;
                    foreach (var listener in source.Listeners)
                    {
                        // An entry in two categories that share a listener is written to it once.
                        if (!written.Add(listener)) continue;
                        listener.TraceData(cache, source.Name, log.Severity, log.EventId, log);
                        if (source.AutoFlush) listener.Flush();
                    }
                }
            }
        }

        /// <summary>Flushes and closes every listener, releasing its file.</summary>
        public void Dispose()
        {
            lock (_sync)
            {
                foreach (var source in _configuration.LogSources.Values)
                {
                    foreach (var listener in source.Listeners)
                    {
                        listener.Flush();
                        listener.Close();
                    }
                }
            }
        }
    }
}
