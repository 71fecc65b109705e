/*
 * Writes timestamped lines to a daily text log under Paths.LoggingPath and deletes its own log
 * files once they pass the retention period. Each write first checks whether the calendar day has
 * changed and runs cleanup on a new day, then opens the day's file in append mode, writes one line
 * and closes it. If writing fails, the error goes to the application logger when that logger is
 * enabled; other failures are swallowed.
 */
using System;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.IO;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
   public class EndOfDayLogger : IEndOfDayLogger
    {
       private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _logger;

        /// <summary>
        /// Holds midnight of the last day seen. It starts at DateTime.MinValue, so the first
        /// SetLogDate call runs cleanup.
        /// </summary>
        private DateTime _LogDate;
        private const string LoggingFileNameStart = "PELVAVIOEndOfDayLog_";
        /// <summary>
        /// CleanUpFiles deletes files created more than this many days ago.
        /// </summary>
        private int _MaxNumberOfLogDays = 15;
        public EndOfDayLogger(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _logger = logger;
            // Cleanup runs here and again in SetLogDate, because the first date check sees a new
            // day.
            CleanUpFiles();
            SetLogDate();
        }

        private void SetLogDate()
        {
            DateTime n = DateTime.Now;
            DateTime nDay = new DateTime(n.Year, n.Month, n.Day);
            if (nDay > _LogDate)
            {
                CleanUpFiles();
            }
            _LogDate = nDay;
        }

        


        /// <summary>
        /// Full Path File Name
        /// </summary>
        private string FileName
        {
            get
            {
                // The name is rebuilt from the current date on each access, giving one file per
                // day named PELVAVIOEndOfDayLog_yyyyMMdd.txt.
                string f = LoggingFileNameStart + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                f = Path.Combine(Paths.LoggingPath, f);
                return f;
            }
            
        }

        private void CleanUpFiles()
        {
            try
            {
                string[] files = Directory.GetFiles(Paths.LoggingPath, LoggingFileNameStart + "*");
                DateTime keepDate = DateTime.Now.AddDays(-1 * _MaxNumberOfLogDays);
                foreach (string f in files)
                {
                    
                    // Age is judged by file creation time, not by the date in the name. A file
                    // that fails to delete is skipped.
                    if (File.GetCreationTime(f) < keepDate) TryDeleteFile(f);
                }
            }
            catch (Exception ex)
            {
            
            }
        }



       //Public
       #region Public Methods
        public void Log(Exception ex)
        {
            if (ex == null) return;
            string m = FormatException(ex);
            WriteLog(m, TraceEventType.Error,Priority.High,435);
        }

        public string FormatException(Exception ex)
        {
            if (ex == null) return "";
            string m = ex.Message;
            // Messages of the whole inner-exception chain are joined with "; ", so an outer "A"
            // wrapping "B" gives "A; B".
            if (ex.InnerException != null) m += "; " + FormatException(ex.InnerException);
            return m;
        }

        public void Log(string message)
        {
            WriteLog(message);
        }

        public void Log(string message, TraceEventType logType)
        {
            WriteLog(message, logType);
        }

        public void Log(string message, TraceEventType logType, Priority priority)
        {
            WriteLog(message, logType, priority);
        }

        public void Log(string message, TraceEventType logType, Priority priority, int eventID)
        {
            WriteLog(message, logType, priority, eventID);
        }

        /// <summary>
        /// Only time, log type and message reach the file; priority and eventID are not written.
        /// </summary>
        public void WriteLog(string message, TraceEventType logType=TraceEventType.BusinessInformation, Priority priority=Priority.Normal, int eventID=432)
        {
            SetLogDate();
            try
            {


                using (StreamWriter s = new StreamWriter(FileName, true))
                {
                    string dt = DateTime.Now.ToString("HH:mm:ss");
                    // Each line looks like "14:05:09   Error   message", with three spaces between
                    // fields.
                    s.WriteLine(dt + "   " + logType + "   " + message);


                }
            }
            catch (Exception ex)
            {
                string m = FormatException(ex);
                // Only the write error is reported to the application logger, as an Error with
                // High priority.
                LogWithEnterpriseLogger(m, TraceEventType.Error, Priority.High);
            }

        }

        private void LogWithEnterpriseLogger(string message, TraceEventType logType = TraceEventType.BusinessInformation, Priority priority = Priority.Normal, int eventID = 432)
        {
            try
            {
                if (_logger != null && _logger.LoggingEnabled())
                {
                    _logger.Log(message, "PELVAVIO Business Objects", priority, eventID, logType);
                }
            }
            catch (Exception ex)
            {
                //no logging
            }

        }

        private void TryDeleteFile(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);
            }
            catch (Exception ex)
            {
            
            }
        }
#endregion

        

        
    }
}
