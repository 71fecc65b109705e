using System.ComponentModel;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// The consignment summary codes a PELVAVIO tracking reply carries, with their display text.
    /// </summary>
    public enum SummaryCodeType
    {
        [Description("Exception")]
        EXC,
        [Description("In Transit")]
        INT,
        [Description("Delivered")]
        DEL,
        [Description("Consignment Not Found")]
        CNF
    }

    /// <summary>
    /// The parties of a PELVAVIO consignment address, by name.
    /// </summary>
    public enum AddressType
    {
        ORIGIN,
        DESTINATION
    }

    /// <summary>
    /// What a tracking batch run hands each row: where SPOD batches save their documents.
    /// </summary>
    public class BatchAdditionalSettings
    {
        public string SPODDownloadPath { get; set; }
    }
}
