/*
 * Holds the name under which the provider's settings are labelled.
 */
namespace PELVAVIO.Import.FlatFile.Models
{
    public static class SettingsName
    {
        public const string Name = "PELVAVIO.Import.FlatFile Settings";
    }
}
