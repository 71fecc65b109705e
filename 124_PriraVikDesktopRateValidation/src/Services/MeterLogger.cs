/*
 * Keeps daily text logs under Paths.LoggingPath, one file per sub-log name and day, with the
 * newest entry at the top. Each Log call reads the current day's file through GetLog and puts the
 * new time-stamped line first. It then keeps at most maxLogLength older lines and deletes and
 * rewrites the whole file. PurgeLogs removes old files, and the GetLog overloads read a file back.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
using System.Text;

namespace PriraVik.Desktop.RateValidation.Services
{
  public  class MeterLogger : IMeterLogger
    {
        /// <summary>
        /// Builds the file name from logName, the sub-log name with spaces removed, and the
        /// yyyyMMdd date. Sub-log "Meter A" gives CheckRate_MeterA_ plus the date and .log, and an
        /// empty sub-log gives CheckRate_ plus the date.
        /// </summary>
        private string getLogName(string subLogName, DateTime now)
        {
            string sfile = now.ToString("yyyyMMdd") + ".log";
            string file = "";
            if (!string.IsNullOrEmpty(subLogName))
            {
                file = logName + "_" + subLogName.Trim().Replace(" ", "") + "_" + sfile;
            }
            else
            {
                file = logName + "_" + sfile;
            }
            return Path.Combine(Paths.LoggingPath, file);
        }
        private string getLogName(string subLogName)
        {
            return getLogName(subLogName, DateTime.Now);
        }
        public void Log(string subLog, string Message)
        {
            string ts = DateTime.Now.ToString("HH:mm:ss");
            //get current log to avoid loss of mult thread loads

            string[] lines = GetLog(subLog, DateTime.Now).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // The new line goes in first and older lines follow. Blank lines are dropped by the
            // split, and an "Error:" text returned by GetLog is kept as if it were a line.
            StringBuilder sb = new StringBuilder();
            sb.Append(ts).Append("  ").Append(Message).Append(Environment.NewLine);
            int lineNumber = 0;
            foreach (string line in lines)
            {
                if (lineNumber++ < maxLogLength)
                {
                    sb.Append(line).Append(Environment.NewLine);
                }
            }
            string fileName = getLogName(subLog);
            // A failed delete is ignored, and WriteAllText overwrites the file in full anyway.
            TryDelete(fileName);
            File.WriteAllText(fileName, sb.ToString());
        }
        public void Log(string Message)
        {
            Log("", Message);
        }
        private void TryDelete(string f)
        {
            try
            {
                if (File.Exists(f))
                {
                    File.Delete(f);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Deletes files whose full path contains logName and whose creation time is more than five
        /// days back. A failed single delete is silent; only errors while listing are returned as
        /// text, and success returns "".
        /// </summary>
        public string PurgeLogs()
        {
            try
            {
                string[] paths = Directory.GetFiles(Paths.LoggingPath);
                foreach (string p in paths)
                {
                    if (p.Contains(logName))
                    {
                        FileInfo fi = new FileInfo(p);
                        if (fi.CreationTime < DateTime.Now.AddDays(-5))
                        {
                            TryDelete(p);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return "Error purging logs: " + ex.Message;
            }
            return "";
        }
        public string GetLog()
        {
            return GetLog("", DateTime.Now);
        }
        public string GetLog(DateTime d)
        {
            return GetLog("", d);
        }
        public string GetLog(string subLogName)
        {
            return GetLog(subLogName, DateTime.Now);
        }
        /// <summary>
        /// Returns the file text, "" when that day's file doesn't exist, or "Error: " plus the
        /// message when reading fails.
        /// </summary>
        public string GetLog(string subLogName, DateTime d)
        {
            try
            {
                string fileName = getLogName(subLogName, d);
                if (File.Exists(fileName))
                {
                    return File.ReadAllText(fileName);
                }
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
            return "";
        }
        /// <summary>
        /// logName prefixes every file name and is also the match that PurgeLogs uses.
        /// </summary>
        private string logName = "CheckRate";
        private int maxLogLength = 500;
    }
}
