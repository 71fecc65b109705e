using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One record of a batch delete import: which shipment or package to delete, found by the
    /// identifier of the given kind, for the given sender.
    /// </summary>
    public class BatchDeleteItem
    {
        public BatchDeleteShipmentType DeleteType { get; set; }
        public BatchDeletePackageType DeleteIdentifierType { get; set; }
        public string Identifier { get; set; }
        public string SenderID { get; set; }
        public string AccountNumber { get; set; }
    }
}
