// Stand-in for Enterprise Library Logging's LogEntry, written from the program's callers (its
// ILogger.Log(message, category, priority, id, severity)): one log message, its categories and
// the facts about where it was written that the formatter can print.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Message = "";
            Title = "";
            Categories = new List<string>();
            Priority = -1;
            Severity = TraceEventType.Information;
            TimeStamp = DateTime.UtcNow;
            MachineName = Environment.MachineName;
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            using (var process = Process.GetCurrentProcess())
            {
                ProcessId = process.Id.ToString();
                ProcessName = process.ProcessName;
            }
            ManagedThreadName = Thread.CurrentThread.Name ?? "";
            Win32ThreadId = AppDomain.GetCurrentThreadId().ToString();
        }

        public LogEntry(object message, string category, int priority, int eventId, TraceEventType severity, string title) : this()
        {
            Message = message == null ? "" : message.ToString();
            if (category != null) Categories.Add(category);
            Priority = priority;
            EventId = eventId;
            Severity = severity;
            Title = title ?? "";
        }

        public string Message { get; set; }

        public ICollection<string> Categories { get; set; }

        public int Priority { get; set; }

        public int EventId { get; set; }

        public TraceEventType Severity { get; set; }

        public string Title { get; set; }

        /// <summary>When the entry was made, in UTC.</summary>
        public DateTime TimeStamp { get; set; }

        public string MachineName { get; set; }

        public string AppDomainName { get; set; }

        public string ProcessId { get; set; }

        public string ProcessName { get; set; }

        public string ManagedThreadName { get; set; }

        public string Win32ThreadId { get; set; }

        public override string ToString() => Message;
    }
}
