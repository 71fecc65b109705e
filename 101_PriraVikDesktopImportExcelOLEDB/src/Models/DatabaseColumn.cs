/*
 * Describes one column by name, .NET type and size; new instances start unnamed, string-typed and
 * zero-sized.
 */
using System;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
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
