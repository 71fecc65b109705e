namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    /// <summary>
    /// Stores the settings name.
    /// </summary>
    public static class SettingsName
    {
        /// <summary>
        /// Name of this setting.  This is used in settings.xml
        /// </summary>
        public const string Name = @"Repository Settings"; //This is the name of the settings section found in Settings.xml to use for this module.
    }
}
