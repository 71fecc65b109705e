/*
 * Holds the module's display name as a compile-time constant string.
 */
namespace PriraVik.Desktop.File.Translator.Models
{
    public class ModuleName
    {
        public const string Name = "File Translator";
    }
}
