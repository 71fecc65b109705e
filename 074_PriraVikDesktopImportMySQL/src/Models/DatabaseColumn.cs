/*
 * Describes one column read from a schema table: its name, .NET type and size, which start as an
 * empty name, string and 0.
 */
using System;

namespace PriraVik.Desktop.Import.MySQL.Models
{
    public class DatabaseColumn
    {
        public string ColumnName
        {
            get;
            set;
        }
        public Type DataType
        {
            get;
            set;
        }
        public int Size
        {
            get;
            set;
        }

        public DatabaseColumn()
        {
            ColumnName = "";
            DataType = typeof(string);
            Size = 0;
        }

    }
}
