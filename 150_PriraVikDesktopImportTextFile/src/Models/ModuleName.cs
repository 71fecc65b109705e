/*
 * Holds the module's display name as a compile-time string constant.
 */
namespace PriraVik.Desktop.Import.TextFile.Models
{
    public class ModuleName
    {
        public const string Name = "Import Provider Delimited Text File";
    }
}
