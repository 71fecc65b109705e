/*
 * Holds the name string for the batch address checker settings.
 */
namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    public static class SettingsName
    {
        public const string Name = "Batch Address Checker Settings";
    }
}
