/*
 * Holds a single settings name string. Because it is const, its value is compiled into the code
 * that references it.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.RateValidation Settings";
    }
}
