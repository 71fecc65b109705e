using PriraVik.Client.Infrastructure.ImportExportProviders;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    public static class Logging
    {
        /// <summary>
        /// Used to add a log item to the logging
        /// </summary>
        /// <param name="message"></param>
        public static void ToLog(string message)
        {
            // Every message is prefixed with the module name and sent to LogSQL.LogCommand.
            var logMessage = "Import Provider Delimited Text File: " + message;
            PriraVik.Client.Infrastructure.ImportExportProviders.LogSQL.LogCommand(logMessage);
        }
    }
}
