/*
 * Holds this import module's display name as a constant.
 */
namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    public class ModuleName
    {
        public const string Name = "Import Provider Fixed Length File";
    }
}
