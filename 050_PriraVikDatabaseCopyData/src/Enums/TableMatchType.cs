/*
 * Names the possible outcomes of comparing a source table against its target.
 */
namespace PriraVik.DatabaseCopy.Data.Enums
{
    public enum TableMatchType
    {
        TablesEqual,
        SourceTableExistsOnly,
        TableExistsButColumnsDoNotMatch,
        Unknown
    }
}
