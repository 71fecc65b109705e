/*
 * Serializable pair of a column name and a count; every new instance starts with a count of one.
 */
using System;


namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    [Serializable()]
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
