/*
 * Holds one table column's name, .NET type and size, as read from a schema.
 */
using System;

namespace PriraVik.Desktop.Provider.Oracle.Models
{
    public class DatabaseColumn
    {
        public String ColumnName { get; set; }
        public Type DataType { get; set; }
        public int Size { get; set; }
    }
}
