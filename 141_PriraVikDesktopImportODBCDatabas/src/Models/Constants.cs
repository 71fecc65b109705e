/*
 * Holds one string constant, ORACLE_DATE, that other code references by name.
 */
namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    public static class Constants
    {
        public const string ORACLE_DATE = "ORC_CODE_FORMAT";
    }
}
