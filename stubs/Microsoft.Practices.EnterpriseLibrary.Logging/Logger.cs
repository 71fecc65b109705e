// Stand-in for Enterprise Library Logging's static Logger, written from the program's callers: the
// process-wide LogWriter that the logging adapter sets from the program's log settings, and the
// entries written through it.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        private static readonly object Sync = new object();
        private static LogWriter _writer;

        /// <summary>The writer set by SetLogWriter; reading it before then throws.</summary>
        public static LogWriter Writer
        {
            get
            {
                lock (Sync)
                {
                    if (_writer == null) throw new InvalidOperationException("The LogWriter has not been set for the Logger static class. Set it invoking the Logger.SetLogWriter method.");
                    return _writer;
                }
            }
        }

        /// <summary>
        /// Makes writer the one that Write uses. With throwIfSet, a second call without Reset throws;
        /// without it, the earlier writer is replaced and disposed, closing its files.
        /// </summary>
        public static void SetLogWriter(LogWriter writer, bool throwIfSet = true)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            LogWriter old;
            lock (Sync)
            {
                if (_writer != null && throwIfSet) throw new InvalidOperationException("The LogWriter is already set.");
                old = _writer;
                _writer = writer;
            }
            if (old != null && !ReferenceEquals(old, writer)) old.Dispose();
        }

        /// <summary>Disposes the current writer, closing its files, and leaves none set.</summary>
        public static void Reset()
        {
            LogWriter old;
            lock (Sync)
            {
                old = _writer;
                _writer = null;
            }
            if (old != null) old.Dispose();
        }

        public static bool IsLoggingEnabled() => Writer.IsLoggingEnabled();

        public static void Write(LogEntry log) => Writer.Write(log);

        public static void Write(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            Writer.Write(new LogEntry(message, category, priority, eventId, severity, ""));
        }
    }
}
