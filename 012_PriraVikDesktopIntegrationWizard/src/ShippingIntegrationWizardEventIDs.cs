/*
 * String identifiers for shipping wizard events, mostly BEFORE_/AFTER_ pairs around one operation
 * each. The operations cover label and batch handling, IPD, the address book, screen clearing,
 * unique-ID generation, address checks, shipment and return creation, package and MPS package
 * changes, closing and the hold file. Only the string value identifies an event, so two constants
 * must never share a value, and every character counts, spaces included. Because these are const,
 * each value is copied into every assembly compiled against this class, so changing one means
 * rebuilding those assemblies. Anything already stored with the old text would then no longer
 * match.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    public static class ShippingIntegrationWizardEventIDs
    {
        /// <summary>
        /// Batch and label-print IDs. The error pairs keep shipments apart from returns: an AFTER_
        /// ID for the failure and a BEFORE_ ID for reprocessing it.
        /// </summary>
        public const string BEFORE_LABEL_FILE_PRINT = "Shipping_BEFORE_LABEL_FILE_PRINT_20170714";
        public const string BEFORE_BATCH_SEND_TO_HOLD = "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616";
        public const string AFTER_BATCH_PROCESS_SHIPMENT_ERROR = "Shipping_Batch_AfterError_SHIPMENT_Export_20161020";
        public const string AFTER_BATCH_PROCESS_RETURN_ERROR = "Shipping_Batch_AfterError_RETURNS_Export_20161020";
        public const string BEFORE_BATCH_REPROCESS_SHIPMENT_ERROR = "Shipping_Batch_BEFORE_REPROCESS_ERROR_SHIPMENT_20161020";
        public const string BEFORE_BATCH_REPROCESS_RETURN_ERROR = "Shipping_Batch_BEFORE_REPROCESS_ERROR_RETURNS_20161020";
        /// <summary>
        /// BEFORE_SHIPMENT_PACKAGE_PROCESSED and AFTER_CLEAR_START_MODULE have no partner in this
        /// class.
        /// </summary>
        public const string BEFORE_SHIPMENT_PACKAGE_PROCESSED = "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803";
        public const string AFTER_CLEAR_START_MODULE = "Shipping_After_Start_Or_Clear_20160315";

        /// <summary>
        /// IPD IDs; their AFTER_ partners for delete, create and confirm appear further down.
        /// </summary>
        public const string BEFORE_IPD_DELETE = "Shipping_BEFORE_IPD_DELET_20150313";
        public const string BEFORE_IPD_CREATE = "Shipping_BEFORE_IPD_CREATE_20150313";
        public const string BEFORE_IPD_CONFIRM = "Shipping_BEFORE_IPD_CONFIRM_20150313";

        /// <summary>
        /// Address book send IDs, one for the shipping screen and one for the return screen;
        /// BEFORE_CLOSE pairs with AFTER_CLOSE further down.
        /// </summary>
        public const string BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313";
        public const string BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313";
        public const string BEFORE_CLOSE = "Shipping_BEFORE_CLOSE_20150313";

        /// <summary>
        /// Clear-screen IDs: one BEFORE_, plus two AFTER_ variants, one general and one for the
        /// shipping screen.
        /// </summary>
        public const string BEFORE_CLEAR_SCREEN = "Shipping_ BEFORE_CLEAR_SCREEN_20150313";
        public const string AFTER_CLEAR_SCREEN = "Shipping_AFTER_CLEAR_SCREEN_20150313";
        public const string AFTER_CLEAR_SHIP_SCREEN = "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313";

        /// <summary>
        /// A pair around generating a shipment's unique ID, then the BEFORE_ ID for address
        /// verification.
        /// </summary>
        public const string BEFORE_SHIPMENT_UNIQUE_ID_GENERATION = "Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313";
        public const string AFTER_SHIPMENT_UNIQUE_ID_GENERATION = "Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313";
        public const string BEFORE_ADDRES_SVERIFICATION = "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313";

        /// <summary>
        /// The AFTER_ ID for address verification, and a separate screen-address validation ID with
        /// no BEFORE_ or AFTER_ prefix.
        /// </summary>
        public const string AFTER_ADDRESS_VERIFICATION = "Shipping_AFTER_ADDRESS_VERIFICATION_20150313";
        public const string ADDRESS_CHECKER_VALIDATE_SCREEN_ADDRESS = "Shipping_ADDRESS_CHECKER_VALIDATE_SCREEN_ADDRESS_20150313";

        /// <summary>
        /// Address book insert and update pairs.
        /// </summary>
        public const string BEFORE_ADDRESSBOOK_INSERT = "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313";
        public const string AFTER_ADDRESSBOOK_INSERT = "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313";

        public const string BEFORE_ADDRESSBOOK_UPDATE = "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313";
        public const string AFTER_ADDRESSBOOK_UPDATE = "Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313";

        /// <summary>
        /// Creation pairs, with returns and shipments kept apart.
        /// </summary>
        public const string BEFORE_CREATE_RETURN_SHIPMENT = "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313";
        public const string AFTER_CREATE_RETURN_SHIPMENT = "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313";

        public const string BEFORE_CREATE_SHIPMENT = "Shipping_BEFORE_CREATE_SHIPMENT_20150313";
        public const string AFTER_CREATE_SHIPMENT = "Shipping_AFTER_CREATE_SHIPMENT_20150313";

        /// <summary>
        /// Add-package and confirm-shipment pairs.
        /// </summary>
        public const string BEFORE_ADD_PACKAGETO_SHIPMENT = "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313";
        public const string AFTER_ADD_PACKAGETO_SHIPMENT = "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313";

        public const string BEFORE_CONFIRM_SHIPMENT = "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313";
        public const string AFTER_CONFIRM_SHIPMENT = "ShippingAFTER_CONFIRM_SHIPMENT_20150313";

        /// <summary>
        /// MPS package IDs: add and delete form pairs, while editing has two BEFORE_ IDs and one
        /// AFTER_ ID.
        /// </summary>
        public const string BEFORE_ADD_MPSPACKAGE = "Shipping_BEFORE_ADD_MPSPACKAGE_20150313";
        public const string AFTER_ADD_MPSPACKAGE = "Shipping_AFTER_ADD_MPSPACKAGE_20150313";

        public const string BEFORE_EDIT_MPSPACKAGE_COMPLETE = "Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313";
        public const string AFTER_EDIT_MPSPACKAGE = "Shipping_AFTER_EDIT_MPSPACKAGE_20150313";

        public const string BEFORE_EDITMPS_PACKAGE = "Shipping_BEFORE_EDITMPS_PACKAGE_20150313";
        public const string BEFORE_DELETE_MPSPACKAGE = "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313";
        public const string AFTER_DELETE_MPSPACKAGE = "Shipping_AFTER_DELETE_MPSPACKAGE_20150313";

        /// <summary>
        /// Batch, delete and print-as-you-go IDs, with BEFORE_ and AFTER_ mixed in one block.
        /// </summary>
        public const string BEFORE_BATCH = "Shipping_BEFORE_BATCH_20150313";
        public const string BEFORE_PRINT_AS_YOU_GOMPS_ADDPACKAGE = "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313";
        public const string BEFORE_DELETE_SHIPMENT = "Shipping_BEFORE_DELETE_SHIPMENT_20150313";
        public const string BEFORE_DELETE_PACKAGE = "Shipping_BEFORE_DELETE_PACKAGE_20150313";
        public const string AFTER_BATCH = "Shipping_AFTER_BATCH_20150313";
        public const string AFTER_DELETE_SHIPMENT = "Shipping_AFTER_DELETE_SHIPMENT_20150313";

        /// <summary>
        /// AFTER_ partners for package deletion and the IPD operations.
        /// </summary>
        public const string AFTER_DELETE_PACKAGE = "Shipping_AFTER_DELETE_PACKAGE_20150313";
        public const string AFTER_IPD_DELETE = "Shipping_AFTER_IPD_DELETE_20150313";

        public const string AFTER_IPD_CREATE = "Shipping_AFTER_IPD_CREATE _20150313";
        public const string AFTER_IPD_CONFIRM = "Shipping_AFTER_IPD_CONFIRM _20150313";

        /// <summary>
        /// These values do not spell out their constant names, so look them up by constant, not by
        /// text.
        /// </summary>
        public const string AFTER_ADDRESS_BOOK_SEND_TO_SCREEN = "Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313";
        public const string AFTER_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN = "Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313";

        public const string AFTER_CLOSE = "Shipping_AFTER_CLOSE_20150313";

        /// <summary>
        /// Unlike most values, these three are lowercase and carry no Shipping prefix, so grouping
        /// IDs by that prefix would miss them.
        /// </summary>
        public const string BEFORE_SHIPMENT_TAKEN_FROM_SCREEN = "before_shipment_taken_from_screen";
        public const string BEFORE_SHIPMENT_TAKEN_FROM_RETURN_SCREEN = "before_shipment_taken_from_screen_returns";
        public const string BEFORE_TRANSACTION_EVENT = "before_shipping_tagged_event";

        /*Hold File Specific Events*/
        public const string BEFORE_SENT_TO_HOLD_EVENT = "before_sent_to_hold_20150319";
        /// <summary>
        /// This pairs with the BEFORE_ hold ID above it; the remaining hold-file IDs pair
        /// processing, deleting, duplicating and status edits.
        /// </summary>
        public const string AFTER_SENT_TO_HOLD_EVENT = "after_sent_to_hold_20150319";
        public const string BEFORE_PROCESS_FROM_HOLD_EVENT = "before_process_from_hold_20150319";
        public const string AFTER_PROCESS_FROM_HOLD_EVENT = "after_process_from_hold_20150319";
        public const string BEFORE_DELETE_FROM_HOLD_EVENT = "before_delete_from_hold_event";
        public const string AFTER_DELETE_FROM_HOLD_EVENT = "after_delete_from_hold_event";
        public const string BEFORE_DUPLICATE_FROM_HOLD_EVENT = "before_duplicate_from_hold_event";

        public const string AFTER_DUPLICATE_FROM_HOLD_EVENT = "after_duplicate_from_hold_event";
        public const string BEFORE_HOLD_FILE_EDIT_STATUS = "before_hold_file_edit_status_comment";
        public const string AFTER_HOLD_FILE_EDIT_STATUS = "after_hold_file_edit_status_comment";
    }
}
