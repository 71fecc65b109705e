/*
 * Lists three identifier kinds, each labelled by a Description attribute: tracking number, master
 * tracking number and Open Ship ID.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum BatchDeletePackageType
    {
        [System.ComponentModel.Description("Tracking Number")]
        TrackingNumber,
        [System.ComponentModel.Description("Master Tracking Number")]
        MasterTrackingNumber,
        [System.ComponentModel.Description("Open Ship Unique ID")]
        OpenShipID
    }
}
