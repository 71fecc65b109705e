/*
 * Loads and saves the reporting settings as XML in a file under the settings path, and keeps one
 * shared static Settings instance. LoadSettings reads the file into a temporary object and copies
 * its fields onto the shared instance, creating that instance if it is null. A zero TransmitTime
 * is replaced with a random time in the first six hours, and an empty UniqueID with a new GUID.
 * When either value is replaced, the file is written back. SaveSettings deletes the existing file,
 * serializes the shared instance, writes it, then waits until the file can be opened exclusively.
 * Both methods catch their errors and, where the logger allows, log them instead of rethrowing.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

#pragma warning disable CS1591
#pragma warning disable IDE1006 // Naming Styles
namespace PriraVik.Reporting.Service.BusinessObjects
{
    public static class SettingsHelper
    {
        /// <summary>
        /// This value is shared across the process and stays null until LoadSettings runs or a
        /// caller assigns it.
        /// </summary>
        private static Settings _Settings;

        public static Settings Settings
        {
            get { return _Settings; }
            set { _Settings = value; }
        }

        /// <summary>
        /// If the file is missing, tempSettings stays a fresh Settings, so that object's defaults
        /// are copied in.
        /// </summary>
        public static void LoadSettings(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            try
            {
                Settings tempSettings = new Settings();
                if (File.Exists(ReportingServiceSettingsFilePath))
                {
                    // get Settings from XML file
                    string innerXml = File.ReadAllText(ReportingServiceSettingsFilePath);
                    using (StringReader xmlSource = new StringReader(innerXml))
                    {
                        XmlSerializer s = new XmlSerializer(typeof(Settings));
                        // Malformed XML throws here, before any copying, so the shared Settings
                        // keeps its previous value and the catch below logs the error.
                        tempSettings = (Settings)s.Deserialize(xmlSource);
                    }
                }

                // Fields are copied onto the existing instance rather than replacing it, so code
                // holding a reference to the same object sees the new values.
                if (Settings == null) Settings = new Settings();

                Settings.Level = tempSettings.Level;
                Settings.HostURL = tempSettings.HostURL;
                Settings.SaveInterval = tempSettings.SaveInterval;
                // if first time start Transmit Time, Generate it
                if (tempSettings.TransmitTime == TimeSpan.FromMinutes(0))
                {
                    // A zero TransmitTime means none was generated yet. The random time is saved
                    // below so it stays fixed across restarts.
                    Settings.TransmitTime = RandomTimeSpan();
                } else Settings.TransmitTime = tempSettings.TransmitTime;
                Settings.ReportingServiceEnabled = tempSettings.ReportingServiceEnabled;
                Settings.LastTransmitDate = tempSettings.LastTransmitDate;
                Settings.LastUpdateDate = tempSettings.LastUpdateDate;
                Settings.MigrationPostponeCount = tempSettings.MigrationPostponeCount;
                Settings.SQLCEMigrated = tempSettings.SQLCEMigrated;
                // An empty UniqueID gets a new GUID, saved below so the device keeps one ID.
                if (tempSettings.UniqueID == "")
                {
                    Settings.UniqueID = System.Guid.NewGuid().ToString();
                } else Settings.UniqueID = tempSettings.UniqueID;
                // The test reads tempSettings because Settings already holds the replacement
                // values; saving here keeps a generated time or ID the same on the next load.
                if (tempSettings.TransmitTime == TimeSpan.FromMinutes(0) || tempSettings.UniqueID == "")
                    SaveSettings(logger);
            }
            catch (Exception ex)
            {
                if (logger != null && logger.LoggingEnabled())
                {
                    logger.Log("ReportingService.LoadSettings error:\n" + ex.Message
+ "\n" + ex.InnerException?.Message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// The range is 360 minutes, and Next(360) yields 0 to 359, so the result lies between
        /// 00:00 and 05:59; for example, a draw of 125 gives 02:05.
        /// </summary>
        private static TimeSpan RandomTimeSpan()
        {
            TimeSpan timeSpan = new TimeSpan();

            Random random = new Random();

            TimeSpan Beginning = TimeSpan.FromHours(0);  //12:00:00
            TimeSpan End = TimeSpan.FromHours(6);

            int range = (int)(End - Beginning).TotalMinutes;
            int randomCount = random.Next(range);

            timeSpan = Beginning.Add(TimeSpan.FromMinutes(randomCount));

            return timeSpan;
        }

        public static void SaveSettings(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            try
            {
                // The old file is deleted before writing; if deletion throws, the method logs and
                // returns, leaving the old file in place and writing nothing.
                if (File.Exists(ReportingServiceSettingsFilePath))
                {
                    try
                    {
                        File.Delete(ReportingServiceSettingsFilePath);
                    }
                    catch (Exception)
                    {
                        // This path logs at Critical with event id 624 without checking
                        // LoggingEnabled.
                        logger.Log("Error deleting Reporting Service settings file `" + ReportingServiceSettingsFilePath + "`", "PriraVik Reporting Service", Priority.High, 624, TraceEventType.Critical);
                        return;
                    }
                }
                // Convert Settings to XML
                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    XmlSerializer s = new XmlSerializer(typeof(Settings));
                    s.Serialize(writer, Settings);
                }
                // After this write, the loop below spins until IsFileLocked reports that the file
                // can be opened exclusively.
                File.WriteAllText(ReportingServiceSettingsFilePath, sb.ToString());
                while (IsFileLocked(ReportingServiceSettingsFilePath)) ;
            }
            catch (Exception ex)
            {
                if (logger != null && logger.LoggingEnabled())
                {
                    logger.Log("ReportingService.SaveSettings error:\n" + ex.Message
+ "\n" + ex.InnerException?.Message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// The file is opened for ReadWrite with FileShare.None; any IOException counts as locked,
        /// while other exceptions, such as access denied, reach the caller.
        /// </summary>
        static private bool IsFileLocked(string file)
        {
            FileStream stream = null;

            FileInfo fileInfo = new FileInfo(file);

            try
            {
                stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The probe stream is closed so the check itself does not keep the file locked.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        private static string ReportingServiceSettingsFilePath
        {
            get
            {
                // The name is appended with no separator, so Paths.SettingsPath must end with one.
                return Paths.SettingsPath + "ReportingServiceSettings.xml";
            }
        }
    }
}
