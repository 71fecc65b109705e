/*
 * Result of a row copy: a count of copied rows and a list of summary entries. Each entry holds a
 * header, subheader and text, and all three default to empty strings rather than null.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.BackupRestore
{
    public class CopyRowsReturnArgs
    {
        public int RowsCopied = 0;
        public List<CopyRowsSummaryData> SummaryRows = new List<CopyRowsSummaryData>();
    }

    public class CopyRowsSummaryData
    {
        public string Header = "";
        public string SubHeader = "";
        public string SummaryText = "";

        public CopyRowsSummaryData()
        {

        }
        public CopyRowsSummaryData(string header, string subHeader, string summaryText)
        {
            Header = header;
            SubHeader = subHeader;
            SummaryText = summaryText;
        }
    }
}
