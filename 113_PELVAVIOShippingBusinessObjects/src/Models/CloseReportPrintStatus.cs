/*
 * Records, for one close-report document type, whether it printed and any message; both strings
 * start empty rather than null.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    public class CloseReportsPrintStatus
    {
        public string DocumentType { get; set; }
        public bool Printed { get; set; }
        public string Message { get; set; }

        public CloseReportsPrintStatus()
        {
            DocumentType = "";
            Printed = false;
            Message = "";
        }
    }
}
