/*
 * Constant holding the settings name for this module.
 */
namespace PriraVik.Beacon.GUI.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Beacon.GUI Settings";
    }
}
