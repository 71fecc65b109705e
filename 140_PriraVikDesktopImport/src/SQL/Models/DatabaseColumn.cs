/*
 * Describes one table column by name, .NET type and size. The constructor makes an empty name, the
 * String type and size 0 the defaults, so unfilled values are never null.
 */
using System;

namespace PriraVik.Desktop.Import.SQL.Models
{
    public class DatabaseColumn
    {
        public DatabaseColumn()
        {
            ColumnName = "";
            DataType = typeof(System.String);
            Size = 0;

        }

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
    }
}
