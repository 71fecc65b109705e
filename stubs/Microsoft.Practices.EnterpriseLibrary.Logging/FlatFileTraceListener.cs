// Stand-in for Enterprise Library Logging's flat file listener, written from the program's
// callers (the FlatFile listener of the program's log settings): appends each entry, formatted and
// framed by the header and footer lines, to a text file, creating its folder if needed.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public class FlatFileTraceListener : TraceListener
    {
        private StreamWriter _writer;

        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
        {
            FileName = Path.GetFullPath(fileName);
            Header = header;
            Footer = footer;
            Formatter = formatter;
        }

        public string FileName { get; }

        public string Header { get; }

        public string Footer { get; }

        public ILogFormatter Formatter { get; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            var entry = data as LogEntry;
            string text = entry != null && Formatter != null ? Formatter.Format(entry) : Convert.ToString(data);
            BeforeWrite();
            if (!string.IsNullOrEmpty(Header)) WriteLine(Header);
            WriteLine(text);
            if (!string.IsNullOrEmpty(Footer)) WriteLine(Footer);
        }

        /// <summary>Lets a subclass act (roll the file) before an entry is written.</summary>
        protected virtual void BeforeWrite() { }

        public override void Write(string message) => Writer.Write(message);

        public override void WriteLine(string message) => Writer.WriteLine(message);

        public override void Flush() => _writer?.Flush();

        public override void Close()
        {
            CloseFile();
            base.Close();
        }

        protected void CloseFile()
        {
            _writer?.Dispose();
            _writer = null;
        }

        protected StreamWriter Writer
        {
            get
            {
                if (_writer == null)
                {
                    string folder = Path.GetDirectoryName(FileName);
                    if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                    var stream = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    _writer = new StreamWriter(stream, new UTF8Encoding(false));
                }
                return _writer;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseFile();
            base.Dispose(disposing);
        }
    }
}
