namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Module Name Mapping
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// Key
        /// </summary>
        public const string Name = "Import Provider ODBC";
    }
}
