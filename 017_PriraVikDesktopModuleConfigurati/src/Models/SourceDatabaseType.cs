/*
 * Two source database kinds; MSSQLCE is value 0 and the default.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public enum SourceDatabaseType
    {
        MSSQLCE,
        SQLITE
    }
}
