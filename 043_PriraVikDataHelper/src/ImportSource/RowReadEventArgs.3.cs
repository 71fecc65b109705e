/*
 * Carries one imported row to RowRead handlers, with ContinueReading true by default; a handler
 * sets it to false to stop the import after this row.
 */
using System;
using System.Data;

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

    }
}
