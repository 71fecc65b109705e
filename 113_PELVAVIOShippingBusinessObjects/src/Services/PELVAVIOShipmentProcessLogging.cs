/*
 * Writes shipment-process log lines to the debug output and, when EnableFileOutput is set, to an
 * hourly text file under Paths.LoggingPath. The constructor first purges earlier files carrying
 * the same prefix that are more than fifteen minutes old. LogMessage builds fixed-width columns
 * with pad and appends to the file named for the current hour, creating the file when it is
 * absent.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Csv;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class PELVAVIOShipmentProcessLogging : ITNTShipmentProcessLogging
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        public bool EnableFileOutput { get; set; }
        private string logStart = "PELVAVIOShipLog_";
        public PELVAVIOShipmentProcessLogging(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
        {
            _Commands = commands;
            _Dispatcher = dispatcher;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            Purge();
        }
        /// <summary>
        /// Matches on a substring of the full path and compares CreationTime with now minus 15
        /// minutes. Deletion goes through TryDeleteFile, so one file that cannot be deleted does
        /// not stop the loop.
        /// </summary>
        private void Purge()
        {
            var files = System.IO.Directory.GetFiles(Paths.LoggingPath);
            foreach (var @file in files)
            {
                if (@file.Contains(logStart))
                {
                    FileInfo fi = new FileInfo(@file);
                    if (fi.CreationTime < DateTime.Now.AddMinutes(-15))
                    {
                        TryDeleteFile(@file);
                    }
                }
            }
        }
        private void TryDeleteFile(string @file)
        {
            try
            {
                if (System.IO.File.Exists(@file))
                    System.IO.File.Delete(@file);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Recomputed on every read. A message logged at 14:05 goes to
        /// PELVAVIOShipLog_yyyy-MM-dd_14.TXT, and a new file starts when the hour changes.
        /// </summary>
        public string LogName
        {
            get
            {
                string fileName = logStart + DateTime.Now.ToString("yyyy-MM-dd_HH") + ".TXT";
                return Path.Combine(Paths.LoggingPath, fileName);
            }
        }
        public void LogMessage(string message)
        {
            LogMessage("standard", message);
        }
        /// <summary>
        /// Returns text exactly length characters wide, with a minimum of 5. Longer text is cut to
        /// length-1 characters and then padded with one space. Example: a 35-character event name
        /// with length 30 becomes 29 characters plus a space.
        /// </summary>
        private string pad(string s, int length)
        {
            if (s == null) s = "";
            if (length < 5) length = 5;
            if (s.Length > length) s = s.Substring(0, length - 1);
            while (s.Length < length) s += " ";
            return s;
        }
        public void LogMessage(string eventName, string message)
        {
            var now = DateTime.Now;
            // Gives text such as "14:05:09:12345", which is 14 characters and is padded to 20
            // below.
            string time = now.ToString("HH:mm:ss:fffff");
            string orig = "PELVAVIO_Logger: " + time + "~" + eventName + "~" + message;
            System.Diagnostics.Debug.WriteLine("logger: " + orig);
            // The debug line is written for every message; the file is written only when
            // EnableFileOutput is set.
            if (EnableFileOutput)
            {

                time = pad(time, 20);
                eventName = pad(eventName, 30);
                string val = time + "~" + eventName + "~" + message;
                try
                {
                    // A new file starts without a leading newline, and each later line is prefixed
                    // with one. Write failures are swallowed, so logging never throws from here.
                    if (File.Exists(LogName))
                    {
                        var lastTime = File.GetLastWriteTime(LogName);
                        File.AppendAllText(LogName, Environment.NewLine + val);
                    }
                    else
                    {
                        File.WriteAllText(LogName, val);
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
