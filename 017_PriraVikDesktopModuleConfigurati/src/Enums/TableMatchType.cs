/*
 * Classifies how two tables compare, with explicit values 0 through 3.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Enums
{
    public enum TableMatchType
    {
        TablesEqual = 0,
        SourceTableExistsOnly = 1,
        TableExistsButColumnsDoNotMatch = 2,
        Unknown = 3
    }
}
