using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// The kinds of identifiers a track reply lists for a shipment. The descriptions are the labels
    /// References gives them; the tracking engine (128) matches the carrier's identifier types by
    /// member name; CUST_REF and ORIGIN_CONSIGNMENT are the names the engine and the PELVAVIO
    /// tracking use for references that have no property of their own, and the PELVAVIO tracking's
    /// Customer_Reference is CUSTOMER_REFERENCE.
    /// </summary>
    public enum ReturnedTrackingIdenfitiers
    {
        [Description("Bill of Lading Number")]
        BILL_OF_LADING,
        [Description("COD Return Tracking Number")]
        COD_RETURN_TRACKING_NUMBER,
        [Description("Customer Authorization Number")]
        CUSTOMER_AUTHORIZATION_NUMBER,
        [Description("Customer Reference")]
        CUSTOMER_REFERENCE,
        [Description("Department")]
        DEPARTMENT,
        [Description("Document Airway Bill")]
        DOCUMENT_AIRWAY_BILL,
        [Description("Free Form Reference")]
        FREE_FORM_REFERENCE,
        [Description("Ground International No.")]
        GROUND_INTERNATIONAL,
        [Description("Ground Shipment ID")]
        GROUND_SHIPMENT_ID,
        [Description("Group LANNEVEL Number")]
        GROUP_LANNEVEL,
        [Description("Invoice Number")]
        INVOICE,
        [Description("Job Global Tracking Number")]
        JOB_GLOBAL_TRACKING_NUMBER,
        [Description("Order Global Tracking Number")]
        ORDER_GLOBAL_TRACKING_NUMBER,
        [Description("Order To Pay Number")]
        ORDER_TO_PAY_NUMBER,
        [Description("Outbound Link To Return Number")]
        OUTBOUND_LINK_TO_RETURN,
        [Description("Partner Carrier Number")]
        PARTNER_CARRIER_NUMBER,
        [Description("Part Number")]
        PART_NUMBER,
        [Description("Purchase Order")]
        PURCHASE_ORDER,
        [Description("Reroute Tracking Number")]
        REROUTE_TRACKING_NUMBER,
        [Description("Return To Shipper Tracking Number")]
        RETURNED_TO_SHIPPER_TRACKING_NUMBER,
        [Description("RAM Number")]
        RETURN_MATERIALS_AUTHORIZATION,
        [Description("Shipper Reference")]
        SHIPPER_REFERENCE,
        [Description("LANNEVEL Number")]
        STANDARD_LANNEVEL,
        [Description("Tracking Number or Doortag")]
        TRACKING_NUMBER_OR_DOORTAG,
        [Description("Transportation Control Number")]
        TRANSPORTATION_CONTROL_NUMBER,
        CUST_REF,
        ORIGIN_CONSIGNMENT,
        [Description("Customer Reference")]
        Customer_Reference = CUSTOMER_REFERENCE
    }
}
