/*
 * Describes one row of a table listing, holding name, catalog, type and schema, each starting as
 * an empty string; MySQLHelper.GetTables fills it and filters on Type and Schema.
 */
namespace PriraVik.Desktop.Import.MySQL.Models
{
    public class DatabaseTable
    {
        public string Name
        {
            get;
            set;
        }

        public string Catalog
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public string Schema
        {
            get;
            set;
        }

        public DatabaseTable()
        {
            Name = "";
            Catalog = "";
            Type = "";
            Schema = "";
        }
    }
}
