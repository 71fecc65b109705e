/*
 * Has the same members as SourceDatabaseType but is a separate type, so the two don't convert
 * implicitly.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public enum TargetDatabaseType
    {
        MSSQLCE,
        SQLITE
    }
}
