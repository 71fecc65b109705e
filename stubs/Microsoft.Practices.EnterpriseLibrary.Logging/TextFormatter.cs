// Stand-in for Enterprise Library Logging's text formatter, written from the program's callers
// (the message templates of the program's log settings, whose tokens PriraVik.Logging's
// FormatTokens lists): turns an entry into text by filling the template's tokens. {timestamp}
// prints the entry's UTC time; {timestamp(FORMAT)} formats it, and {timestamp(local:FORMAT)}
// formats it in local time.
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    public class TextFormatter : ILogFormatter
    {
        private static readonly Regex Token = new Regex(@"\{(\w+)(?:\((.*?)\))?\}");

        public TextFormatter(string template)
        {
            Template = template ?? "";
        }

        public string Template { get; }

        public string Format(LogEntry log)
        {
            return Token.Replace(Template, m => Value(log, m.Groups[1].Value, m.Groups[2].Success ? m.Groups[2].Value : null) ?? m.Value);
        }

        private static string Value(LogEntry log, string token, string argument)
        {
            switch (token)
            {
                case "message": return log.Message;
                case "category": return string.Join(", ", log.Categories);
                case "priority": return log.Priority.ToString();
                case "eventid": return log.EventId.ToString();
                case "severity": return log.Severity.ToString();
                case "title": return log.Title;
                case "timestamp": return Timestamp(log.TimeStamp, argument);
                case "machine": return log.MachineName;
                case "localMachine": return Environment.MachineName;
                case "appDomain": return log.AppDomainName;
                case "localAppDomain": return AppDomain.CurrentDomain.FriendlyName;
                case "processId": return log.ProcessId;
                case "localProcessId": using (var p = Process.GetCurrentProcess()) return p.Id.ToString();
                case "processName": return log.ProcessName;
                case "localProcessName": using (var p = Process.GetCurrentProcess()) return p.ProcessName;
                case "threadName": return log.ManagedThreadName;
                case "win32ThreadId": return log.Win32ThreadId;
                case "newline": return Environment.NewLine;
                case "tab": return "\t";
                default: return null;
            }
        }

        private static string Timestamp(DateTime utc, string format)
        {
            if (string.IsNullOrEmpty(format)) return utc.ToString();
            if (format.StartsWith("local:", StringComparison.Ordinal)) return utc.ToLocalTime().ToString(format.Substring(6));
            return utc.ToString(format);
        }
    }
}
