/*
 * Holds a table's name, catalog, type and schema as read from a schema query; every field starts
 * empty, so values that are never read stay non-null.
 */
namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public class DatabaseTable
    {
        public string Name { get; set; }
        public string Catalog { get; set; }
        public string Type { get; set; }
        public string Schema { get; set; }

        public DatabaseTable()
        {
            Name = "";
            Catalog = "";
            Type = "";
            Schema = "";
        }
    }
}
