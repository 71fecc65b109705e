/*
 * Exposes one compile-time string constant, which referencing code copies in at compile time.
 */
namespace PriraVik.Desktop.UserProfiles.GUI.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.UserProfiles.GUI Settings";
    }
}
