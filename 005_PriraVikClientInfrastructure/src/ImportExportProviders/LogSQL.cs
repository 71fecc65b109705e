using System;
using System.IO;

namespace PriraVik.Client.Infrastructure.ImportExportProviders
{
    /// <summary>
    /// The shared log of the import and export data sources: ImportExportSQLLog.txt in the logging folder,
    /// which Link Logging (049) watches and shows.
    /// </summary>
    public static class LogSQL
    {
        public static string LogPath
        {
            get { return Path.Combine(Paths.LoggingPath, "ImportExportSQLLog.txt"); }
        }

        public static void LogCommand(string message)
        {
            lock (typeof(LogSQL))
            {
                try
                {
                    File.AppendAllText(LogPath, DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss") + " " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
