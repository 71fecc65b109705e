/*
 * Holds the module's display name as a compile-time constant string.
 */
namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public class ModuleName
    {
        public const string Name = "Import Provider SQL Compact";
    }
}
