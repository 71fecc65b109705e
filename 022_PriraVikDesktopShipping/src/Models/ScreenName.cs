/*
 * Names the shipping screens and popups by string. The constant's text, not its identifier, is the
 * value that gets compared or looked up. Several values differ from their constant names, so
 * search for a screen by its text rather than by the identifier.
 */
namespace PriraVik.Desktop.Shipping.Models
{
    public static class ScreenName
    {
        /// <summary>
        /// Has the same text as ModuleName.Name and SettingsName.Name, but these are separate
        /// constants, so changing one does not change the others.
        /// </summary>
        public const string SHIP = "Shipping";
        public const string SHIP_ALERT = "ShipAlert";
        public const string PRIORITY_ALERT = "PriorityAlert";
        public const string DRY_ICE = "DryIce";
        public const string TRACK_SHIPMENT = "TrackShipment";
        public const string COD = "COD";
        public const string ADDRESSBOOK_POPUP = "AddressBookPopup";
        public const string DANGEROUS_GOODS = "DangerousGoods";
        /// <summary>
        /// HOLD_AT_LOCATION's text is a prefix of HOLD_AT_LOCATION_SELECT's, so a prefix match on
        /// the first also matches the second.
        /// </summary>
        public const string HOLD_AT_LOCATION = "HoldAtPriraVikLocation";
        public const string HOLD_AT_LOCATION_SELECT = "HoldAtPriraVikLocationSelectionWindow";
        public const string HOME_DELIVERY_OPTIONS = "HomeDeliveryOptions";
        public const string HAZARDOUS_MATERIALS = "HazardousMaterials";
        /// <summary>
        /// Its text is MultiPieceShipment, which matches the multi-piece panel that the LANNEVEL_
        /// focus flags refer to.
        /// </summary>
        public const string LANNEVEL = "MultiPieceShipment";
        public const string NAFTA_CERTIFICATE_OF_ORIGIN = "NaftaCertificateOfOrigin";
        public const string BSO = "BrokerSelect";
        public const string IPD_DASHBOARD = "IPDDashBoard";
        public const string IPD_CREATE = "IPDCreate";
        public const string HANDLING_CHARGES = "AdditionalHandlingCharges";
        /// <summary>
        /// Has its own value, so a lookup by this name reaches the delete shipment
        /// screen.
        /// </summary>
        public const string DELETE_SHIPMENT = "DeleteShipment";
        public const string PREASSIGNED_TRACKING_NUMBER = "PreassignedTrackingNumber";
        public const string CLOSE = "Close";
        public const string TRACKING_NUMBERS = "TrackingNumbers";
        /// <summary>
        /// The two rate constants have different text: one names the single-service charges screen
        /// and the other the rate-all-services screen.
        /// </summary>
        public const string RATE_SHIPMENT_CHARGES_SCREEN = "SingleServiceShipmentChargesScreen";
        public const string RATE_ALL_SHIPMENT_CHARGES = "RateAllServicesScreen";
        public const string IOR = "IORScreen";
        public const string PROFILES = "ShippingProfiles";
        public const string LTL_CUSTOM_DELIVERY_OPTIONS = "LTLCustomDeliveryOptions";
        public const string LTL_EMAIL_DOCUMENTS = "LTLEmailDocuments";
        public const string LTL_ADDRESS_LABELS = "LTLAddressLabels";
        public const string LTL_BILLING_ADDRESS = "LTLBillingAddress";
        public const string EXTENDED_KEYS = "ExtendedKeyFields";
        public const string EDIT_OPEN_SHIPMENT = "EditOpenShipment";
        public const string CUSTOM_LABELS = "CustomLabelsSetup";

    }
}
