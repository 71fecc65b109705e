/*
 * Placeholder text shown for a mapping that has no name yet.
 */
namespace PriraVik.Desktop.File.Translator.Models
{
    public static class Constants
    {
        public const string UNMAPPED_NAME = "New mapping does not have name yet.";
    }
}
