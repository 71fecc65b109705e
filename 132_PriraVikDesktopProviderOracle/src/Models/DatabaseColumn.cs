/*
 * Describes one table column by name, .NET data type and size; a new instance starts with an empty
 * name, typeof(string) and size 0 instead of nulls.
 */
using PriraVik.Desktop.Provider.Oracle.Models;
using Oracle.ManagedDataAccess.Client;
using System;

namespace PriraVik.Desktop.Provider.Oracle.Models
{
    public class DatabaseColumn
    {
        public DatabaseColumn()
        {
            ColumnName = "";
            DataType = typeof(string);
            Size = 0;
        }
        public string ColumnName { get; set; }
        public Type DataType { get; set; }
        public int Size { get; set; }
    }
}
