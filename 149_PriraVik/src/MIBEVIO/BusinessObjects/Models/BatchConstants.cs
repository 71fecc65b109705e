/*
 * Holds string constants that identify kinds of batch operation and name the column headings
 * defined in the mapping configuration. The first groups are opaque identifiers that tell
 * grouping, writeback, tracking, reference, SPOD, ship alert, rating and transit-time batches
 * apart. The rest are headings built from segments joined by ⇒. Every member is a compile-time
 * const, so its value is copied into each assembly that uses it. A change made here therefore
 * reaches that assembly only after it is rebuilt.
 */
using System;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// The class has no fields or methods, only const members, which are read through the type
    /// name.
    /// </summary>
    public class BatchConstants
    {    
        //static constants for finding FieldMappingID for grouping columns
        public const string BATCH_TRACKING_GROUPING_ID = "TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D";
        /// <summary>
        /// The three writeback identifiers end in the same suffix, so only the text before that
        /// suffix tells them apart; a comparison must use the whole string.
        /// </summary>
        public const string SHIP_ALERT_BATCH_Writeback = "ShpAlrtWriteback-9FE4-AGHB46D";
        /// <summary>
        /// Like its neighbours, this value is matched as an exact string; nothing in the code here
        /// splits or parses it.
        /// </summary>
        public const string SPOD_BATCH_Writeback = "SPODWriteback-9FE4-AGHB46D";
        public const string TRACKING_BATCH_Writeback = "TrackingWriteback-9FE4-AGHB46D";

        #region TracingType Constants


        /// <summary>
        /// Tracing-type identifiers. Each one is compared whole, so every character, including the
        /// hyphenated tail, must match exactly.
        /// </summary>
        public const string TRACKING_BATCH = "Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D";
        public const string TRACKING_REFERENCE_BATCH = "TrackReference-BA139CDD9E39";
        public const string SPOD_BATCH = "TrackSPOD-A1EF57AE3892";
        public const string ShipAlert_BATCH = "ShipAlert-EF57AE3892";
        
        #endregion

        #region Rating Constants

        /// <summary>
        /// Identifiers for the rating and transit-time batches. As with the tracing ones, only
        /// exact equality of the full text matters.
        /// </summary>
        public const string BATCH_RATING_GROUPING_ID = "BatchRate_Group_ID_20151104";
        public const string BATCH_RATING_ALL_SIMPLE_ID = "BatchRate_All_ID_20151104";
        public const string BATCH_RATING_SIMPLE_ID = "BatchRate_Simple_ID_20151104";
        public const string BATCH_TRANSITTIMES_SIMPLE_ID = "BatchTransitTimes_ID_20151104";
        #endregion

        #region Excel Column Headings defined in the Mapping xml file
        /// <summary>
        /// Starting of type references in mappingconfig.xml for service and package options
        /// </summary>
        public const String colStart = "SimpleSource⇒";

        /// displayed return charges 
        public const string BatchDisplayedCharges_TransitTimeVisible = "Display Charges ⇒ Display Transit Times";
        /// <summary>
        /// Unlike the Shipment headings, this value has no leading section name and starts directly
        /// with ⇒.
        /// </summary>
        public const string CalculateHandlingCharge = "⇒ Calculate Handling Charge Flag";
        #region shipment
        /// <summary>
        /// Shipment headings follow the pattern section ⇒ subsection ⇒ field; for example, Shipment
        /// ⇒ Sender ⇒ Country names the sender's country.
        /// </summary>
        public const string Shipment_Sender_Country = "Shipment ⇒ Sender ⇒ Country";
        public const string Shipment_Sender_Zip = "Shipment ⇒ Sender ⇒ Zip";
        public const string Shipment_Recipient_Country = "Shipment ⇒ Recipient ⇒ Country";
        /// <summary>
        /// The trailing space after City, and after Zip on the next line, is part of each value, so
        /// a lookup by exact text must include it.
        /// </summary>
        public const string Shipment_Recipient_City = "Shipment ⇒ Recipient ⇒ City ";
        public const string Shipment_Recipient_Zip = "Shipment ⇒ Recipient ⇒ Zip ";
        public const string Shipment_Recipient_IsResidential = "Shipment ⇒ Recipient ⇒ Residential Flag";
        public const string Shipment_Packages_NumberOfPackages = "Shipment ⇒ Packages ⇒ Number of Packages";
        public const string Shipment_Packages_Weight = "Shipment ⇒ Packages ⇒ Weight";
        public const string Shipment_ServiceType = "Shipment ⇒ Service Type";
        

        #region ExtendedColumns

        /// <summary>
        /// Spacing around ⇒ is part of each value and varies between headings; here there is no
        /// space before Package Type. Compare against the constant rather than retyping the text.
        /// </summary>
        public const string Shipment_PackageType = "Shipment ⇒Package Type";
        public const string Shipment_ShipDate = "Shipment ⇒ Ship Date";
        public const string Shipment_Packages_SpecialServices_DeclaredValueAmount = "Shipment ⇒ Packages ⇒ Special Services ⇒ Declared Value Amount";
        public const string Shipment_CustomsValueCurrency = "Shipment ⇒ Customs Value Currency";
        public const string Shipment_DeclaredValueCurrency = "Shipment ⇒ Declared Value Currency";
        public const string Shipment_Packages_Dimensions_Length = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Length";
        public const string Shipment_Packages_Dimensions_Width = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Width";
        public const string Shipment_Packages_Dimensions_Height = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Height";
        public const string Shipment_ShipmentSpecialServices_SignatureOptions = "Shipment ⇒Shipment Special Services ⇒ Signature Options";
        public const string Shipment_Packages_SpecialServices_DangerousGoodsType = "Shipment ⇒ Packages ⇒ Special Services ⇒ Dangerous Goods Type";
        /// <summary>
        /// Here there is no space between Shipment and the first ⇒.
        /// </summary>
        public const string Shipment_Packages_SpecialServices_IsDryIce = "Shipment⇒ Packages ⇒ Special Services ⇒ Dry Ice Flag";
        public const string Shipment_ShipmentSpecialServices_SaturdayDelivery = "Shipment ⇒ Shipment Special Services ⇒ Saturday Delivery Flag";
        public const string Shipment_ShipmentSpecialServices_COD = "Shipment ⇒Shipment Special Services ⇒ COD Flag";
        public const string Shipment_ShipmentSpecialServices_BrokerSelect = "Shipment ⇒ Shipment Special Services ⇒ Broker Select Flag";
        public const string Shipment_ShipmentSpecialServices_CODAmount = "Shipment ⇒ Shipment Special Services ⇒ COD Amount";
        public const string Shipment_ShipmentSpecialServices_BrokerClearanceBrokerageType = "Shipment ⇒ Shipment Special Services ⇒ Broker Clearance Brokerage";
        public const string Shipment_ShipmentSpecialServices_HomeDeliveryOptions = "Shipment ⇒ Shipment Special Services ⇒ Home Delivery Options";
        public const string Shipment_ShipmentSpecialServices_Returns = "Shipment ⇒ Shipment Special Services ⇒ Returns";
        public const string Shipment_SmartPost_HubID = "Shipment ⇒ SmartPost ⇒ Hub ID";
        public const string Shipment_SmartPost_EndorsementType = "Shipment ⇒ SmartPost ⇒ Endorsement Type";
        public const string Shipment_LTLFreight_LTLLineItems_Packaging = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ LTL Packaging";
        public const string Shipment_LTLFreight_LTLFreightPayorRoleType = "Shipment ⇒ LTL Freight ⇒ LTL Freight Payor Role Type";
        public const string Shipment_LTLFreight_LTLPaymentType = "Shipment ⇒ LTL Freight ⇒ LTL Payment Type";
        public const string Shipment_LTLFreight_BillingAddress_AccountNumber = "Shipment ⇒ LTL Freight ⇒Billing Address ⇒Account Number";
        /// <summary>
        /// The constant's name ends in NMFCClass, but its text names the NMFC Item Number. Matching
        /// uses the text, and the text also lacks spaces after each ⇒.
        /// </summary>
        public const string Shipment_LTLFreight_LTLLineItems_NMFCClass = "Shipment ⇒LTL Freight ⇒LTL Line Items ⇒NMFC Item Number";
        public const string Shipment_LTLFreight_SpecialServices_InsideDelivery = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Delivery";
        public const string Shipment_LTLFreight_SpecialServices_InsidePickup = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Pickup";
        public const string Shipment_LTLFreight_LTLLineItems_HazMatFlag = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ HazMat Flag";
        public const string Shipment_LTLFreight_SpecialServices_LiftgateAtDelivery = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Delivery";
        public const string Shipment_LTLFreight_SpecialServices_LiftgateAtPickup = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Pickup";
        public const string Shipment_LTLFreight_SpecialServices_FreezableProtection = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Freezable Protection";
        public const string Shipment_LTLFreight_SpecialServices_CallBeforeDelivery = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Call Before Delivery";
        public const string Shipment_LTLFreight_SpecialServices_LimitedAccessDelivery = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Delivery";
        public const string Shipment_LTLFreight_SpecialServices_LimitedAccessPickup = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Pickup";
        public const string Shipment_LTLFreight_SpecialServices_OversizeExtremeLength = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Oversize Extreme Length";
        #endregion
        #endregion

        /// displayed return charges 
        public const string BatchDisplayedCharges_NetChargeVisible = "Display Charges ⇒ Display Net Charges";
        /// <summary>
        /// Sits in the same Display Charges section as BatchDisplayedCharges_TransitTimeVisible and
        /// the net-charge heading above it.
        /// </summary>
        public const string BatchDisplayedCharges_ListChargeVisible = "Display Charges ⇒ Display List Charges";

        //CSP Pricing - Look up 
        public const string TimeInTransit_IncludeExpressFreight = "Time in Transit ⇒ Include Express Freight Flag";
        //displayed service types
        public const string BatchDisplayedServiceTypes_GroundVisible = "Display Service Types ⇒ Display Ground";
        /// <summary>
        /// Each of these headings pairs the Display Service Types section with one service family:
        /// ground, home delivery, domestic express, domestic express freight and international
        /// express freight.
        /// </summary>
        public const string BatchDisplayedServiceTypes_HomeDeliveryVisible = "Display Service Types ⇒ Display Home Delivery";
        public const string BatchDisplayedServiceTypes_DomesticExpressVisible = "Display Service Types ⇒ Display Domestic Express";
        public const string BatchDisplayedServiceTypes_DomesticExpressFreightVisible = "Display Service Types ⇒ Display Domestic Express Freight";
        public const string BatchDisplayedServiceTypes_InternationalExpressFreightVisible = "Display Service Types ⇒ Display International Express Freight";
        
        #endregion

        #region Tracking Excel Columns , which are hosted in the mapping file
        
        /// <summary>
        /// Tracking headings start with ⇒ and carry no section name, in the same form as
        /// CalculateHandlingCharge.
        /// </summary>
        public const string ShipDate = "⇒ Estimated Ship Date";
        public const string AccountNumberRef = "⇒ Account Number";
        /// <summary>
        /// Differs from AccountNumberRef only by the extra / SPOD Group Number text. An exact match
        /// keeps the two apart, but a prefix or StartsWith test on AccountNumberRef would also
        /// match this heading.
        /// </summary>
        public const string AccountNumberSPOD = "⇒ Account Number / SPOD Group Number";
        public const string Path = "⇒ Download Folder";

        /// <summary>
        /// Tracking-number, reference and scan-detail headings share the same leading ⇒ form.
        /// </summary>
        public const string TrackingNumber = "⇒ Tracking Number";
        public const string Reference = "⇒ Reference";
        public const string DetailScans = "⇒ Scan Details";
        /// <summary>
        /// This value has no space between ⇒ and Search, unlike the other tracking headings.
        /// </summary>
        public const string TrackingRange = "⇒Search Day Range";

        #endregion
    }
}
