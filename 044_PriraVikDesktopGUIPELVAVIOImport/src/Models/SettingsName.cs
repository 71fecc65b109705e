/*
 * Constant name string for this module's settings.
 */
namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.GUI.PELVAVIO.Import Settings";
    }
}
