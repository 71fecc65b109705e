/*
 * Holds the display name of the flat file provider module.
 */
namespace PELVAVIO.Import.FlatFile.Models
{
    public class ModuleName
    {
        public const string Name = "PELVAVIO Flat File Provider";
    }
}
