/*
 * Event data for one row read: the text line, its DataRow and its index, plus ContinueReading,
 * which starts true while the rest start empty, null or zero.
 */
using System;
using System.Data;

namespace PriraVik.Client.Infrastructure.DataSource
{
    public class RowReadEventArgs : EventArgs
    {
        public bool ContinueReading { get; set; }
        public string Line { get; set; }
        public System.Data.DataRow Row { get; set; }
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
