/*
 * Provides one constant name string for the SPK scale's settings.
 */
namespace PriraVik.Scale.SPK.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Scale.SPK Settings";
    }
}
