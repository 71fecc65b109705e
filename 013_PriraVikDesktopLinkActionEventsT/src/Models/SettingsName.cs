/*
 * Constant name under which this module's settings are identified.
 */
namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.Link.ActionEvents.Tracking Settings";
    }
}
