/*
 * Holds one compile-time string constant, which the compiler copies into each caller.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.ModuleConfigurationRepair Settings";
    }
}
