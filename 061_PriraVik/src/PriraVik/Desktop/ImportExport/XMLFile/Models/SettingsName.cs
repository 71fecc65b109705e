/*
 * Holds the constant name that labels this provider's settings.
 */
namespace PriraVik.Desktop.ImportExport.XMLFile.Models
{
    public static class SettingsName
    {
        public const string Name = "XMLFile Settings";
    }
}
