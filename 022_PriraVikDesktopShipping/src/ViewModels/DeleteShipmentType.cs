/*
 * Lists the six fields a shipment can be looked up by for deletion, numbered 0 to 5. Each has a
 * Description attribute that holds its display text.
 */
namespace PriraVik.Desktop.Shipping.ViewModels
{
    public enum DeleteShipmentType
    {
        [System.ComponentModel.Description("Shipment ID")]
        OpenShipID = 0,
        [System.ComponentModel.Description("Tracking Number")]
        TrackingNo = 1,
        [System.ComponentModel.Description("Master Tracking Number")]
        MasterTrackingNo = 2,
        [System.ComponentModel.Description("PO Number")]
        PONumber = 3,
        [System.ComponentModel.Description("Reference")]
        ReferenceNumber = 4,
        [System.ComponentModel.Description("Invoice Number")]
        InvoiceNumber = 5,
    }
}
