/*
 * Keeps daily text logs in the logging folder, named ToolboxService, optionally an underscore and
 * a sub-log name with spaces removed, then an underscore, the date as yyyyMMdd and .log. Each
 * write reads that day's file, puts the new timestamped line at the top, keeps at most 1500 of the
 * older non-empty lines beneath it, and rewrites the file. GetLog returns a file's text, an empty
 * string when the file does not exist, or an error text when reading fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Services
{
    public class TaasLogger : ITaasLogger
    {
        private string logName = "ToolboxService";
        private int maxLogLength = 1500;

        /// <summary>
        /// getLogName - allows for sub logs to be created with a given name
        /// </summary>
        /// <param name="subLogName"></param>
        /// <param name="now"></param>
        /// <returns></returns>
        private string getLogName(string subLogName,DateTime now)
        {
            // Example: sub-log " Nightly Import " gives ToolboxService_NightlyImport_ followed by
            // yyyyMMdd.log, while an empty sub-log gives ToolboxService_ followed by yyyyMMdd.log.
            string sTime = now.ToString("yyyyMMdd") + ".log";
            string name = "";
            if (!String.IsNullOrEmpty(subLogName))
                name = logName + "_" + subLogName.Trim().Replace(" ", "") + "_" + sTime;
             else
                name = logName + "_" + sTime;

            return Path.Combine(Paths.LoggingPath, name);
        }
        private string getLogName(string subLogName)
        {
            return getLogName(subLogName, DateTime.Now);
        }
        public void Log(string subLog, string Message)
        {
            string time = DateTime.Now.ToString("HH:mm:ss"); //kill milliseconds
            string log = GetLog(subLog, DateTime.Now);
            // Splitting drops blank lines, so the rewritten file contains none and its newest
            // entry comes first.
            string[] logArr = log.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            sb.Append(time).Append("  ").Append(Message).Append(Environment.NewLine);
            int iLeb = 0;
            foreach (var s in logArr)
            {
                // The limit counts only the older lines, so the file holds up to 1501 lines with
                // the new one; older entries past the limit at the bottom are dropped.
                if (iLeb++ < maxLogLength) //document would grow to immense proportions, limit to maxLogLength lines
                    sb.Append(s).Append(Environment.NewLine);
            }

            string file = getLogName(subLog);

            // The file is deleted and then written whole; a write exception goes to the caller,
            // whereas read errors are turned into text by GetLog.
            TryDelete(file);
            File.WriteAllText(file, sb.ToString());
        }
        public void Log(string Message) { Log("", Message); }

        void TryDelete(string f)
        {
            try
            {
                if (File.Exists(f))
                {
                    File.Delete(f);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// purge any logs of this log name that are older than 5 days
        /// </summary>
        /// <returns></returns>
        private string PurgeLogs()
        {
            try
            {
                foreach (string s in Directory.GetFiles(Paths.LoggingPath))
                {
                    if (s.Contains(logName)) //match your log name
                    {
                        FileInfo fi = new FileInfo(s);
                        if (fi.CreationTime < DateTime.Now.AddDays(-5.0))
                        {
                            TryDelete(s);
                        }
                    }
                }
            }
            catch (Exception e) { return "Error purging logs: " + e.Message; }
            return "";
        }
        public string GetLog() { return GetLog("", DateTime.Now); }
        public string GetLog(DateTime d) { return GetLog("", d); }
        public string GetLog(string subLogName) { return GetLog(subLogName, DateTime.Now); }
        public string GetLog(string subLogName, DateTime d)
        {
            try
            {
                string file = getLogName(subLogName, d);
                if (File.Exists(file))
                    return File.ReadAllText(file);
            }
            catch (Exception e) { return "Error: " + e.Message; }
            return "";
        }
    }
}
