/*
 * Carries one parsed row to RowRead handlers and lets a handler stop the read by setting
 * ContinueReading to false; by default, reading continues.
 */
using System;
using System.Data ;
namespace PriraVik.DataHelper.ImportSource
{
    public class RowReadEventArgs : EventArgs
    {
        public bool ContinueReading { get; set; }
        public string Line { get; set; }
        public DataRow Row { get; set; }
        public int RowIndex { get; set; }

        public RowReadEventArgs()
        {
            ContinueReading = true;
            Line = "";
            Row = null;
            RowIndex = 0;
        }
    } //end class
} //end namespace
