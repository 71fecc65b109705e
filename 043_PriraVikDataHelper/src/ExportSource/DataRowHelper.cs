using System;
using System.Linq;
using System.Data;

namespace PriraVik.DataHelper.ExportSource
{
    public static class DataRowHelper
    {
        /// <summary>
        /// Like Row[column], returns blank string if column doesnt exist or column is null
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string Get(DataRow row, string column)
        {
            string ret = "";

            // A missing column yields "" instead of the ArgumentException the row indexer would
            // throw.
            if (row.Table.Columns.Contains(column))
            {
                object val = row[column];

                // DBNull.Value passes this check, but its ToString is "", so it also yields "".
                if (val != null)
                {
                    ret = val.ToString().Trim(); 
                }
            }

            return ret;
        }
    }
}
