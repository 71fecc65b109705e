/*
 * Enumerates the two database types a value can be tagged with.
 */
namespace PriraVik.DatabaseCopy.Data.Enums
{
    public enum DatabaseTypeEnum
    {
        MSSQL,

        MSSQLCe,
    }
}
