using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Extensions
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Inner join despite the name: rows of dt1 with no match in dt2 are dropped, and a dt1 row
        /// matching several dt2 rows appears once per match. If either key column is missing, dt1
        /// itself is returned, not a copy.
        /// </summary>
        public static DataTable LeftJoin(this DataTable dt1, DataTable dt2, string primaryCol, string secondaryCol)
        {
            if (dt1.Columns.Contains(primaryCol) && dt2.Columns.Contains(secondaryCol))
            {
                DataTable targetTable = dt1.Clone();
                // Columns of dt2 whose names already exist in dt1 are skipped, and the row values
                // below take only the remaining dt2 columns, so values follow the column order.
                targetTable.Columns.AddRange(dt2.Columns.OfType<DataColumn>().Select(dc => new DataColumn(dc.ColumnName, dc.DataType, dc.Expression, dc.ColumnMapping)).Where(dc => !targetTable.Columns.Contains(dc.ColumnName)).ToArray());
                var joinedResult = from row1 in dt1.AsEnumerable()
                                   join row2 in dt2.AsEnumerable() on row1[primaryCol] equals row2[secondaryCol]
                                   select row1.ItemArray.Concat(dt2.Columns.OfType<DataColumn>().Where(dc => !dt1.Columns.Contains(dc.ColumnName)).Select(dc => row2[dc])).DefaultIfEmpty().ToArray();
                foreach (object[] values in joinedResult)
                    targetTable.Rows.Add(values);
                return targetTable;
            }
            else
            {
                return dt1;
            }
        }
    }

}
