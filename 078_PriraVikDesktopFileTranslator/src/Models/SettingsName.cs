/*
 * Single constant holding the display name of the file translator settings.
 */
namespace PriraVik.Desktop.File.Translator.Models
{
    public static class SettingsName
    {
        public const string Name = "File Translator Settings";
    }
}
