/*
 * Starts and stops a named SqlLocalDB instance by writing a small batch script and running it as a
 * hidden child process. LocalDBServerPath finds the newest SQL Server tools folder so the script
 * can change into it before calling SqlLocalDB, and Paths supplies where scripts and logs go. Each
 * run saves the script's error and output text to a new timestamped log, after CleanUpLogs has
 * removed older logs of the same kind. Every failure is swallowed, so callers get no signal of
 * success.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PriraVik.Client.Infrastructure
{
    public static class Database
    {
        public static string LocalDBServerPath{
            get
            {
                // Probes version folders from 170 down to 100. For example, if only
                // ...\150\Tools\Binn\ exists, 170 and 160 are skipped and the loop stops at 150.
                int dbVersion = 17;
                string dbPath = "C:\\Program Files\\Microsoft SQL Server\\";
                string dbToolPath = "\\Tools\\Binn\\";
                string directoryToCheck = dbPath + dbVersion.ToString() + "0" + dbToolPath;
                while(dbVersion > 10 && !Directory.Exists(directoryToCheck))
                {
                    dbVersion--;
                    directoryToCheck = dbPath + dbVersion.ToString() + "0" + dbToolPath;
                }
                // The loop can also end at version 10 without a match, so the last candidate is
                // checked again. An empty result leaves the script without a CD line.
                if (Directory.Exists(directoryToCheck))
                {
                    return directoryToCheck;
                }
                return "";
            }
        }
        public const bool HiddenWindow = true;
        public static void StartLocalDBServer()
        {
            try
            {
                string workingDir = LocalDBServerPath;
                try
                {
                    // Records the chosen tools folder for diagnosis; any failure here is ignored
                    // so startup goes on.
                    string directoryFileName = Paths.LoggingPath + "\\LocalDBDirectory.txt";
                    if(File.Exists(directoryFileName))
                    {
                        File.Delete(directoryFileName);
                    }
                    string directoryTxt = "Working Directory: " + workingDir;
                    File.WriteAllText(directoryFileName, directoryTxt);
                }
                catch (Exception)
                {
                }
                string commandstr = "";
                // The folder always begins with the hard-coded "C:", so Substring(2) drops the
                // drive and yields a line such as CD\Program Files\..., which cmd accepts without
                // a space.
                if(workingDir != null && workingDir.Trim() != "")
                {
                    commandstr += "C:" + Environment.NewLine;
                    commandstr += "CD" + workingDir.Substring(2) + Environment.NewLine;
                }
                // create runs before start so the instance exists on a first run. The batch still
                // reaches the start line if create reports that the instance already exists.
                commandstr += "SqlLocalDB create \"PriraVikToolbox\"" + Environment.NewLine;
                commandstr += "SqlLocalDB start \"PriraVikToolbox\"" + Environment.NewLine;
                string responseData = "";
                string fileName = Paths.CoreLibraryPath + "StartLocalDB.bat";
                try
                {
                    if(File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    File.WriteAllText(fileName, commandstr);
                    FileIOSecurity.AdjustReadWriteFile(fileName);
                }
                catch (Exception)
                {
                }
                Process p = new Process();
                p.StartInfo.FileName = fileName;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                // UseShellExecute must be false for the standard streams to be redirected.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                // Runs before this run's log is written, so afterwards only the newest start log
                // remains.
                CleanUpLogs("LocalDBStart");
                // ReadToEnd blocks until the script closes its error stream. Any error text gets a
                // heading before the output section is appended.
                responseData = p.StandardError.ReadToEnd();
                if (responseData != null && responseData != "")
                {
                    responseData = "Error starting database" + Environment.NewLine + responseData + Environment.NewLine;
                }
                string responseText2 = p.StandardOutput.ReadToEnd();
				responseData = responseData + "Output: " + Environment.NewLine + responseText2 + Environment.NewLine;
                // The five fractional-second digits keep names distinct across quick restarts.
                // WaitForExit ensures the process has ended before the log is written.
                string filePath = Paths.LoggingPath + "\\LocalDBStart_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + ".log";
                p.WaitForExit();
                File.WriteAllText(filePath, responseData);
                FileIOSecurity.AdjustReadWriteFile(filePath);
            }
            catch (Exception e)
            {
                string error = e.Message;
            }
        }

        /// <summary>
        /// Follows the same steps as StartLocalDBServer with a single stop command and its own
        /// script and log names; here the old stop logs are cleared before the process starts.
        /// </summary>
        public static void StopLocalDBServer()
        {
            try
            {
                string workingDir = LocalDBServerPath;
                string commandstr = "";
                if (workingDir != null && workingDir.Trim() != "")
                {
                    commandstr += "C:" + Environment.NewLine;
                    commandstr += "CD" + workingDir.Substring(2) + Environment.NewLine;
                }
                commandstr += "SqlLocalDB stop \"PriraVikToolbox\"" + Environment.NewLine;
                string fileName = Paths.CoreLibraryPath + "StopLocalDB.bat";
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    File.WriteAllText(fileName, commandstr);
                    FileIOSecurity.AdjustReadWriteFile(fileName);
                }
                catch (Exception)
                {
                }
                string responseData = "";
                CleanUpLogs("LocalDBStop");
                Process p = new Process();
                p.StartInfo.FileName = fileName;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                responseData = p.StandardError.ReadToEnd();
                if (responseData != null && responseData != "")
                {
                    responseData = "Error starting database" + Environment.NewLine + responseData + Environment.NewLine;
                }
                string responseText2 = p.StandardOutput.ReadToEnd();
                responseData = responseData + "Output: " + Environment.NewLine + responseText2 + Environment.NewLine;
                string filePath = Paths.LoggingPath + "\\LocalDBStop_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + ".log";
                p.WaitForExit();
                File.WriteAllText(filePath, responseData);
                FileIOSecurity.AdjustReadWriteFile(filePath);
            }
            catch (Exception e)
            {
                string q = e.Message;
            }
        }
        /// <summary>
        /// Deletes every file in the logging folder whose full path contains both the given text
        /// and ".log", ignoring case; "LocalDBStart" removes the start logs but leaves
        /// LocalDBDirectory.txt. Files that can't be deleted are skipped, and errors from listing
        /// the folder reach the caller.
        /// </summary>
        public static void CleanUpLogs(string start)
        {
            string[] files = Directory.GetFiles(Paths.LoggingPath);
            foreach(string path in files)
            {
                if(path.ToUpper().Contains(start.ToUpper()) &&
                    path.ToUpper().Contains(".LOG"))
                {
                    try
                    {
                        File.Delete(path);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
