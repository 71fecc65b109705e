using System;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Whose settings are read and written: the level (machine by default) and the machine and user
    /// names. The shell sets the user name at sign-in.
    /// </summary>
    public class SettingsContext : ISettingsContext
    {
        public SettingsContext()
        {
            ImplementationLevel = SettingsImplementationLevel.Machine;
            MachineName = Environment.MachineName;
            UserName = "";
        }

        public SettingsImplementationLevel ImplementationLevel { get; set; }
        public string MachineName { get; set; }
        public string UserName { get; set; }
    }
}
