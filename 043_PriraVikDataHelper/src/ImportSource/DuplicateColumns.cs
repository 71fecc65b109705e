/*
 * Records a header name and how many times it has been seen. Count starts at 1, so the first
 * repeat is named with suffix 2.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class DuplicateColumns
    {
        public string ColumnName { get; set; }
        public int Count { get; set; }

        public DuplicateColumns (string sCol = "")
        {
            ColumnName = sCol;
            Count = 1;

        }
    }
}
