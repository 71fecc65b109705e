/*
 * Holds one column's name, .NET type and size as read from a schema table; a new column is
 * string-typed, unnamed and of size zero.
 */
using System;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public class DatabaseColumn
    {
        public string ColumnName { get; set; }
        public Type DataType { get; set; }
        public int Size { get; set; }

        public DatabaseColumn()
        {
            ColumnName = "";
            DataType = typeof(string);
            Size = 0;
        }
    }
}
