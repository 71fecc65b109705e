/*
 * Describes one table by name, catalog, type and schema, all held as strings. Every property
 * starts as an empty string, so a table filled only in part, as SQLServerHelper.GetTables does,
 * still returns no null for the fields it left unset.
 */
using System;

namespace PriraVik.Desktop.Import.SQL.Models
{
    public class DatabaseTable
    {

        public DatabaseTable()
        {
            Name = "";
            Catalog = "";
            Type = "";
            Schema = "";
        }

        /// <summary>
        /// Get/Set Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set Database (Catalog)
        /// </summary>
        public string Catalog
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set Type
        /// </summary>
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
    }
}
