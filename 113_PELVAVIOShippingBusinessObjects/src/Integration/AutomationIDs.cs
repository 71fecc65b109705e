/*
 * Defines string identifiers, grouped by name prefix, for the batch links, address editor, sender
 * and recipient, shipment details and options, packages, articles, customs and payment, buttons,
 * manual consignment entry, integration extended items, record links and lookup keys, the
 * commercial invoice, copies and custom buttons. Most values equal their constant's name, but
 * several differ in spelling, case or underscores, so anything matching these strings must use the
 * value, not the name. Nearly all members are const, which the compiler copies into every assembly
 * that uses them; changing a value means rebuilding those assemblies too.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Has no instance members; every member is a constant or a static field reached through the
    /// type name.
    /// </summary>
    public class AutomationIDs
    {
        /// <summary>
        /// Identifiers for the batch link actions and the integration ID field; each value repeats
        /// its constant name exactly.
        /// </summary>
        public const string PELVAVIO_LINK_BATCH_RUN = "PELVAVIO_LINK_BATCH_RUN";
        public const string PELVAVIO_LINK_BATCH_EDIT = "PELVAVIO_LINK_BATCH_EDIT";
        public const string PELVAVIO_LINK_BATCH_CLEAR = "PELVAVIO_LINK_BATCH_CLEAR";
        public const string PELVAVIO_LINK_BATCH_CANCEL = "PELVAVIO_LINK_BATCH_CANCEL";
        public const string PELVAVIO_LINK_INTEGRATION_ID = "PELVAVIO_LINK_INTEGRATION_ID";

        public const string PELVAVIO_USER_PROFILE = "PELVAVIO_USER_PROFILE";

        /// <summary>
        /// Declared static rather than const, so its value is read at run time, can be reassigned
        /// by any code, and cannot be used as a switch case label or an attribute argument, unlike
        /// its neighbours.
        /// </summary>
        public static string PELVAVIO_EDIT_ADDRESS_ADDRESS1 = "PELVAVIO_EDIT_ADDRESS_ADDRESS1";
        /// <summary>
        /// The rest of the address editor fields are const; ADDRESS1 is the only member of this
        /// group that is not.
        /// </summary>
        public const string PELVAVIO_EDIT_ADDRESS_ID = "PELVAVIO_EDIT_ADDRESS_ID";
        public const string PELVAVIO_EDIT_ADDRESS_COMPANY = "PELVAVIO_EDIT_ADDRESS_COMPANY";
        public const string PELVAVIO_EDIT_ADDRESS_CONTACT = "PELVAVIO_EDIT_ADDRESS_CONTACT";
        public const string PELVAVIO_EDIT_ADDRESS_ADDRESS2 = "PELVAVIO_EDIT_ADDRESS_ADDRESS2";
        public const string PELVAVIO_EDIT_ADDRESS_ADDRESS3 = "PELVAVIO_EDIT_ADDRESS_ADDRESS3";
        public const string PELVAVIO_EDIT_ADDRESS_CITY = "PELVAVIO_EDIT_ADDRESS_CITY";
        public const string PELVAVIO_EDIT_ADDRESS_STATE = "PELVAVIO_EDIT_ADDRESS_STATE";
        public const string PELVAVIO_EDIT_ADDRESS_POSTAL_CODE = "PELVAVIO_EDIT_ADDRESS_POSTAL_CODE";
        public const string PELVAVIO_EDIT_ADDRESS_TELEPHONE = "PELVAVIO_EDIT_ADDRESS_TELEPHONE";
        public const string PELVAVIO_EDIT_ADDRESS_TELEPHONE_EXT = "PELVAVIO_EDIT_ADDRESS_TELEPHONE_EXT";
        public const string PELVAVIO_EDIT_ADDRESS_EMAIL = "PELVAVIO_EDIT_ADDRESS_EMAIL";
        public const string PELVAVIO_EDIT_ADDRESS_EMAIL_NOTIFICATION = "PELVAVIO_EDIT_ADDRESS_EMAIL_NOTIFICATION";
        public const string PELVAVIO_EDIT_ADDRESS_COUNTRY = "PELVAVIO_EDIT_ADDRESS_COUNTRY";
        public const string PELVAVIO_EDIT_ADDRESS_TAX_ID = "PELVAVIO_EDIT_ADDRESS_TAX_ID";
        public const string PELVAVIO_EDIT_ADDRESS_ACCOUNT_NUMBER = "PELVAVIO_EDIT_ADDRESS_ACCOUNT_NUMBER";
        public const string PELVAVIO_EDIT_ADDRESS_STATE_TEXT = "PELVAVIO_EDIT_ADDRESS_STATE_TEXT";

        /// <summary>
        /// Sender fields mirror the address editor set plus a collapsed address entry, but have no
        /// COUNTRY, TAX_ID, ACCOUNT_NUMBER or STATE_TEXT identifier.
        /// </summary>
        public const string PELVAVIO_SENDER_ID = "PELVAVIO_SENDER_ID";
        /// <summary>
        /// Like the address editor's ADDRESS1, this is a mutable static field rather than a const,
        /// so it is evaluated at run time and cannot appear where a constant is required.
        /// </summary>
        public static string PELVAVIO_SENDER_ADDRESS1 = "PELVAVIO_SENDER_ADDRESS1";
        public const string PELVAVIO_SENDER_COMPANY = "PELVAVIO_SENDER_COMPANY";
        public const string PELVAVIO_SENDER_CONTACT = "PELVAVIO_SENDER_CONTACT";
        public const string PELVAVIO_SENDER_ADDRESS2 = "PELVAVIO_SENDER_ADDRESS2";
        public const string PELVAVIO_SENDER_ADDRESS3 = "PELVAVIO_SENDER_ADDRESS3";
        public const string PELVAVIO_SENDER_CITY = "PELVAVIO_SENDER_CITY";
        public const string PELVAVIO_SENDER_STATE = "PELVAVIO_SENDER_STATE";
        public const string PELVAVIO_SENDER_POSTAL_CODE = "PELVAVIO_SENDER_POSTAL_CODE";
        public const string PELVAVIO_SENDER_TELEPHONE = "PELVAVIO_SENDER_TELEPHONE";
        public const string PELVAVIO_SENDER_TELEPHONE_EXT = "PELVAVIO_SENDER_TELEPHONE_EXT";
        public const string PELVAVIO_SENDER_EMAIL = "PELVAVIO_SENDER_EMAIL";
        public const string PELVAVIO_SENDER_EMAIL_NOTIFICATION = "PELVAVIO_SENDER_EMAIL_NOTIFICATION";
        public const string PELVAVIO_SENDER_COLLAPSED_ADDRESS = "PELVAVIO_SENDER_COLLAPSED_ADDRESS";

        /// <summary>
        /// Recipient fields cover the same set as the sender, but ADDRESS1 here is a true const;
        /// TELEPHONE_EXT is declared last, and declaration order has no effect on any value.
        /// </summary>
        public const string PELVAVIO_RECIPIENT_ID = "PELVAVIO_RECIPIENT_ID";
        public const string PELVAVIO_RECIPIENT_COMPANY = "PELVAVIO_RECIPIENT_COMPANY";
        public const string PELVAVIO_RECIPIENT_CONTACT = "PELVAVIO_RECIPIENT_CONTACT";
        public const string PELVAVIO_RECIPIENT_ADDRESS1 = "PELVAVIO_RECIPIENT_ADDRESS1";
        public const string PELVAVIO_RECIPIENT_ADDRESS2 = "PELVAVIO_RECIPIENT_ADDRESS2";
        public const string PELVAVIO_RECIPIENT_ADDRESS3 = "PELVAVIO_RECIPIENT_ADDRESS3";
        public const string PELVAVIO_RECIPIENT_CITY = "PELVAVIO_RECIPIENT_CITY";
        public const string PELVAVIO_RECIPIENT_STATE = "PELVAVIO_RECIPIENT_STATE";
        public const string PELVAVIO_RECIPIENT_POSTAL_CODE = "PELVAVIO_RECIPIENT_POSTAL_CODE";
        public const string PELVAVIO_RECIPIENT_TELEPHONE = "PELVAVIO_RECIPIENT_TELEPHONE";
        public const string PELVAVIO_RECIPIENT_EMAIL = "PELVAVIO_RECIPIENT_EMAIL";
        public const string PELVAVIO_RECIPIENT_EMAIL_NOTIFICATION = "PELVAVIO_RECIPIENT_EMAIL_NOTIFICATION";
        public const string PELVAVIO_RECIPIENT_COLLAPSED_ADDRESS = "PELVAVIO_RECIPIENT_COLLAPSED_ADDRESS";
        public const string PELVAVIO_RECIPIENT_TELEPHONE_EXT = "PELVAVIO_RECIPIENT_TELEPHONE_EXT";

        /// <summary>
        /// Pickup and delivery address selectors; these and the shipment fields below keep values
        /// identical to their names, except the templates constant documented next.
        /// </summary>
        public const string PELVAVIO_PICKUP_ADDRESS = "PELVAVIO_PICKUP_ADDRESS";
        public const string PELVAVIO_DELIVERY_ADDRESS = "PELVAVIO_DELIVERY_ADDRESS";
        /// <summary>
        /// The value is the singular form "PELVAVIO_SHIPMENT_TEMPLATE". Automation must search for
        /// this string, not for the constant's name.
        /// </summary>
        public const string PELVAVIO_SHIPMENT_TEMPLATES = "PELVAVIO_SHIPMENT_TEMPLATE";
        /// <summary>
        /// Shipment detail fields; SHIP_DATE has an underscore between SHIP and DATE, whereas the
        /// commercial invoice's CI_SHIPDATE does not, so the two values differ beyond their prefix.
        /// </summary>
        public const string PELVAVIO_SHIP_DATE = "PELVAVIO_SHIP_DATE";
        public const string PELVAVIO_PAYMENT_TYPE = "PELVAVIO_PAYMENT_TYPE";
        public const string PELVAVIO_SERVICE_TYPE = "PELVAVIO_SERVICE_TYPE";
        public const string PELVAVIO_INVOICE_VALUE = "PELVAVIO_INVOICE_VALUE";
        public const string PELVAVIO_INVOICE_CURRENCY = "PELVAVIO_INVOICE_CURRENCY";
        public const string PELVAVIO_SHIPMENT_REFERENCE = "PELVAVIO_SHIPMENT_REFERENCE";
        public const string PELVAVIO_DELIVERY_INSTRUCTIONS = "PELVAVIO_DELIVERY_INSTRUCTIONS";

        /// <summary>
        /// Shipment option identifiers; GOODS_DESCRIPTION is declared among them although its name
        /// has no OPTION_ part.
        /// </summary>
        public const string PELVAVIO_OPTION_PRIORITY = "PELVAVIO_OPTION_PRIORITY";
        public const string PELVAVIO_OPTION_INSURANCE = "PELVAVIO_OPTION_INSURANCE";
        public const string PELVAVIO_OPTION_COD = "PELVAVIO_OPTION_COD";
        public const string PELVAVIO_OPTION_BIOLOGICAL_SUBSTANCE = "PELVAVIO_OPTION_BIOLOGICAL_SUBSTANCE";
        public const string PELVAVIO_OPTION_LITHIUM_BATTERIES = "PELVAVIO_OPTION_LITHIUM_BATTERIES";
        public const string PELVAVIO_OPTION_DRY_ICE = "PELVAVIO_OPTION_DRY_ICE";
        public const string PELVAVIO_OPTION_LIMITED_QUANTITY = "PELVAVIO_OPTION_LIMITED_QUANTITY";
        public const string PELVAVIO_OPTION_EXPECTED_QUANTITY = "PELVAVIO_OPTION_EXPECTED_QUANTITY";
        public const string PELVAVIO_OPTION_RADIOACTIVE = "PELVAVIO_OPTION_RADIOACTIVE";
        public const string PELVAVIO_OPTION_GMO = "PELVAVIO_OPTION_GMO";
        public const string PELVAVIO_OPTION_HAZMAT = "PELVAVIO_OPTION_HAZMAT";
        public const string PELVAVIO_OPTION_COMMODITY_DOCUMENT = "PELVAVIO_OPTION_COMMODITY_DOCUMENT";
        public const string PELVAVIO_GOODS_DESCRIPTION = "PELVAVIO_GOODS_DESCRIPTION";
        /// <summary>
        /// The value ends in DELIVER, not DELIVERY as the constant name does; anything locating
        /// this option by its text must match the value exactly.
        /// </summary>
        public const string PELVAVIO_OPTION_SATURDAY_DELIVERY = "PELVAVIO_OPTION_SATURDAY_DELIVER";

        /// <summary>
        /// Name and value both spell SYTEM, while the next constant spells SYSTEM; text lookups
        /// must use each value exactly as written.
        /// </summary>
        public const string PELVAVIO_OPTION_SYTEM_DELIVERY = "PELVAVIO_OPTION_SYTEM_DELIVERY";
        public const string PELVAVIO_OPTION_SYSTEM_NETWORK_DELIVERY = "PELVAVIO_OPTION_SYSTEM_NETWORK_DELIVERY";

        /// <summary>
        /// Further option identifiers for security programs, consolidated clearance, ATR and
        /// replacement T1 documentation and temporary export; each value is the constant's own
        /// name.
        /// </summary>
        public const string PELVAVIO_OPTION_ENHANCED_SECURITY_PROGRAM = "PELVAVIO_OPTION_ENHANCED_SECURITY_PROGRAM";
        public const string PELVAVIO_OPTION_CONSOLIDATED_CLEARANCE = "PELVAVIO_OPTION_CONSOLIDATED_CLEARANCE";

        public const string PELVAVIO_OPTION_ATR_DOCUMENTATION = "PELVAVIO_OPTION_ATR_DOCUMENTATION";
        public const string PELVAVIO_OPTION_REPLACEMENT_T1_DOCUMENT = "PELVAVIO_OPTION_REPLACEMENT_T1_DOCUMENT";

        

        public const string PELVAVIO_OPTION_TEMPORARY_EXPORT = "PELVAVIO_OPTION_TEMPORARY_EXPORT";

        /// <summary>
        /// Package row columns and the add and delete row actions; weight and volume each have
        /// separate unit and total entries, while length, width and height have one each.
        /// </summary>
        public const string PELVAVIO_PACKAGES_QUANTITY = "PELVAVIO_PACKAGES_QUANTITY";
        public const string PELVAVIO_PACKAGES_PACKAGING = "PELVAVIO_PACKAGES_PACKAGING";
        public const string PELVAVIO_PACKAGES_UNIT_WEIGHT = "PELVAVIO_PACKAGES_UNIT_WEIGHT";
        public const string PELVAVIO_PACKAGES_TOTAL_WEIGHT = "PELVAVIO_PACKAGES_TOTAL_WEIGHT";
        public const string PELVAVIO_PACKAGES_LENGTH = "PELVAVIO_PACKAGES_LENGTH";
        public const string PELVAVIO_PACKAGES_WIDTH = "PELVAVIO_PACKAGES_WIDTH";
        public const string PELVAVIO_PACKAGES_HEIGHT = "PELVAVIO_PACKAGES_HEIGHT";
        public const string PELVAVIO_PACKAGES_UNIT_VOLUME = "PELVAVIO_PACKAGES_UNIT_VOLUME";
        public const string PELVAVIO_PACKAGES_TOTAL_VOLUME = "PELVAVIO_PACKAGES_TOTAL_VOLUME";
        public const string PELVAVIO_PACKAGES_REFERENCE = "PELVAVIO_PACKAGES_REFERENCE";
        public const string PELVAVIO_PACKAGES_COMMODITIES = "PELVAVIO_PACKAGES_COMMODITIES";
        public const string PELVAVIO_PACKAGES_DELETE = "PELVAVIO_PACKAGES_DELETE";
        public const string PELVAVIO_PACKAGES_ADD = "PELVAVIO_PACKAGES_ADD";

        /// <summary>
        /// Article identifiers; numbered entries such as INVOICE_DESCRIPTION_1 to _3, CITY_1 and _2
        /// and DATE_1 and _2 are independent keys, each with its full text written out.
        /// </summary>
        public const string PELVAVIO_ARTICLE = "PELVAVIO_ARTICLE";
        public const string PELVAVIO_ARTICLE_QUANTITY = "PELVAVIO_ARTICLE_QUANTITY";
        public const string PELVAVIO_ARTICLE_UNIT_WEIGHT = "PELVAVIO_ARTICLE_UNIT_WEIGHT";
        public const string PELVAVIO_ARTICLE_TOTAL_WEIGHT = "PELVAVIO_ARTICLE_TOTAL_WEIGHT";
        public const string PELVAVIO_ARTICLE_UNIT_VALUE = "PELVAVIO_ARTICLE_UNIT_VALUE";
        public const string PELVAVIO_ARTICLE_TOTAL_CUSTOMS_VALUE = "PELVAVIO_ARTICLE_TOTAL_CUSTOMS_VALUE";
        public const string PELVAVIO_ARTICLE_HARMONIZED_CODE = "PELVAVIO_ARTICLE_HARMONIZED_CODE";
        public const string PELVAVIO_ARTICLE_ORIGIN_COUNTRY = "PELVAVIO_ARTICLE_ORIGIN_COUNTRY";
        public const string PELVAVIO_ARTICLE_UN_NUMBER = "PELVAVIO_ARTICLE_UN_NUMBER";
        public const string PELVAVIO_ARTICLE_PACKING_GROUP = "PELVAVIO_ARTICLE_PACKING_GROUP";
        public const string PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_1 = "PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_1";
        public const string PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_2 = "PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_2";
        public const string PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_3 = "PELVAVIO_ARTICLE_INVOICE_DESCRIPTION_3";
        /// <summary>
        /// Document entries come in flag-and-number pairs: certificate of origin, export
        /// declaration, TDOC MRN and EMRN each have a matching _NUMBER identifier, whatever their
        /// declaration order.
        /// </summary>
        public const string PELVAVIO_ARTICLE_CERTIFICATE_OF_ORIGIN = "PELVAVIO_ARTICLE_CERTIFICATE_OF_ORIGIN";
        public const string PELVAVIO_ARTICLE_CERTIFICATE_OF_ORIGIN_NUMBER = "PELVAVIO_ARTICLE_CERTIFICATE_OF_ORIGIN_NUMBER";
        public const string PELVAVIO_ARTICLE_EXPORT_DECLARATION = "PELVAVIO_ARTICLE_EXPORT_DECLARATION";
        public const string PELVAVIO_ARTICLE_EXPORT_DECLARATION_NUMBER = "PELVAVIO_ARTICLE_EXPORT_DECLARATION_NUMBER";
        public const string PELVAVIO_ARTICLE_TDOC_MRN = "PELVAVIO_ARTICLE_TDOC_MRN";
        public const string PELVAVIO_ARTICLE_TDOC_MRN_NUMBER = "PELVAVIO_ARTICLE_TDOC_MRN_NUMBER";
        public const string PELVAVIO_ARTICLE_EMRN_NUMBER = "PELVAVIO_ARTICLE_EMRN_NUMBER";
        public const string PELVAVIO_ARTICLE_EMRN = "PELVAVIO_ARTICLE_EMRN";
        public const string PELVAVIO_ARTICLE_EXPORT_LICENSE = "PELVAVIO_ARTICLE_EXPORT_LICENSE";
        public const string PELVAVIO_ARTICLE_CITY_1 = "PELVAVIO_ARTICLE_CITY_1";
        public const string PELVAVIO_ARTICLE_CITY_2 = "PELVAVIO_ARTICLE_CITY_2";
        public const string PELVAVIO_ARTICLE_DATE_1 = "PELVAVIO_ARTICLE_DATE_1";
        public const string PELVAVIO_ARTICLE_DATE_2 = "PELVAVIO_ARTICLE_DATE_2";
        public const string PELVAVIO_ARTICLE_DESCRIPTION = "PELVAVIO_ARTICLE_DESCRIPTION";
        public const string PELVAVIO_ARTICLE_CODE = "PELVAVIO_ARTICLE_CODE";
        /// <summary>
        /// Detail fields for the COD, dry ice and insurance options declared earlier; each value
        /// repeats its name.
        /// </summary>
        public const string PELVAVIO_COD_AMOUNT = "PELVAVIO_COD_AMOUNT";
        public const string PELVAVIO_COD_CURRENCY = "PELVAVIO_COD_CURRENCY";
        public const string PELVAVIO_DRYICE_WEIGHT = "PELVAVIO_DRYICE_WEIGHT";
        public const string PELVAVIO_DRYICE_UNNUMBER = "PELVAVIO_DRYICE_UNNUMBER";
        public const string PELVAVIO_INSURANCE_AMOUNT = "PELVAVIO_INSURANCE_AMOUNT";
        public const string PELVAVIO_COD_COLLECTION_TYPE = "PELVAVIO_COD_COLLECTION_TYPE";

        /// <summary>
        /// The value ends in mixed-case Controlled while the name is all capitals; string
        /// comparisons in .NET are case-sensitive by default, so matching code must use this exact
        /// casing.
        /// </summary>
        public const string PELVAVIO_CUSTOMS_CONTROLLED = "PELVAVIO_CUSTOMS_Controlled";
        public const string PELVAVIO_CUSTOMS_EXWareHouse = "PELVAVIO_CUSTOMS_EXWareHouse";
        /// <summary>
        /// Currency and payment account identifiers; CURRENCY is a separate key from
        /// INVOICE_CURRENCY and COD_CURRENCY, each with its own value.
        /// </summary>
        public const string PELVAVIO_CURRENCY = "PELVAVIO_CURRENCY";
        public const string PELVAVIO_PAYMENT_ACCOUNT_NUMBER = "PELVAVIO_PAYMENT_ACCOUNT_NUMBER";



        /// <summary>
        /// This constant does not use the PELVAVIO_ prefix in its name, but its value does, and
        /// lookups use the value.
        /// </summary>
        public const string ShipHistoryTab = "PELVAVIO_Ship_History_Tab";

        /// <summary>
        /// Main screen button identifiers; the commercial invoice has its own SAVE, CLEAR and
        /// CANCEL buttons under the CI_ prefix, with distinct values.
        /// </summary>
        public const string PELVAVIO_BUTTON_PRINT_ALL = "PELVAVIO_BUTTON_PRINT_ALL";
        public const string PELVAVIO_BUTTON_PRINT_SOME = "PELVAVIO_BUTTON_PRINT_SOME";
        public const string PELVAVIO_BUTTON_SAVE = "PELVAVIO_BUTTON_SAVE";
        public const string PELVAVIO_BUTTON_CLOSE = "PELVAVIO_BUTTON_CLOSE";
        public const string PELVAVIO_BUTTON_CLEAR = "PELVAVIO_BUTTON_CLEAR";
        public const string PELVAVIO_BUTTON_CANCEL="PELVAVIO_BUTTON_CANCEL";
        public const string PELVAVIO_BUTTON_SAVE_TEMPLATE = "PELVAVIO_BUTTON_SAVE_TEMPLATE";
        public const string PELVAVIO_BUTTON_COMMERCIALINVOICE = "PELVAVIO_BUTTON_COMMERCIALINVOICE";
        public const string PELVAVIO_BUTTON_RATE = "PELVAVIO_BUTTON_RATE";


        /// <summary>
        /// The constant names lack the prefix, but the stored values start with "PELVAVIO_".
        /// </summary>
        public const string MANUAL_CONSIGNMENT_ENTRY = "PELVAVIO_MANUAL_CONSIGNMENT_ENTRY";
        public const string MANUAL_CONSIGNMENT_NUMBER = "PELVAVIO_MANUAL_CONSIGNMENT_NUMBER";

        /// <summary>
        /// Names have no underscore before the digit but values do, e.g. ITEM1 holds
        /// PELVAVIO_INTEGRATION_EXTENDED_ITEM_1; ITEM10 is declared second, which changes no value.
        /// Any text built from a number must use the ITEM_N form of the value.
        /// </summary>
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM1 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_1";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM10 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_10";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM2 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_2";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM3 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_3";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM4 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_4";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM5 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_5";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM6 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_6";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM7 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_7";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM8 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_8";
        public const string PELVAVIO_INTEGRATION_EXTENDED_ITEM9 = "PELVAVIO_INTEGRATION_EXTENDED_ITEM_9";
        /// <summary>
        /// The names contain INTEGRATION_ but the values drop it, e.g.
        /// PELVAVIO_INTEGRATION_A_RECORD_LINK1 holds PELVAVIO_A_RECORD_LINK1; record letters A to D
        /// each have LINK1 and LINK2.
        /// </summary>
        public const string PELVAVIO_INTEGRATION_A_RECORD_LINK1 = "PELVAVIO_A_RECORD_LINK1";
        public const string PELVAVIO_INTEGRATION_A_RECORD_LINK2 = "PELVAVIO_A_RECORD_LINK2";
        public const string PELVAVIO_INTEGRATION_B_RECORD_LINK1 = "PELVAVIO_B_RECORD_LINK1";
        public const string PELVAVIO_INTEGRATION_B_RECORD_LINK2 = "PELVAVIO_B_RECORD_LINK2";
        public const string PELVAVIO_INTEGRATION_C_RECORD_LINK1 = "PELVAVIO_C_RECORD_LINK1";
        public const string PELVAVIO_INTEGRATION_C_RECORD_LINK2 = "PELVAVIO_C_RECORD_LINK2";
        public const string PELVAVIO_INTEGRATION_D_RECORD_LINK1 = "PELVAVIO_D_RECORD_LINK1";
        public const string PELVAVIO_INTEGRATION_D_RECORD_LINK2 = "PELVAVIO_D_RECORD_LINK2";



        /// <summary>
        /// Lookup-key ids for the package, article and RALRINIA entries in the integration settings.
        /// </summary>
        public const string PELVAVIO_INTEGRATION_PACKAGE_LOOKUP_KEY = "PELVAVIO_INTEGRATION_PACKAGE_LOOKUP_KEY";
        public const string PELVAVIO_INTEGRATION_ARTICLE_LOOKUP_KEY = "PELVAVIO_INTEGRATION_ARTICLE_LOOKUP_KEY";
        public const string PELVAVIO_INTEGRATION_RALRINIA_LOOKUP_KEY = "PELVAVIO_INTEGRATION_RALRINIA_LOOKUP_KEY";

        //Commercial Invoice

        public const string PELVAVIO_CI_SHIPDATE = "PELVAVIO_CI_SHIPDATE";

        /// <summary>
        /// Commercial invoice identifiers share the PELVAVIO_CI_ prefix in both name and value,
        /// which keeps them apart from the main screen's similar fields such as insurance amount
        /// and the buttons.
        /// </summary>
        public const string PELVAVIO_CI_CONSIGNMENT_NUMBER = "PELVAVIO_CI_CONSIGNMENT_NUMBER";


        public const string PELVAVIO_CI_INVOICE_TEXT_CODE = "PELVAVIO_CI_INVOICE_TEXT_CODE";

        public const string PELVAVIO_CI_INVOICE_NUMBER = "PELVAVIO_CI_INVOICE_NUMBER";
        public const string PELVAVIO_CI_PO_NUMBER = "PELVAVIO_CI_PO_NUMBER";
        public const string PELVAVIO_CI_HEADING = "PELVAVIO_CI_HEADING";
        public const string PELVAVIO_CI_SIGNED = "PELVAVIO_CI_SIGNED";
        public const string PELVAVIO_CI_TITLE = "PELVAVIO_CI_TITLE";
        public const string PELVAVIO_CI_INCO_TERMS = "PELVAVIO_CI_INCO_TERMS";
        public const string PELVAVIO_CI_REASON_FOR_EXPORT = "PELVAVIO_CI_REASON_FOR_EXPORT";
        /// <summary>
        /// Discount, subtotal, freight, insurance, other charges and total are separate field keys;
        /// nothing in this class links them or derives one from another.
        /// </summary>
        public const string PELVAVIO_CI_DISCOUNT = "PELVAVIO_CI_DISCOUNT";
        public const string PELVAVIO_CI_INVOICE_SUBTOTAL = "PELVAVIO_CI_INVOICE_SUBTOTAL";
        public const string PELVAVIO_CI_FREIGHT_CHARGES = "PELVAVIO_CI_FREIGHT_CHARGES";
        public const string PELVAVIO_CI_INSURANCE_AMOUNT = "PELVAVIO_CI_INSURANCE_AMOUNT";
        public const string PELVAVIO_CI_OTHER_CHARGES = "PELVAVIO_CI_OTHER_CHARGES";
        public const string PELVAVIO_CI_INVOICE_TOTAL = "PELVAVIO_CI_INVOICE_TOTAL";
        public const string PELVAVIO_CI_BUTTON_SAVE = "PELVAVIO_CI_BUTTON_SAVE";
        public const string PELVAVIO_CI_BUTTON_CLEAR = "PELVAVIO_CI_BUTTON_CLEAR";
        public const string PELVAVIO_CI_BUTTON_CANCEL = "PELVAVIO_CI_BUTTON_CANCEL";

        /// <summary>
        /// The value is the singular "PELVAVIO_SHIPMENT_TYPE", while the constant name is plural.
        /// </summary>
        public const string PELVAVIO_SHIPMENT_TYPES = "PELVAVIO_SHIPMENT_TYPE";
        /// <summary>
        /// Copies count and four custom shipping button identifiers, numbered 1 to 4 in both name
        /// and value.
        /// </summary>
        public const string PELVAVIO_RALRINIA_COPIES = "PELVAVIO_RALRINIA_COPIES";
        public const string PELVAVIO_SHIPPING_CUSTOMBUTTON1 = "PELVAVIO_SHIPPING_CUSTOMBUTTON1";
        public const string PELVAVIO_SHIPPING_CUSTOMBUTTON2 = "PELVAVIO_SHIPPING_CUSTOMBUTTON2";
        public const string PELVAVIO_SHIPPING_CUSTOMBUTTON3 = "PELVAVIO_SHIPPING_CUSTOMBUTTON3";
        public const string PELVAVIO_SHIPPING_CUSTOMBUTTON4 = "PELVAVIO_SHIPPING_CUSTOMBUTTON4";

        /// <summary>
        /// Last identifier in the class; its value matches its name, like RALRINIA_COPIES above.
        /// </summary>
        public const string PELVAVIO_RETURN_COPIES = "PELVAVIO_RETURN_COPIES";
    }
}
