/*
 * Property bag for connection settings. Its static settings property holds one instance shared
 * across the process and is null until something assigns it. The flags and strings carry no
 * validation.
 */
namespace PriraVik.DatabaseCopy.Business.Models
{
    public class ToolboxSettings
    {

        public static ToolboxSettings settings { get; set; }

        public string provider { get; set; }

        /// <summary>
        /// An unset databaseType is SqlServer, the first value, and an unset port is 0.
        /// </summary>
        public enum DatabaseType { SqlServer, SqlServerExpress, SqlCe, Access };

        public DatabaseType databaseType { get; set; }

        public string userName { get; set; }

        public string password { get; set; }

        public string databasePath { get; set; }

        public string databaseName { get; set; }

        public string dataSourceName { get; set; }

        public int port {get;set;}

        public string networkLibrary { get; set; }

        public string additionalParamters { get; set; }

        public string initialCatalog { get; set; }

        /// <summary>
        /// Each flag is set independently; nothing here keeps integratedSecurity and
        /// trustedConnection in step.
        /// </summary>
        public bool integratedSecurity { get; set; }
        public bool trustedConnection { get; set; }
        public bool mars { get; set; }
        public bool localDB { get; set; }

       
        

    }
}
