/*
 * Holds the constant name under which this module's settings are identified.
 */
namespace PriraVik.Desktop.ModuleCatalogCleaner.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.ModuleCatalogCleaner Settings";
    }
}
