/*
 * Defines the string keys under which integration events are stored and matched; the value of each
 * constant, not its name, is what gets compared. The quick-create classes in this namespace write
 * the same text as literal UniqueID values on their listener items, so a value here and those
 * literals must stay identical.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Holds only public const strings, so each value is copied into any assembly that reads it at
    /// build time; after a value changes, those assemblies must be rebuilt or they keep using the
    /// old text.
    /// </summary>
    public class LinkEvents
    {
        /// <summary>
        /// Most events come in BEFORE/AFTER pairs with the same suffix, but some keys have only one
        /// side, for example BEFORE_EDIT_SHIPMENT and AFTER_PACKAGES_SENT_TO_SCREEN, so look up the
        /// exact constant rather than building a key from a prefix.
        /// </summary>
        public const string BEFORE_BATCH_PROCESS_ITEM = "PELVAVIO_BEFORE_BATCH_PROCESS_ITEM";
        public const string AFTER_BATCH_PROCESS_ITEM = "PELVAVIO_AFTER_BATCH_PROCESS_ITEM";
        public const string BEFORE_EDI_UPLOAD = "PELVAVIO_BEFORE_EDI_UPLOAD";
        public const string AFTER_EDI_UPLOAD = "PELVAVIO_AFTER_EDI_UPLOAD";
        public const string BEFORE_VALIDATION_APPLIED = "PELVAVIO_BEFORE_VALIDATION_APPLIED";
        public const string AFTER_VALIDATION_APPLIED = "PELVAVIO_AFTER_VALIDATION_APPLIED";
        public const string AFTER_PACKAGES_SENT_TO_SCREEN = "PELVAVIO_AFTER_PACKAGES_SENT_TO_SCREEN";
        public const string AFTER_ARTICLES_SENT_TO_SCREEN = "PELVAVIO_AFTER_ARTICLES_SENT_TO_SCREEN";
        /// <summary>
        /// The value does not follow the constant name. Listeners stored under this event use
        /// "PELVAVIO_LINK_ADDRESSES_SET", so rename the constant if needed but keep the value.
        /// </summary>
        public const string AFTER_LINK_GROUP_SHIPMENTS_SET_TO_SCREEN = "PELVAVIO_LINK_ADDRESSES_SET";
        /// <summary>
        /// LinkImportPackages writes this value as the UniqueID of its listener item.
        /// </summary>
        public const string AFTER_SHIPMENT_SENT_TO_SCREEN = "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN";
        public const string BEFORE_SHIPMENT_SENT_TO_SCREEN = "PELVAVIO_BEFORE_SHIPMENT_SENT_TO_SCREEN";
        public const string BEFORE_EDIT_SHIPMENT = "PELVAVIO_BEFORE_EDIT_SHIPMENT";
        public const string BEFORE_SHIPMENT_HISTORY_DELETE = "PELVAVIO_BEFORE_SHIPMENT_HISTORY_DELETE";
        public const string AFTER_SHIPMENT_HISTORY_DELETE = "PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE";
        public const string BEFORE_TEMPLATE_SEND_TO_SCREEN = "PELVAVIO_BEFORE_TEMPLATE_SEND_TO_SCREEN";
        public const string AFTER_TEMPLATE_SEND_TO_SCREEN = "PELVAVIO_AFTER_TEMPLATE_SEND_TO_SCREEN";
        /// <summary>
        /// The BEFORE and AFTER names here differ (UPDATED against UPDATE), so neither key can be
        /// derived from the other by swapping the prefix.
        /// </summary>
        public const string BEFORE_ADDRESS_BOOK_UPDATED = "PELVAVIO_BEFORE_ADDRESS_BOOK_UPDATED";
        public const string AFTER_ADDRESS_BOOK_UPDATE = "pelvavio_AFTER_ADDRESS_BOOK_UPDATE";
        /// <summary>
        /// LinkExportQuickCreate writes this exact value as the UniqueID of its event listener
        /// item.
        /// </summary>
        public const string AFTER_SHIP_SHIPMENT = "PELVAVIO_AFTER_SHIP_SHIPMENT";
        public const string BEFORE_SHIP_SHIPMENT = "PELVAVIO_BEFORE_SHIP_SHIPMENT";
        public const string BEFORE_PRINT_DOCUMENT = "PELVAVIO_BEFORE_PRINT_DOCUMENT";
        public const string AFTER_PRINT_DOCUMENT = "PELVAVIO_AFTER_PRINT_DOCUMENT";
        public const string BEFORE_CREATE_DOCUMENT = "PELVAVIO_BEFORE_CREATE_DOCUMENT";
        public const string AFTER_CREATE_DOCUMENT = "PELVAVIO_AFTER_CREATE_DOCUMENT";
        public const string BEFORE_PRINT_LABEL = "PELVAVIO_BEFORE_PRINT_LABEL";
        public const string AFTER_PRINT_LABEL = "PELVAVIO_AFTER_PRINT_LABEL";
        public const string BEFORE_CLEAR_SCREEN = "PELVAVIO_BEFORE_CLEAR_SCREEN";
        public const string AFTER_CLEAR_SCREEN = "PELVAVIO_AFTER_CLEAR_SCREEN";
        public const string BEFORE_ADD_PACKAGE_SCREEN = "PELVAVIO_BEFORE_ADD_PACKAGE_SCREEN";
        public const string AFTER_ADD_PACKAGE_SCREEN = "PELVAVIO_AFTER_ADD_PACKAGE_SCREEN";
        public const string BEFORE_SAVE_SHIPMENT = "PELVAVIO_BEFORE_SAVE_SHIPMENT";
        public const string AFTER_SAVE_SHIPMENT = "PELVAVIO_AFTER_SAVE_SHIPMENT";
        public const string BEFORE_SAVE_TEMPLATE = "PELVAVIO_BEFORE_SAVE_TEMPLATE";
        public const string AFTER_SAVE_TEMPLATE = "PELVAVIO_AFTER_SAVE_TEMPLATE";
        /// <summary>
        /// BEFORE_SHIPMENT_LEAVE_SCREEN, BEFORE_PRINT_ALL and BEFORE_PRINT_SOME have no AFTER
        /// counterpart in this class.
        /// </summary>
        public const string BEFORE_SHIPMENT_LEAVE_SCREEN = "PELVAVIO_BEFORE_SHIPMENT_LEAVE_SCREEN";
        public const string BEFORE_PRINT_ALL = "PELVAVIO_BEFORE_PRINT_ALL";
        public const string BEFORE_PRINT_SOME = "PELVAVIO_BEFORE_PRINT_SOME";
        public const string BEFORE_CLOSE = "PELVAVIO_BEFORE_CLOSE";
        public const string AFTER_CLOSE = "PELVAVIO_AFTER_CLOSE";
        public const string BEFORE_ADD_ARTICLE_SCREEN = "PELVAVIO_BEFORE_ADD_ARTCILE_SCREEN";
        public const string AFTER_ADD_ARTICLE_SCREEN = "PELVAVIO_AFTER_ADD_ARTICLE_SCREEN";
        public const string BEFORE_UPDATE_ADDRESS = "PELVAVIO_BEFORE_UPDATE_ADDRESS";
        public const string AFTER_UPDATE_ADDRESS = "PELVAVIO_AFTER_UPDATE_ADDRESS";
        public const string BEFORE_CREATE_EDI_LINE = "PELVAVIO_BEFORE_CREATE_EDI_LINE";
        /// <summary>
        /// This value is the UniqueID that LinkExportQuickCreateEDI gives its listener item.
        /// </summary>
        public const string AFTER_CREATE_EDI_LINE = "PELVAVIO_AFTER_CREATE_EDI_LINE";
        public const string BEFORE_GROUP_SHIPMENT = "PELVAVIO_BEFORE_GROUP_SHIPMENT";
        public const string AFTER_GROUP_SHIPMENT = "PELVAVIO_AFTER_GROUP_SHIPMENT";
    }
    
}
