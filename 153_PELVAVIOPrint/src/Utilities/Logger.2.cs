/*
 * Appends plain-text entries to a daily log file in a fixed subfolder of the shared logging path.
 * The constructor sets up that folder once. Each Log call works out the day's file and writes a
 * header line with the source and local time, then the optional message. Only when an exception is
 * passed does it write the exception details and the print item's fields. A footer naming the
 * folder ends the entry, and the call returns the path it wrote to.
 */
using System;
using System.IO;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Print.Utilities
{
    internal class Logger
    {
        /// <summary>
        /// Set once by the constructor; every Log call writes its file here and repeats the folder
        /// in each entry's footer.
        /// </summary>
        string _LoggingDirectory = string.Empty;

        internal Logger()
        {
            _LoggingDirectory = Path.Combine(Paths.LoggingPath, "PELVAVIOPrintDLL");
            // CreateDirectory also builds any missing parent folders, so this works even if the
            // logging root does not exist yet.
            if (!Directory.Exists(_LoggingDirectory))
            {
                Directory.CreateDirectory(_LoggingDirectory);
            }
        }

        /// <summary>
        /// obj adds only its full type name and request only its fields, and both are read only
        /// when ex is non-null; with ex null an entry is just the header, the optional message and
        /// the footer.
        /// </summary>
        internal string Log(string source, object obj, PrintItem request, Exception ex = null, string message = "")
        {
            // Two spaces separate date and time, e.g. "2024/03/05  14:07:09"; the time is local,
            // and "/" is the current culture's date separator.
            string logDateTime = DateTime.Now.ToString("yyyy/MM/dd  HH:mm:ss");
            // The file name takes the current date, so 5 March 2024 gives
            // "PELVAVIOPrintDLLLog_20240305.log" and a new file starts at midnight.
            string logFile = "PELVAVIOPrintDLLLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
            string logFilePath = Path.Combine(_LoggingDirectory, logFile);

            if (!File.Exists(logFilePath))
            {
                // The empty file is created and its handle disposed at once, so it is released
                // before the StreamWriter below opens the same path.
                using (File.Create(logFilePath)) { }
            }

            // true opens the file in append mode, so entries from repeated calls on the same day
            // build up in one file.
            StreamWriter streamWriter = new StreamWriter(logFilePath, true);
            streamWriter.WriteLine(source + " " + logDateTime);
            if (!string.IsNullOrWhiteSpace(message))
            {
                streamWriter.WriteLine("Message: " + message);
            }

            if (ex != null)
            {
                if (obj != null)
                {
                    streamWriter.WriteLine("Object Type: " + obj.GetType().FullName);
                }

                // The inner exception is written with ToString, which includes its own message and
                // stack trace, while the outer one is written field by field below.
                if (ex.InnerException != null)
                {
                    streamWriter.WriteLine("InnerException: " + ex.InnerException.ToString());
                }

                streamWriter.WriteLine("Message: " + ex.Message);
                streamWriter.WriteLine("Source: " + ex.Source);
                streamWriter.WriteLine("StackTrace: " + ex.StackTrace);
                streamWriter.WriteLine("");
                streamWriter.WriteLine("DocumentReference: " + request.DocumentReference);
                streamWriter.WriteLine("PrintItemType: " + request.PrintItemType);
                streamWriter.WriteLine("FilePath: " + request.FilePath);
                streamWriter.WriteLine("FileBaseName: " + request.FileBaseName);
                streamWriter.WriteLine("PrintItemDateTime: " + request.PrintItemDateTime);
                streamWriter.WriteLine("From: " + request.From);
                streamWriter.WriteLine("Document: " + request.DocumentType);
                streamWriter.WriteLine("Document format: " + request.DocumentFormatType);
                streamWriter.WriteLine("Manifest number: " + request.ManifestNumber);
            }

            streamWriter.WriteLine("");
            streamWriter.WriteLine("Logging Directory: " + _LoggingDirectory);
            streamWriter.WriteLine("");
            streamWriter.WriteLine("=================================================");
            // Flush and Close push buffered text to disk and release the file so the next call can
            // reopen it.
            streamWriter.Flush();
            streamWriter.Close();

            return logFilePath;
        }
    }
}
