// The Link switches that outlive a session. Each is kept as a flag
// file in the settings folder: present means on.
using System.IO;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    internal static class FlagFile
    {
        internal static bool Get(string name)
        {
            return File.Exists(Paths.SettingsPath + name);
        }

        internal static void Set(string name, bool on)
        {
            string file = Paths.SettingsPath + name;
            if (on && !File.Exists(file)) { File.WriteAllText(file, ""); }
            if (!on && File.Exists(file)) { File.Delete(file); }
        }
    }

    /// <summary>
    /// Whether the Link screen is also offered on the log menu, as the Link screen's Display
    /// option sets it.
    /// </summary>
    public static class DisplayLink
    {
        public static bool Show { get { return FlagFile.Get("DisplayLink.ini"); } }

        public static void Set(bool show) { FlagFile.Set("DisplayLink.ini", show); }
    }

    /// <summary>
    /// Whether the Link Logging screen is offered on the log menu and shows its logs, as the
    /// logging screen's Display option sets it.
    /// </summary>
    public static class DisplayLinkLogging
    {
        public static bool Show { get { return FlagFile.Get("DisplayLinkLogging.ini"); } }

        public static void Set(bool show) { FlagFile.Set("DisplayLinkLogging.ini", show); }
    }

    /// <summary>
    /// Whether the engine and the actions publish their Link log entries (lookups, actions, saved
    /// values), read once at start and switched from the Link configuration (LoggingConfigurationItems).
    /// </summary>
    public class LinkLoggingEnabled : ILinkLoggingEnabled
    {
        private const string FileName = "LinkLogging.ini";
        private bool _Enabled;

        public LinkLoggingEnabled()
        {
            _Enabled = FlagFile.Get(FileName);
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                FlagFile.Set(FileName, value);
            }
        }
    }
}
