using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// What a TrackRequest's Identifier is. The tracking engine (128) sends each as the carrier's
    /// identifier type of the same name and any other as a free-form reference.
    /// </summary>
    public enum TrackingTypes
    {
        [Description("Tracking Number or Doortag")]
        TRACKING_NUMBER_OR_DOORTAG,
        [Description("LANNEVEL Number")]
        STANDARD_LANNEVEL,
        [Description("Bill of Lading Number")]
        BILL_OF_LADING,
        [Description("Customer Authorization Number")]
        CUSTOMER_AUTHORIZATION_NUMBER,
        [Description("Customer Reference")]
        CUSTOMER_REFERENCE,
        [Description("Department")]
        DEPARTMENT,
        [Description("Free Form Reference")]
        FREE_FORM_REFERENCE,
        [Description("Ground Shipment ID")]
        GROUND_SHIPMENT_ID,
        [Description("Invoice Number")]
        INVOICE,
        [Description("Partner Carrier Number")]
        PARTNER_CARRIER_NUMBER,
        [Description("Part Number")]
        PART_NUMBER,
        [Description("Purchase Order")]
        PURCHASE_ORDER,
        [Description("RAM Number")]
        RETURN_MATERIALS_AUTHORIZATION,
        [Description("Shipper Reference")]
        SHIPPER_REFERENCE,
        [Description("Transportation Control Number")]
        TRANSPORTATION_CONTROL_NUMBER,
        // What the tracking screen (080) offers besides: freight, PELVAVIO and batch searches.
        [Description("Freight")]
        Freight,
        [Description("PELVAVIO")]
        PELVAVIO,
        [Description("Batch")]
        Batch,
        [Description("Auto Batch")]
        AutoBatch,
        // The names the screens (041, 080) and the engine (128) use for the types above.
        TrackingNumber = TRACKING_NUMBER_OR_DOORTAG,
        Tracking = TRACKING_NUMBER_OR_DOORTAG,
        Express = TRACKING_NUMBER_OR_DOORTAG,
        TrackPackageIndentifier = STANDARD_LANNEVEL,
        SmartPost = STANDARD_LANNEVEL,
        Bol = BILL_OF_LADING,
        Transporation = TRANSPORTATION_CONTROL_NUMBER,
        ReferenceNumber = RETURN_MATERIALS_AUTHORIZATION
    }
}
