/*
 * Pairs a column name with a count starting at one, so repeated header names can get numbered
 * variants.
 */
using System;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    [Serializable]
    public class DuplicateColumns
    {
        public string ColumnName { get; set; }
        public int Count { get; set; }

        public DuplicateColumns(string sCol = "")
        {
            ColumnName = sCol;
            Count = 1;
        }
    }
}
