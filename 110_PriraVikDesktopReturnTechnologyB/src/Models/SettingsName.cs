/*
 * Holds one constant string naming the batch address checker settings.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public static class SettingsName
    {
        public const string Name = "Batch Address Checker Settings";
    }
}
