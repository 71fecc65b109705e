using System.Linq;
using System.Collections.Generic;
using System;
using System.Data;
namespace Extensions
{
    internal static class DataRowExtensions
    {
        /// <summary>
        /// Return Value for a row and column.
        /// </summary>
        /// <param name="row">The data row used.</param>
        /// <param name="column">The data column used.</param>
        public static Object GetValue(this DataRow row, String column)
        {
            if (!(row.Table.Columns.Contains(column)))
                return "";
            return row[column];
        }
    }
    public static class DataSetExtensions
    {
        /// <summary>
        /// Returns a DataTable from a specified table name
        /// </summary>
        /// <param name="ds">The data set.</param>
        /// <param name="tableName">The table name.</param>
        public static DataTable GetTableByName( this DataSet ds, string tableName )
        {
            if ( !ds.Tables.Contains( tableName ) )
                return null;
            else
                return ds.Tables[tableName];
        }
    }

    public static class DataTableExtensions
    {
        /// <summary>
        /// Joins rows whose primaryCol value equals dt2's secondaryCol value. If either column is
        /// missing, dt1 itself is returned unchanged.
        /// </summary>
        public static DataTable LeftJoin(this DataTable dt1, DataTable dt2, string primaryCol, string secondaryCol)
        {
            if (dt1.Columns.Contains(primaryCol) && dt2.Columns.Contains(secondaryCol))
            {
                var newTable = dt1.Clone();
                // dt2 columns whose names already exist in dt1 are not added, and the row values
                // below take only the remaining dt2 columns, so values follow the column order.
                var dc1 = dt2.Columns.OfType<DataColumn>().Select(
                    dc => new DataColumn( dc.ColumnName, dc.DataType, dc.Expression, dc.ColumnMapping ) ).Where( dc => ! newTable.Columns.Contains( dc.ColumnName ) );
                newTable.Columns.AddRange(dc1.ToArray());


                // Enumerable.Join is an inner join, so dt1 rows without a match are dropped
                // despite the method's name.
                var newRows = dt1.AsEnumerable().Join(
                         dt2.AsEnumerable(),
                         row1 => row1[primaryCol],
                         row2 => row2[secondaryCol],
                         (row1, row2) => row1.ItemArray.Concat(dt2.Columns.OfType<DataColumn>().Where(dc => !dt1.Columns.Contains(dc.ColumnName)).Select(dc => row2[dc])).DefaultIfEmpty());

                foreach (var row in newRows)
                {
                    newTable.Rows.Add(row.ToArray());
                }

                return newTable;
            }
            return dt1;
        }

    }
}
