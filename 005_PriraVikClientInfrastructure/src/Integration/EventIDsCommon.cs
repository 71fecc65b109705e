/*
 * String identifiers for integration events, grouped as wizard screen-control actions, file move,
 * delete and found outcomes, shipping steps and held-shipment steps, the last two largely as
 * before/after pairs. Everything is static and read-only, so there is no shared state and no call
 * order to keep. The const values are copied into each assembly that references them when that
 * assembly compiles, so a changed value here only reaches those assemblies after they are rebuilt.
 * The values are free text that follows neither one pattern nor the constant names, so copy a
 * value from here rather than composing it from a name.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Data.SqlClient;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The only member that is not const is SCREEN_FIELD_EVENT at the end, a get-only property that
    /// returns a literal. Unlike the consts, it can't be used as a switch case label or an
    /// attribute argument, and callers read it at run time, so they see a changed value without
    /// being recompiled.
    /// </summary>
    public static class EventIDsCommon
    {
        //:GUI events...
        public const string SCREEN_SUB_EVENT_SET_FOCUS_EVENT = "INTG_WIZ_EVT_SET_FOCUS_03022015"; // set focus to a given screen and control in the wizard
        public const string SCREEN_SUB_EVENT_GET_FIELD_EVENT = "INTG_WIZ_EVT_GET_VALUE_03022015"; // return information about a given screen/control
        public const string SCREEN_SUB_EVENT_SET_FIELD_EVENT = "INTG_WIZ_EVT_SET_VALUE_03022015"; // set information about a given screen/control
        /// <summary>
        /// Its name differs from SCREEN_SUB_EVENT_BUTTON_PRESS_EVENT below only in word order, but
        /// the values differ (Press_button against BUTTON_PRESSED), so swapping the two names
        /// yields a different ID.
        /// </summary>
        public const string SCREEN_SUB_EVENT_PRESS_BUTTON_EVENT = "INTG_WIZ_EVT_Press_button_03022015"; // press the given button on the screen (can be link buttons or standard buttons)
        public const string SCREEN_SUB_EVENT_BUTTON_PRESS_EVENT = "INTG_WIZ_EVT_BUTTON_PRESSED_03022015"; // full button press command
        public const string SCREEN_SUB_EVENT_FIELD_GOT_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015"; // sets the given field to get focus on the integration
        public const string SCREEN_SUB_EVENT_FIELD_LOST_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015"; // sets the given field to lose focus on the integration
        /// <summary>
        /// The values of this constant and the next three end in FOCUS even though their names are
        /// about tabs, text, combo boxes and check boxes, so a substring search for FOCUS among the
        /// values matches these as well.
        /// </summary>
        public const string SCREEN_SUB_EVENT_TAB_SELECTED_FOCUS_EVENT = "INTG_WIZ_EVT_TAB_SELECTED_FOCUS_03022015"; // selects the given tab option on the integration
        public const string SCREEN_SUB_EVENT_TEXT_CHANGED_EVENT = "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015"; // sets the given text on the given text box on the integration
        public const string SCREEN_SUB_EVENT_COMBOBOX_CHANGED_EVENT = "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015"; // sets the selection on a given combo box on the integration
        public const string SCREEN_SUB_EVENT_CHECKBOX_CHANGED_EVENT = "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015"; // toggles or sets the value on the given checkbox on the integration
        //new with 3.9.2 support for mouse over and mouse leave events on screen controls
        public const string SCREEN_SUB_EVENT_FIELD_GOT_MOUSE_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015"; // sets the given field to get focus on the integration
        /// <summary>
        /// The mouse and keyboard values insert MOUSE_ or Keyboard_ before FOCUS, so they don't
        /// contain FIELD_LOST_FOCUS or FIELD_GOT_FOCUS, and a substring test for the plain focus
        /// values doesn't catch them.
        /// </summary>
        public const string SCREEN_SUB_EVENT_FIELD_LOST_MOUSE_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015"; // sets the given field to lose focus on the integration
        public const string SCREEN_SUB_EVENT_FIELD_GOT_Keyboard_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015"; // sets the given field to get focus on the integration
        public const string SCREEN_SUB_EVENT_FIELD_LOST_Keyboard_FOCUS_EVENT = "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015"; // sets the given field to lose focus on the integration
        //:File Events...
        public const string FILE_IO_FileMoved = "LinkFileHasBeenMoved";
        /// <summary>
        /// Moved and deleted each have a success value and a failure value. The failure values put
        /// Not after Has, so a StartsWith test for LinkFileHas matches all four. LinkFileFound in
        /// FileFoundEventListeningID doesn't match that test.
        /// </summary>
        public const string FILE_IO_FileMovedFailure = "LinkFileHasNotBeenMoved";
        public const string FILE_IO_FileDeletedEvent = "LinkFileHasBeenDeleted";
        public const string FILE_IO_FileDeletedFailure = "LinkFileHasNotBeenDeleted";
        public const string FileFoundEventListeningID = "LinkFileFound_20160501";
        //: Link 2.7 - shipping events
        public const string SHIPPING_BEFORE_SHIPMENT_PACKAGE_PROCESSED = "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803";
        /// <summary>
        /// This ID, SHIPPING_AFTER_CLEAR_SCREEN and SHIPPING_AFTER_CLEAR_SHIP_SCREEN each have
        /// their own value, so matching on one of them doesn't match the other two.
        /// </summary>
        public const string SHIPPING_AFTER_CLEAR_START_MODULE = "Shipping_After_Start_Or_Clear_20160315"; // added for 3.6.18 release
        public const string SHIPPING_BEFORE_IPD_DELETE = "Shipping_BEFORE_IPD_DELET_20150313";
        public const string SHIPPING_BEFORE_IPD_CREATE = "Shipping_BEFORE_IPD_CREATE_20150313";
        public const string SHIPPING_BEFORE_IPD_CONFIRM = "Shipping_BEFORE_IPD_CONFIRM_20150313";
        public const string SHIPPING_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313";
        public const string SHIPPING_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313";
        public const string SHIPPING_BEFORE_CLOSE = "Shipping_BEFORE_CLOSE_20150313";
        public const string SHIPPING_BEFORE_CLEAR_SCREEN = "Shipping_ BEFORE_CLEAR_SCREEN_20150313";
        public const string SHIPPING_AFTER_CLEAR_SCREEN = "Shipping_AFTER_CLEAR_SCREEN_20150313";
        public const string SHIPPING_AFTER_CLEAR_SHIP_SCREEN = "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313";//: added in 3.6.12
        public const string SHIPPING_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION = "Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313";
        public const string SHIPPING_AFTER_SHIPMENT_UNIQUE_ID_GENERATION = "Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313";
        public const string SHIPPING_BEFORE_ADDRES_SVERIFICATION = "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313";
        public const string SHIPPING_AFTER_ADDRESS_VERIFICATION = "Shipping_AFTER_ADDRESS_VERIFICATION_20150313";//: added in v 3.6.12.23
        public const string SHIPPING_ADDRESS_CHECKER_VALIDATE_SCREEN_ADDRESS = "Shipping_ADDRESS_CHECKER_VALIDATE_SCREEN_ADDRESS_20150313";//: added in v 3.6.12.23
        public const string SHIPPING_BEFORE_ADDRESSBOOK_INSERT = "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313";
        public const string SHIPPING_AFTER_ADDRESSBOOK_INSERT = "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313";
        public const string SHIPPING_BEFORE_ADDRESSBOOK_UPDATE = "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313";
        public const string SHIPPING_AFTER_ADDRESSBOOK_UPDATE = "Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313";
        public const string SHIPPING_BEFORE_CREATE_RETURN_SHIPMENT = "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313";
        public const string SHIPPING_AFTER_CREATE_RETURN_SHIPMENT = "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313";
        public const string SHIPPING_BEFORE_CREATE_SHIPMENT = "Shipping_BEFORE_CREATE_SHIPMENT_20150313";
        public const string SHIPPING_AFTER_CREATE_SHIPMENT = "Shipping_AFTER_CREATE_SHIPMENT_20150313";
        public const string SHIPPING_BEFORE_ADD_PACKAGETO_SHIPMENT = "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313";
        public const string SHIPPING_AFTER_ADD_PACKAGETO_SHIPMENT = "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313";
        public const string SHIPPING_BEFORE_CONFIRM_SHIPMENT = "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313";
        /// <summary>
        /// This value has no underscore after Shipping, so a case-sensitive StartsWith("Shipping_")
        /// test skips it. The same happens to the upper-case SHIPPING_ value at the top of this
        /// group, to the Ship_ value of SHIPPING_BEFORE_PRINT_AS_YOU_GOMPS_ADDPACKAGE and to the
        /// lower-case values further down.
        /// </summary>
        public const string SHIPPING_AFTER_CONFIRM_SHIPMENT = "ShippingAFTER_CONFIRM_SHIPMENT_20150313";
        public const string SHIPPING_BEFORE_ADD_MPSPACKAGE = "Shipping_BEFFORE_ADD_MPSPACKAGE_20150313";
        public const string SHIPPING_AFTER_ADD_MPSPACKAGE = "Shipping_AFTER_ADD_MPSPACKAGE_20150313";
        /// <summary>
        /// This ID and SHIPPING_BEFORE_EDITMPS_PACKAGE are two distinct before-edit values for MPS
        /// packages, so choosing between them by name similarity alone can pick the wrong one.
        /// </summary>
        public const string SHIPPING_BEFORE_EDIT_MPSPACKAGE_COMPLETE = "Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313";
        public const string SHIPPING_AFTER_EDIT_MPSPACKAGE = "Shipping_AFTER_EDIT_MPSPACKAGE_20150313";
        public const string SHIPPING_BEFORE_EDITMPS_PACKAGE = "Shipping_BEFORE_EDITMPS_PACKAGE_20150313";
        public const string SHIPPING_BEFORE_DELETE_MPSPACKAGE = "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313";
        public const string SHIPPING_AFTER_DELETE_MPSPACKAGE = "Shipping_AFTER_DELETE_MPSPACKAGE_20150313";
        public const string SHIPPING_BEFORE_BATCH = "Shipping_BEFORE_BATCH_20150313";
        public const string SHIPPING_BEFORE_PRINT_AS_YOU_GOMPS_ADDPACKAGE = "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313";
        public const string SHIPPING_BEFORE_DELETE_SHIPMENT = "Shipping_BEFORE_DELETE_SHIPMENT_20150313";
        public const string SHIPPING_BEFORE_DELETE_PACKAGE = "Shipping_BEFORE_DELETE_PACKAGE_20150313";
        public const string SHIPPING_AFTER_BATCH = "Shipping_AFTER_BATCH_20150313";
        public const string SHIPPING_AFTER_DELETE_SHIPMENT = "Shipping_AFTER_DELETE_SHIPMENT_20150313";
        public const string SHIPPING_AFTER_DELETE_PACKAGE = "Shipping_AFTER_DELETE_PACKAGE_20150313";        
        public const string SHIPPING_AFTER_IPD_DELETE = "Shipping_AFTER_IPD_DELETE_20150313";        
        public const string SHIPPING_AFTER_IPD_CREATE = "Shipping_AFTER_IPD_CREATE _20150313";
        public const string SHIPPING_AFTER_IPD_CONFIRM = "Shipping_AFTER_IPD_CONFIRM _20150313";
        public const string SHIPPING_AFTER_ADDRESS_BOOK_SEND_TO_SCREEN = "Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313";
        public const string SHIPPING_AFTER_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN = "Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313";
        public const string SHIPPING_AFTER_CLOSE = "Shipping_AFTER_CLOSE_20150313";
        /// <summary>
        /// The returns value below is this value plus _returns, so a StartsWith test for
        /// before_shipment_taken_from_screen matches both. Compare whole values to tell them apart.
        /// </summary>
        public const string SHIPPING_BEFORE_SHIPMENT_TAKEN_FROM_SCREEN = "before_shipment_taken_from_screen";
        public const string SHIPPING_BEFORE_SHIPMENT_TAKEN_FROM_RETURN_SCREEN = "before_shipment_taken_from_screen_returns";

        //Held Shipments Integration Events v 3.1

        public const string SHIPPING_BEFORE_TRANSACTION_EVENT = "before_shipping_tagged_event";
        /// <summary>
        /// The hold IDs come as before/after pairs that share the middle of the value, as in
        /// before_sent_to_hold and after_sent_to_hold. Only the sent and process pairs carry a
        /// trailing suffix; the delete, duplicate and status pairs don't.
        /// </summary>
        public const string SHIPPING_BEFORE_SENT_TO_HOLD_EVENT = "before_sent_to_hold_20150319";
        public const string SHIPPING_AFTER_SENT_TO_HOLD_EVENT = "after_sent_to_hold_20150319";
        public const string SHIPPING_BEFORE_PROCESS_FROM_HOLD_EVENT = "before_process_from_hold_20150319";
        public const string SHIPPING_AFTER_PROCESS_FROM_HOLD_EVENT = "after_process_from_hold_20150319";
        public const string SHIPPING_BEFORE_DELETE_FROM_HOLD_EVENT = "before_delete_from_hold_event";
        public const string SHIPPING_AFTER_DELETE_FROM_HOLD_EVENT = "after_delete_from_hold_event";
        public const string SHIPPING_BEFORE_DUPLICATE_FROM_HOLD_EVENT = "before_duplicate_from_hold_event";
        public const string SHIPPING_AFTER_DUPLICATE_FROM_HOLD_EVENT = "after_duplicate_from_hold_event";
        public const string SHIPPING_BEFORE_HOLD_FILE_EDIT_STATUS = "before_hold_file_edit_status_comment";
        public const string SHIPPING_AFTER_HOLD_FILE_EDIT_STATUS = "after_hold_file_edit_status_comment";

        //end fixxes v 3.1

        public static string SCREEN_FIELD_EVENT { get { return "FldEvt-8B4C4FD29A963EE8B8C91845"; } }
    }
}
