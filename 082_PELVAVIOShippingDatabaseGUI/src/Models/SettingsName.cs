/*
 * Holds the setting name used for the city, state and zip lookup provider.
 */
namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public static class SettingsName
    {
        public const string LocationProvider = "City/State/Zip Lookup";
    }
}
