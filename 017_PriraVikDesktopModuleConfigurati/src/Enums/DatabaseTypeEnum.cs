/*
 * Names three database kinds; unnumbered members take values 0, 1 and 2.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Enums
{
    public enum DatabaseTypeEnum
    {
        MSSQL,
        MSSQLCe,
        SQLLite
    }
}
