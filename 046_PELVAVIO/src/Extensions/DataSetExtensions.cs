/*
 * Looks up a DataSet table by name. If the set holds no table with that name it returns null
 * instead of throwing.
 */
using System;
using System.Data;
using System.Linq;

namespace Extensions
{
    public static class DataSetExtensions
    {
        public static DataTable GetTableByName(this DataSet ds, string tableName)
        {
            if (!ds.Tables.Contains(tableName))
            {
                return null;
            }
            return ds.Tables[tableName];
        }

    }
}
