/*
 * Holds one constant, the name string "Scale Settings".
 */
namespace PriraVik.Desktop.Scale.Models
{
    public static class SettingsName
    {
        public const string Name = "Scale Settings";
    }
}
