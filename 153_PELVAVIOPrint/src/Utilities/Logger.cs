/*
 * Appends a plain-text entry to a per-day log file in a "PELVAVIOPrintDLL" folder under
 * Paths.LoggingPath, and returns that file's path. The constructor builds and creates the folder
 * once, and Log then opens the file for the current date. Each entry has a header line with the
 * source and timestamp, an optional message, exception and print-item details when an exception is
 * given, and a closing separator.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
using PELVAVIO.Shipping.BusinessObjects.Print;

namespace PELVAVIO.Print.Utilities
{
    internal class Logger
    {
        string _LoggingDirectory = string.Empty;

        internal Logger()
        {
            // The folder is created here and not in Log, so Log relies on it still existing for
            // the life of the instance.
            _LoggingDirectory = Path.Combine(Paths.LoggingPath, "PELVAVIOPrintDLL");
            if (!Directory.Exists(_LoggingDirectory))
                Directory.CreateDirectory(_LoggingDirectory);
        }

        internal string Log(string source, object obj, PrintItem request, Exception ex = null, string message = "")
        {

            string logEntryDateTime = DateTime.Now.ToString("yyyy/MM/dd  HH:mm:ss");

            // Log file name based on PELVAVIOPrintDLLLog_yyyyMMdd.log
            string logFileName = "PELVAVIOPrintDLLLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log";

            // The yyyyMMdd part of the name makes every call on the same calendar day append to
            // one file, and the next day starts a new one.
            string completeLoggingPath = Path.Combine(_LoggingDirectory, logFileName);

            if (!File.Exists(completeLoggingPath))
            {
                using (File.Create(completeLoggingPath))
                { }
            }

            // Append mode keeps the entries already written to today's file.
            StreamWriter logFile = new StreamWriter(completeLoggingPath, true);

            logFile.WriteLine(source + " " + logEntryDateTime);

            if (!string.IsNullOrWhiteSpace(message))
                logFile.WriteLine("Message: " + message);

            // The object type and the PrintItem fields are written only with an exception, and
            // request is dereferenced there without a check, so callers passing ex must also pass
            // a non-null request.
            if (ex != null)
            {
                if (obj != null)
                    logFile.WriteLine("Object Type: " + obj.GetType().FullName);

                if (ex.InnerException != null)
                    logFile.WriteLine("InnerException: " + ex.InnerException.ToString());

                logFile.WriteLine("Message: " + ex.Message);
                logFile.WriteLine("Source: " + ex.Source);
                logFile.WriteLine("StackTrace: " + ex.StackTrace);

                logFile.WriteLine("");

                logFile.WriteLine("DocumentReference: " + request.DocumentReference);
                logFile.WriteLine("PrintItemType: " + request.PrintItemType.ToString());
                logFile.WriteLine("FilePath: " + request.FilePath);
                logFile.WriteLine("FileBaseName: " + request.FileBaseName);
                logFile.WriteLine("PrintItemDateTime: " + request.PrintItemDateTime.ToString());
                logFile.WriteLine("From: " + request.From);
                logFile.WriteLine("Document: " + request.DocumentType.ToString());
                logFile.WriteLine("Document format: " + request.DocumentFormatType.ToString());
                logFile.WriteLine("Manifest number: " + request.ManifestNumber);
            }

            logFile.WriteLine("");
            logFile.WriteLine("Logging Directory: " + _LoggingDirectory);
            logFile.WriteLine("");
            logFile.WriteLine("=================================================");
            logFile.Flush();
            logFile.Close();

            // The path is returned so the caller can point users at the file that holds this
            // entry.
            return completeLoggingPath;
        }

    }
}
