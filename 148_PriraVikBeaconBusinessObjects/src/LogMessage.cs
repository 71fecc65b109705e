/*
 * Gathers a file name, the raw line read, a message, an error flag and the object parsed from that
 * line, and renders them as text for a logger. OutputString builds that text from the non-blank
 * parts plus an XML serialization of ParsedData. WriteLog checks the logger and then hands on that
 * text with this entry's priority, event number and trace type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Describes a log entry for a data line read from a file and the object parsed from it,
    /// and writes that entry to a logger.
    /// </summary>
    [Serializable]
    public class LogMessage
    {
        public string Message { get; set; }
        public string Line { get; set; }
        public string FileName { get; set; }
        public bool Error { get; set; }
        public ParsedDataElement ParsedData { get; set; }
        public Priority Priority { get; set; }
        public TraceEventType TraceType { get; set; }
        public int EventType { get; set; }

        /// <summary>
        /// Defaults describe a non-error informational entry with high priority and event number 1,
        /// and give it an empty ParsedDataElement so the serialization step has an object to write.
        /// </summary>
        public LogMessage()
        {
            Message = "";
            Line = "";
            FileName = "";
            Error = false;
            ParsedData = new ParsedDataElement();

            Priority = Priority.High;
            TraceType = TraceEventType.Information;
            EventType = 1;
        }

        /// <summary>
        /// Each part ends in Environment.NewLine, and the XML text is appended last. If
        /// serialization throws, the exception is swallowed and the text built so far is returned;
        /// a null ParsedData just leaves that part out.
        /// </summary>
        public string OutputString
        {
            get
            {
                string o = "";
                if (Error) o += "Error: True" + Environment.NewLine;
                if (FileName != null && FileName.Trim() != "") o += "File Name: `" + FileName + "`" + Environment.NewLine;
                if (Line != null && Line.Trim() != "") o += "Data Read: `" + Line + "`" + Environment.NewLine;
                if (Message != null && Message.Trim() != "") o += Message + Environment.NewLine;
                try
                {
                    if (ParsedData != null)
                    {
                        StringBuilder sb = new StringBuilder();
                        using (var sw = new StringWriter(sb))
                        {
                            var s = new XmlSerializer(ParsedData.GetType());
                            s.Serialize(sw, ParsedData);
                        }
                        if (sb.ToString() != "") o += "Output object: " + sb.ToString();
                    }
                }
                catch (Exception) {
                }
                return o;
            }
        }

        /// <summary>
        /// Returns without logging when the logger is null or reports logging disabled. The text
        /// sent is OutputString, passed with the string Beacon. Any exception, including one from
        /// the logger, is swallowed, so a failed write is silent.
        /// </summary>
        public void WriteLog(ILogger logger)
        {
            try { 
                if (logger == null || !logger.LoggingEnabled()) return;
                string msg = "";
                msg += "File: `" + FileName + "`" + Environment.NewLine;
                msg += "Input data: " + Line + Environment.NewLine;
                if (ParsedData == null) msg += "parsed line is null.  Object not created.";
                else
                {
                    StringBuilder sb = new StringBuilder();
                    using (var sw = new StringWriter(sb))
                    {
                        var s = new XmlSerializer(ParsedData.GetType());
                        s.Serialize(sw, ParsedData);
                    }
                    msg += "Output object: " + sb.ToString();
                }

                logger.Log(OutputString, "Beacon", Priority, EventType, TraceType);
            }
            catch (Exception) { }
        }
    }
}
