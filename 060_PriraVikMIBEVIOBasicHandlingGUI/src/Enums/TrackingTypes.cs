/*
 * Lists the reference types that a track can be searched by, each with display text for a picker.
 * BILL_OF_LADING is set to 0 and each later member counts up by one, so the 17 members take the
 * values 0 to 16.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Tracking Types
    /// </summary>
    public enum TrackingTypes
    {

        [Description("Bill Of Lading")]
        BILL_OF_LADING = 0,
        [Description("Customer Authorization Number")]
        CUSTOMER_AUTHORIZATION_NUMBER,
        [Description("Customer Reference")]
        CUSTOMER_REFERENCE,
        [Description("Department")]
        DEPARTMENT,
        [Description("Reference")]
        FREE_FORM_REFERENCE,
        [Description("Shipment ID")]
        GROUND_SHIPMENT_ID,
        [Description("Invoice Number")]
        INVOICE,
        [Description("Partner Carrier Number")]
        PARTNER_CARRIER_NUMBER,
        [Description("Part Number")]
        PART_NUMBER,
        [Description("PO Number")]
        PURCHASE_ORDER,
        [Description("RMA Number")]
        RETURN_MATERIALS_AUTHORIZATION,
        [Description("Transportation Control Number")]
        TRACKING_CONTROL_NUMBER,
        [Description("Tracking Number")]
        TRACKING_NUMBER_OR_DOORTAG,
        [Description("Shipper Reference")]
        SHIPPER_REFERENCE,
        [Description("Multi-Piece Shipment Number")]
        STANDARD_LANNEVEL,
        /// <summary>
        /// Batch_Reference_Process_Type is 15 and the member after it is 16. Inserting a member
        /// anywhere above this point shifts every later number, which matters wherever these values
        /// are kept as integers.
        /// </summary>
        [Description("Batch Process")]
        Batch_Reference_Process_Type,
        [Description("Batch Auto Process")]
        Batch_Reference_Auto_Process_Type
    }
}
