/*
 * Carries serializable export query settings: the export type, page size and page index, a date
 * range and the mapping to use.
 */
using System;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class ExportParameters
    {
        public EODExportTypes ExportType { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public DateTime StartRange { get; set; }
        public DateTime EndRange { get; set; }

        public int MappingID { get; set; }

        public ExportParameters()
        {
            // Defaults to page index 0 with 20 per page, a range starting and ending at
            // construction time, MappingID -1 and AllSinceLastExport.
            PageSize = 20;
            PageIndex = 0;
            StartRange = DateTime.Now;
            EndRange = DateTime.Now;
            MappingID = -1;
            ExportType = EODExportTypes.AllSinceLastExport;
        }
    }
}
