/*
 * Reads one column of a DataRow as trimmed text for the export code.
 */
namespace PriraVik.DataHelper.ExportSource
{
    public static class DataRowHelper
    {
        public static string Get(System.Data.DataRow row, string column)
        {
            string returnValue = "";
            // A missing column yields empty text instead of throwing, and DBNull also becomes
            // empty because its ToString is empty.
            if(row.Table.Columns.Contains(column))
            {
                object nonStringValue = row[column];
                if(nonStringValue != null)
                {
                    returnValue = nonStringValue.ToString().Trim();
                }
            }
            return returnValue;
        }
    }
}
