using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One record of a batch confirm import: the open shipment's tracking number, how it is
    /// confirmed, and the values that replace the saved ones where the Update flags say so.
    /// </summary>
    public class BatchConfirmItem
    {
        public string TrackingNumber { get; set; }
        public EditConfirmType EditConfirmType { get; set; }
        public bool UpdateWeight { get; set; }
        public double Weight { get; set; }
        public bool UpdateDimensions { get; set; }
        public Dimensions Dimensions { get; set; }
        public double TotalCustomsValue { get; set; }
        public NAFTARoles NAFTARole { get; set; }
        public ElectronicTradeDocuments ETDData { get; set; }
    }
}
