namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Table Name Mapping
    /// </summary>
    public class DatabaseTable
    {
        /// <summary>
        /// Table Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Catalog
        /// </summary>

        public string Catalog { get; set; }
        /// <summary>
        /// Type
        /// </summary>

        public string Type { get; set; }
        /// <summary>
        /// Schema
        /// </summary>
        public string Schema { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseTable()
        {
            // Empty strings rather than null, so a table with no catalog or schema is written to
            // and read back from the cache file as empty fields.
            Name = "";
            Catalog = "";
            Type = "";
            Schema = "";
        }
    }
}
