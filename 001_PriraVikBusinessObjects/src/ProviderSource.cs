using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A saved connection to a data source: the provider type that reads it, its settings as XML
    /// and its owner. The data provider stores the XML encrypted.
    /// </summary>
    public class ProviderSource
    {
        public int? DatabaseID { get; set; }

        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Full name of the data source type (IDataSource) that reads this connection.
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Display name of the provider type, filled in from the registered data sources.
        /// </summary>
        public string ProviderName { get; set; }

        public string UniqueProviderID { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// The connection settings as XML text.
        /// </summary>
        public char[] XML { get; set; }

        public ProviderSource()
        {
            DatabaseID = null;
            UserID = null;
            GroupID = null;
            Name = "";
            ProviderType = "";
            ProviderName = "";
            // A new source gets its own unique ID; one read from the database carries the stored ID.
            UniqueProviderID = Guid.NewGuid().ToString();
            CreateDate = DateTime.Now;
            XML = new char[0];
        }
    }
}
