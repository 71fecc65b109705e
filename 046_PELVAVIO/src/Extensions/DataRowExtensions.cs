/*
 * Reads a DataRow value by column name. If the row's table has no such column it returns an empty
 * string instead of throwing.
 */
using System;
using System.Data;
using System.Linq;

namespace Extensions
{
    internal static class DataRowExtensions
    {
        public static object GetValue(this DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return "";
            }
            return row[column];
        }
    }
}
