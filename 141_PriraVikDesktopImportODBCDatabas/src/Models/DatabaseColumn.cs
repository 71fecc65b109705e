using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Database Column Mapping
    /// </summary>
    [Serializable]
    public class DatabaseColumn
    {
        /// <summary>
        /// Name
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Type
        /// </summary>

        public Type DataType { get; set; }

        /// <summary>
        /// Size
        /// </summary>

        public int Size { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseColumn()
        {
            ColumnName = "";
            // Defaults to string with size 0, so a column the driver never describes reads as text
            // with no known length.
            DataType = typeof(string);
            Size = 0;
        }
    }
}
