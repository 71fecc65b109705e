/*
 * Carries the result of a row copy back to the caller. It holds a row count, a list of
 * header/subheader/text entries that MSAccess.CopyRows fills with foreign key creation errors, and
 * the exception that ended the copy.
 */
using System.Collections.Generic;

namespace PriraVik.DatabaseCopy.Data
{
    public class CopyRowsReturnArgs
    {
        public int RowsCopied = 0;
        public List<CopyRowsSummaryData> SummaryRows = new List<CopyRowsSummaryData>();
        /// <summary>The error that stopped the copy (017's SQLite migration), null when none.</summary>
        public System.Exception Exception;
    }

    public class CopyRowsSummaryData
    {
        public string Header = "";
        public string SubHeader = "";
        public string SummaryText = "";

        public CopyRowsSummaryData()
        { }
        public CopyRowsSummaryData(string header, string subHeader, string summaryText)
        {
            Header = header;
            SubHeader = subHeader;
            SummaryText = summaryText;
        }
    }
}
