/*
 * Describes a database table by name, catalog, type and schema; the constructor sets all four to
 * empty strings, so a fresh instance has no null fields.
 */
using PriraVik.Desktop.Provider.Oracle.Models;
using Oracle.ManagedDataAccess.Client;
using System;

namespace PriraVik.Desktop.Provider.Oracle.Models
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
        public string Name { get; set; }
        public string Catalog { get; set; }
        public string Type { get; set; }
        public string Schema { get; set; }
    }
}
