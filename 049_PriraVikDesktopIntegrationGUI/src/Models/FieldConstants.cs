/*
 * Placeholder entries for mapping column lists, each wrapped in tildes: a selection prompt and an
 * auto-increment field-number entry.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class FieldConstants
    {
        public const string SelectColumn = "~~ Select Mapping ~~";
        public const string AutoIncrementFieldNumberColumn = "~ Auto-Increment Field Number ~";
    }
}
