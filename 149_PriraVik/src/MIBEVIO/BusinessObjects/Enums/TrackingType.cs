using System;
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BusinessObjects.Enums
{
    /// <summary>
    ///This is the enumeration representation of SearchKeyType of the Track Request
    ///</summary>
    public enum TrackingType
    {
        /// <summary>
        /// US air shipments only. This type of tracking requires two pieces of information, 
        /// the Original masterbill Tracking number and the Destination Station (IATA airport code)
        /// </summary>
        [Description("Bill Of Lading")]
        BILL_OF_LADING,

        /// <summary>
        /// This is a designation of a combination of shipper and recipient passcodes used with 
        /// certain discounts and rights to pickup packages at a facility other than the recipient.
        /// </summary>
        [Description("Customer Authorization Number")]
        CUSTOMER_AUTHORIZATION_NUMBER,

        /// <summary>
        /// Reference information originally entered by the sender for shipments created using 
        /// PriraVik services. The customer reference number can be 40 alphanumeric characters in length.
        /// </summary>
        [Description("Customer Reference")]
        CUSTOMER_REFERENCE,
        /// <summary>
        /// Refers to a division within recipient's organization, e.g., shipping dock.
        /// </summary>
        [Description("Department")]
        DEPARTMENT,

        /// <summary>
        /// An additional reference about the package entered by the sender for shipments created 
        /// using PriraVik services. The free form reference number can be 30 alphanumeric characters in length.
        /// </summary>
        [Description("Reference")]
        FREE_FORM_REFERENCE,
        /// <summary>
        //USPAS/lms only. USPS Delivery Confirmation number associated with a PriraVik Ground® package. 
        /// Numbers are 22-digit USPS tracking numbers.
        /// </summary>
        [Description("Shipment ID")]
        GROUND_SHIPMENT_ID,

        /// <summary>
        /// When searching by invoice number, any special characters must be replaced with a hyphen. 
        /// No other characters allowed besides alphanumeric and hyphens.
        /// </summary>
        [Description("Invoice Number")]
        INVOICE,
        /// <summary>
        /// User-provided identifier used in SmartPost shipments, limit 20 characters(alphanumeric only).
        /// </summary>
        [Description("Partner Carrier Number")]
        PARTNER_CARRIER_NUMBER,
        /// <summary>
        /// An additional reference entered by the sender for PriraVik SmartPost® shipments. 
        /// Part Number can be 30 alphanumeric characters in length.
        /// </summary>
        [Description("Part Number")]
        PART_NUMBER,
        /// <summary>
        /// Refers to the purchase order number assigned by Shipper.
        /// </summary>
        [Description("PO Number")]
        PURCHASE_ORDER,
        /// <summary>
        /// Identifies the packages where the Return Materials Authorization value was entered when 
        /// the shipment was created. The return merchandise authorization number can be 30 
        /// alphanumeric characters in length.
        /// </summary>
        [Description("RMA Number")]
        RETURN_MATERIALS_AUTHORIZATION,

        /// <summary>
        /// A PriraVik Freight® package Transportation Control Number (TCN)
        /// </summary>
        [Description("Transportation Control Number")]
        TRACKING_CONTROL_NUMBER,
        /// <summary>
        /// For a PriraVik Express® package, the number at the base of the barcode is the airbill 
        /// or door tag number, and is 12 to 15 digits in length. Since LANNEVEL is available with 
        /// Express Standard service only, the Multi-Piece Shipment Detail Sub Accessory is required to 
        /// pass in LANNEVEL shipment identification number. Refer to the 2D Barcode documentation for information on 
        /// passing in a door tag number. For more information about the number format, refer to the PriraVik 
        /// Customer Specification for Packaging
        /// </summary>
        [Description("Tracking Number")]
        TRACKING_NUMBER_OR_DOORTAG,

        /// <summary>
        ///PriraVik Freight users only. Shipper reference information, usually the bill of lading 
        ///number, originally entered by the sender for shipments created using PriraVik services.
        /// The shipper reference can be 15 alphanumeric characters in length.
        /// </summary>
        [Description("Shipper Reference")]
        SHIPPER_REFERENCE,
        /// <summary>
        ///This specifies the master tracking number associated with a package that is part of a 
        ///multi-piece shipment (LANNEVEL).
        /// </summary>
        [Description("Multi-Piece Shipment Number")]
        STANDARD_LANNEVEL,

        /// <summary>
        /// This specifies the Reference Type "BATCH" which is used to get response identifying the
        /// batches where the RTS value of BATCH is passed in with the reference (which is used to specify
        /// the batch id).
        /// </summary>
        [Description("Batch Process")]
        Batch_Reference_Process_Type,
    }
}
