/*
 * Sends each log message to several sinks: the process console coloured by severity, a
 * ServiceLogMessage event for the application's service log view, the enterprise logger when it
 * reports logging enabled, and optionally a daily text file. The shorter Log overloads all end in
 * the four-argument version, which builds one short line from message, priority and event type.
 * The module name starts as a fixed default, is replaced through SetModuleName, and is passed only
 * to the enterprise logger. File output is switched on by a settings file, and old files are
 * pruned after each write.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Windows;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Services
{
    public class ServiceLoggerz : IServiceLogger
    {
        private const string logStart = "TaaSConsoleLog_";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private string moduleName = "";

        public ServiceLoggerz(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            moduleName = "Toolbox Service Jobs";
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _Container = container;
        }

        public void SetModuleName(string name) { moduleName = name; }

        /// <summary>
        /// Reads ToolboxServiceSettings.config on every call and searches its text for the
        /// OutputConsoleLogToFile element opening with true, 1, True or TRUE, without parsing XML;
        /// a missing file or a read error gives false.
        /// </summary>
        public bool OutputToFile
        {
            get
            {
                try
                {
                    string fileName = "ToolboxServiceSettings.config";
                    string settingsFile = Path.Combine(Paths.SettingsPath, fileName);
                    if (File.Exists(settingsFile))
                    {
                        string text = File.ReadAllText(settingsFile);
                        if (text.Contains("<OutputConsoleLogToFile>true")) return true;
                        if (text.Contains("<OutputConsoleLogToFile>1")) return true;
                        if (text.Contains("<OutputConsoleLogToFile>True")) return true;
                        if (text.Contains("<OutputConsoleLogToFile>TRUE")) return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
        }
        public void Log(string message)
        {
            Log(message, Priority.Low, TraceEventType.Information, 15);
        }

        public void Log(string message, Priority priority)
        {
            Log(message, priority, TraceEventType.Information, 12);
        }

        public void Log(string message, TraceEventType eventType)
        {
            Log(message, Priority.Low, eventType, 12);
        }
        public void Log(string message, Priority priority, TraceEventType eventType, int ID)
        {
            /*
             Logging to Console.  Console is a bad name. To be more clear, this object logs to the Application Windows' service log screen,
             the Output to file..., the Enterprise Library logging and to the console if so desired.
             */
            string log = "Log: " + message+ " ~ " + priority.ToString() + " ~ "+eventType.ToString();
            // Drops the suffix for the Low/Information case and removes the prefix: message "x" at
            // Low/Information becomes "x", while at High/Error it becomes "x ~ High ~ Error".
            log = log.Replace(" ~ Low ~ Information", "").Replace("Log:", "").Trim();
            // The text tests run on the lower-cased formatted line, so an information message
            // containing "difference" or "exception" also prints red.
            if (eventType == TraceEventType.Error || eventType== TraceEventType.Critical || log.ToLower().Contains("error") || log.ToLower().Contains("difference") || log.ToLower().Contains("exception"))
            {
                Console.ForegroundColor = ConsoleColor.Red;
            }
            else if (eventType == TraceEventType.Warning)
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
            }
            // log the message to the window console
            Console.WriteLine(log);
            Console.ResetColor();
            if (_EventAggregator != null)
            {
                // The service process publishes directly; elsewhere publishing is posted to the
                // WPF dispatcher so subscribers that update the UI run on its thread, which
                // requires Application.Current to exist.
                if (ToolboxServiceInstalled.IsService)
                {
                    _EventAggregator.GetEvent<ServiceLogMessage>().Publish(log);
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(
                            new Action(() =>
                            {
                                _EventAggregator.GetEvent<ServiceLogMessage>().Publish(log);
                            }));
                }
            }
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(message, moduleName, priority,ID , eventType);
            }
            if (this.OutputToFile)
            {
                //output to a local taaslog in the logging directory
                try
                {
                    // One file per local day, named with the TaaSConsoleLog_ prefix, yyyyMMdd and
                    // .log in the logging folder; errors from writing or cleanup are swallowed
                    // within this block.
                    string fileName = logStart+ System.DateTime.Now.ToString("yyyyMMdd") + ".log";
                    string file = Path.Combine(Paths.LoggingPath, fileName);
                    WriteLog(log, file);
                    // Cleanup runs after every written line and scans the whole logging folder
                    // each time.
                    CleanUpLogs();
                }
                catch (Exception)
                {

                }
            }
        }

    private void WriteLog(string data, string file)
    {
        //taaslogging
        try
        {
            using (StreamWriter sw = new StreamWriter(file, true))
            {
                sw.WriteLine(data);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: writing console log file `" + e.Message + "`");
        }
    }

    /// <summary>
    /// Deletes files whose path contains the prefix and whose creation time is more than five days
    /// before now; TryDelete checks again for existence, a .log ending in any letter case and the
    /// prefix.
    /// </summary>
    private void CleanUpLogs()
    {
        foreach (string s in Directory.GetFiles(Paths.LoggingPath))
            if (s.Contains(logStart))
            {
                FileInfo fi = new FileInfo(s);
                if (fi.CreationTime < DateTime.Now.AddDays(-5.0)) TryDelete(s);
            }
    }
    private void TryDelete(string file)
    {
        try { if (File.Exists(file) && file.ToUpper().EndsWith(".LOG") && file.Contains(logStart)) File.Delete(file); }
        catch (Exception e) { Console.WriteLine("Error removing file `" + file + "`: " + e.Message); }
    }
}
}
