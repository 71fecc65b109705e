/*
 * Exposes one const string, Name, compiled into every caller that uses it.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public static class SettingsName
    {
        public const string Name = "Rates FSQ Test Environment";
    }
}
