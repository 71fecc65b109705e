/*
 * Holds three strings as public fields, Header, SubHeader and SummaryText; each starts empty and
 * is set either directly or all at once through the three-argument constructor.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class CopyRowsSummaryData
    {
        #region Properties

        public string Header = "";
        public string SubHeader = "";
        public string SummaryText = "";

        #endregion

        #region Methods

        public CopyRowsSummaryData()
        {
        }

        public CopyRowsSummaryData(string header, string subHeader, string summaryText)
        {
            Header = header;
            SubHeader = subHeader;
            SummaryText = summaryText;
        }
        #endregion
    }
}
