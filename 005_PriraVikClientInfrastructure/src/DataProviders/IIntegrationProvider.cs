using System;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public class DatabaseUpdateItem
    {
        /// <summary>
        /// Name of the table in the database
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// The seed is a string that defines the intranet ID number of a record stored in a table
        /// </summary>
        public string SeedName { get; set; }

        /// <summary>
        /// The last date this request was received
        /// </summary>
        /// <remarks>
        /// If the column in the table is null, it should be treated as a very
        /// old date.  For SQL Server, this could be 1/1/1753 or .NET's DateTime.MinValue
        /// </remarks>
        public DateTime AppliedDate { get; set; }
        public Int32? ID { get; set; }

        /// <summary>
        /// AppliedDate starts at the current local time, not an old date, and ID starts null.
        /// </summary>
        public DatabaseUpdateItem()
        {
            TableName = "";
            SeedName = "";
            AppliedDate = DateTime.Now;
            ID = null;
        }
    }

	class IIntegrationProvider
    {
    }
}
