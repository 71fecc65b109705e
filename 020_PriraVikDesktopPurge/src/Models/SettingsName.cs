/*
 * Holds one constant display name for the purge settings.
 */
namespace PriraVik.Desktop.Purge.Models
{
    public static class SettingsName
    {
        public const string Name = "Database Purge Settings";
    }
}
