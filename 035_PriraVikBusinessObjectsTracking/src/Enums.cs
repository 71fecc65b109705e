/*
 * Names the fixed sets of values the tracking objects use: delivery and location kinds, dimension
 * units, notification recipient roles, e-mail formats and languages, carrier codes, freight
 * document and reference-tracking choices, and quick-export formats, plus one module-name
 * constant. Most members carry a System.ComponentModel Description with display text, and the
 * dimension units carry two more attributes. Several enums end with extra names. Some alias an
 * existing value, so two names share one number. Others have no initializer and take the number
 * after the member before them.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Values are explicit from 0 to 14, so the integer for a location does not depend on member
    /// order. default(DeliveryLocation) is APARTMENT_OFFICE because that member is zero.
    /// </summary>
    public enum DeliveryLocation
    {
        [Description("Apartment / Office")]
        APARTMENT_OFFICE = 0,
        [Description("PriraVik Location")]
        PRIRAVIK_LOCATION = 1,
        [Description("Gate House")]
        GATE_HOUSE = 2,
        [Description("Guard or Security Station")]
        GUARD_OR_SECURITY_STATION = 3,
        [Description("In Bond or Cage")]
        IN_BOND_OR_CAGE = 4,
        [Description("Leasing Office")]
        LEASING_OFFICE = 5,
        [Description("Mailroom")]
        MAILROOM = 6,
        [Description("Main Office")]
        MAIN_OFFICE = 7,
        [Description("Manager Office")]
        MANAGER_OFFICE = 8,
        [Description("Other")]
        OTHER = 9,
        [Description("Pharamcy")]
        PHARMACY = 10,
        [Description("Receptionist or Front Desk")]
        RECEPTIONIST_OR_FRONT_DESK = 11,
        [Description("Rental Office")]
        RENTAL_OFFICE = 12,
        [Description("Residence")]
        RESIDENCE = 13,
        [Description("Shipping or Receiving")]
        SHIPPING_RECEIVING = 14
    }

    /// <summary>
    /// Each unit carries a Description, an FSMSEnumValue code and a DropDownDisplay label. IN is 0,
    /// so it is the value an unset unit holds by default.
    /// </summary>
    public enum DimensionMeasurementType
    {
        [Description("Inches")]
        [FSMSEnumValue("I")]
        [DropDownDisplay("IN")]
        IN = 0,
        [Description("Centimeters")]
        [FSMSEnumValue("C")]
        [DropDownDisplay("CM")]
        CM = 1,
    }
    public enum EMailNotificationRecipientType
    {
        [Description("Broker")]
        BROKER = 0,
        [Description("Other")]
        OTHER = 1,
        [Description("Recipient")]
        RECIPIENT = 2,
        /// <summary>
        /// SENDER below aliases SHIPPER, so both equal 3. Enum.GetNames lists both names, but
        /// turning 3 back into text may give either one. Comparing values treats them as one
        /// member, while comparing names does not.
        /// </summary>
        [Description("Shipper")]
        SHIPPER = 3,
        // Further names that callers use.
        [Description("Shipper")]
        SENDER = SHIPPER,
    }
    public enum EmailFormat
    {
        [Description("HTML")]
        HTML = 0,
        [Description("Text")]
        Text = 1,
        [Description("Wireless")]
        Wireless = 2,
        // Further names that callers use.
        Both,
        /// <summary>
        /// Both, just above, and Unknown have no initializer and follow Wireless = 2, so Both is 3
        /// and Unknown is 4. Neither carries a Description.
        /// </summary>
        Unknown,
        /// <summary>
        /// Plain_Text and Rich_Text are aliases of Text (1) and HTML (0), not new values. A switch
        /// therefore cannot hold separate cases for Text and Plain_Text.
        /// </summary>
        [Description("Text")]
        Plain_Text = Text,
        [Description("HTML")]
        Rich_Text = HTML,
    }
    public enum EmailLanguage
    {
        [Description("Danish")]
        Danish = 0,
        [Description("German")]
        German = 1,
        [Description("English")]
        English = 2,
        [Description("Spanish (Latin America)")]
        Spanish_LatinAmerica = 3,
        [Description("Spanish (Spain)")]
        Spanish_Spain = 4,
        [Description("French (Canada)")]
        French_Canada = 5,
        [Description("French (Europe)")]
        French_Eurpoe = 6,
        [Description("Italian")]
        Italian = 7,
        [Description("Kanji (Japan)")]
        Japan = 8,
        [Description("Korean")]
        Korean = 9,
        [Description("Dutch")]
        Dutch = 10,
        [Description("Portuguese")]
        Portuguese = 11,
        [Description("Swedish")]
        Swedish = 12,
        [Description("Chinese (Simplified)")]
        ChineseSimplified = 13,
        [Description("Chinese (Taiwan)")]
        ChineseTaiwan = 14,
        [Description("Chinese (Hong Kong)")]
        ChineseHongKong = 15,
        // Further names that callers use.
        Indonesian,
        /// <summary>
        /// Indonesian, just above, follows ChineseHongKong = 15 and so is 16, which makes Net 17,
        /// Rhaeto_Romanic 18 and Russian 19. A member inserted before them would shift all four
        /// numbers.
        /// </summary>
        Net,
        Rhaeto_Romanic,
        Russian,
        /// <summary>
        /// Every name from here on aliases an earlier language and repeats its Description. For
        /// example, Japan, Japanese and Japanese1 all equal 8.
        /// </summary>
        [Description("Chinese (Simplified)")]
        Chinese_Simplified = ChineseSimplified,
        [Description("Chinese (Taiwan)")]
        Chinese_Traditional = ChineseTaiwan,
        [Description("French (Canada)")]
        French_Canadian = French_Canada,
        [Description("French (Canada)")]
        French1 = French_Canada,
        [Description("French (Europe)")]
        French = French_Eurpoe,
        [Description("Spanish (Spain)")]
        Spanish = Spanish_Spain,
        [Description("Spanish (Latin America)")]
        Spanish1 = Spanish_LatinAmerica,
        [Description("Kanji (Japan)")]
        Japanese = Japan,
        [Description("Kanji (Japan)")]
        Japanese1 = Japan,
        [Description("Italian")]
        Italian1 = Italian,
        [Description("Italian")]
        Italian2 = Italian,
        [Description("Dutch")]
        Dutch1 = Dutch,
        [Description("Portuguese")]
        Brazilian_Portuguese = Portuguese,
    }

    public enum PriraVikCarrier
    {
        [Description("PriraVik Cargo")]
        FDXC = 0,
        [Description("PriraVik Express")]
        FDXE = 1,
        [Description("PriraVik Ground")]
        FDXG = 2,
        [Description("PriraVik Custom Critical")]
        FXCC = 3,
        [Description("PriraVik Freight")]
        FXFR = 4,
        [Description("PriraVik SmartPost")]
        FXSP = 5,
        /// <summary>
        /// Unknown is fixed at 6 and has no Description. FDXF below has no initializer and so
        /// becomes 7.
        /// </summary>
        Unknown = 6,
        // Further names that callers use.
        FDXF
    }

    public enum FreightDocumentType
    {
        [Description("Delivery Documents")]
        DELIVERY_DOCUMENTS = 0,
        [Description("Bill Of Lading")]
        BILL_OF_LADING = 1,
        [Description("LTL Invoice")]
        LTL_INVOICE = 2,
    }
    public enum FreightReferenceTrackingType
    {
        [Description("Track by Sender Main Acct")]
        SENDER_MAIN_ACOUNT = 0,
        [Description("Track by Sender LTL Acct")]
        SENDER_LTL_ACCOUNT = 1,
        [Description("Track by Third Party Account")]
        THIRD_PARTY_ACOUNT_NUMBER = 2,
        [Description("Track by Account Entry")]
        MANUAL_ACCOUNT_NUMBER = 3
    }
    /// <summary>
    /// Values are explicit from 0 to 20, with Unknown at 21 and no Description, so reordering
    /// members leaves each location type's number unchanged.
    /// </summary>
    public enum LocationType
    {
        [Description("Airport")]
        AIRPORT = 0,
        [Description("Customer")]
        CUSTOMER = 1,
        [Description("Customs Broker")]
        CUSTOMS_BROKER = 2,
        [Description("Delivery Location")]
        DELIVERY_LOCATION = 3,
        [Description("Destination Airport")]
        DESTINATION_AIRPORT = 4,
        [Description("Destination PriraVik Facility")]
        DESTINATION_PRIRAVIK_FACILITY = 5,
        [Description("Drop Box")]
        DROP_BOX = 6,
        [Description("Enroute")]
        ENROUTE = 7,
        [Description("PriraVik Facility")]
        PRIRAVIK_FACILITY = 8,
        [Description("PriraVik Office")]
        PRIRAVIK_OFFICE_LOCATION = 9,
        [Description("Interline Carrier")]
        INTERLINE_CARRIER = 10,
        [Description("Non PriraVik Facility")]
        NON_PRIRAVIK_FACILITY = 11,
        [Description("Origin Airport")]
        ORIGIN_AIRPORT = 12,
        [Description("Origin PriraVik Facility")]
        ORIGIN_PRIRAVIK_FACILITY = 13,
        [Description("Pickup Location")]
        PICKUP_LOCATION = 14,
        [Description("PriraVik Airplane")]
        PLANE = 15,
        [Description("Port Of Entry")]
        PORT_OF_ENTRY = 16,
        [Description("Ship And Get")]
        SHIP_AND_GET_LOCATION = 17,
        [Description("Sort Facility")]
        SORT_FACILITY = 18,
        [Description("Turn Point")]
        TURNPOINT = 19,
        [Description("Vehicle")]
        VEHICLE = 20,
        Unknown = 21
    }
    /// <summary>
    /// Name is a const, so assemblies that use it copy the string in when they are built and keep
    /// the old text until they are rebuilt.
    /// </summary>
    public static class ModuleName
    {
        public const string Name = "Tracking Business Object";
    }

    /// <summary>
    /// Choose is 0 and is therefore the default value. None has no initializer or Description and
    /// becomes 4, after CSV = 3.
    /// </summary>
    public enum QuickExportType
    {
        [Description("Choose Quick Export")]
        Choose = 0,
        [Description("XLSX:   Excel 2007+")]
        XLSX = 1,
        [Description("XLS: Excel pre-2007")]
        XLS = 2,
        [Description("CSV:      ',' Comma")]
        CSV = 3,
        // Further names that callers use.
        None
    }
}
