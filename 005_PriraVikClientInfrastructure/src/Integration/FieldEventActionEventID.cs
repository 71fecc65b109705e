/*
 * Holds string constants that identify field-level integration events, each paired with a
 * description for display. Every member is const, so assemblies that reference them embed the text
 * at compile time and must be rebuilt when a value changes. Only the text of a value takes part in
 * a string comparison, not the constant's name.
 */
using System.Linq;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows.Controls;
using System.Windows;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Client.Infrastructure.Integration
{
    public static class FieldEventActionEventID
    {
        /// <summary>
        /// Identifier for the field-action event as a whole, separate from the per-field event IDs
        /// below; FieldsOnScreen.FIELD_ACTION_EVENT_ID holds the same text.
        /// </summary>
        public const string ID = "FldEvt-8B4C4FD29A963EE8B8C91845";

        public const string SET_FOCUS_EVENT_ID = "INTG_WIZ_EVT_SET_FOCUS_03022015";
        public const string GET_FIELD_EVENT_ID = "INTG_WIZ_EVT_GET_VALUE_03022015";
        public const string SET_FIELD_EVENT_ID = "INTG_WIZ_EVT_SET_VALUE_03022015";
        /// <summary>
        /// Both button IDs exist: PRESS_BUTTON_EVENT_ID pairs with the "Press Button" description
        /// and BUTTON_PRESS_EVENT_ID with "Button Pressed", and their names differ only in word
        /// order.
        /// </summary>
        public const string PRESS_BUTTON_EVENT_ID = "INTG_WIZ_EVT_Press_button_03022015";
        public const string BUTTON_PRESS_EVENT_ID = "INTG_WIZ_EVT_BUTTON_PRESSED_03022015";
        public const string FIELD_GOT_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015";
        public const string FIELD_LOST_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015";
        public const string TAB_SELECTED_FOCUS_EVENT_ID = "INTG_WIZ_EVT_TAB_SELECTED_FOCUS_03022015";
        public const string TEXT_CHANGED_EVENT_ID = "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015";
        public const string COMBOBOX_CHANGED_EVENT_ID = "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015";
        public const string CHECKBOX_CHANGED_EVENT_ID = "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015";

        /// <summary>
        /// These mouse and keyboard focus IDs are distinct strings from FIELD_GOT_FOCUS_EVENT_ID
        /// and FIELD_LOST_FOCUS_EVENT_ID, so comparing against the general focus IDs does not match
        /// them.
        /// </summary>
        public const string FIELD_GOT_MOUSE_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015";
        public const string FIELD_LOST_MOUSE_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015";
        public const string FIELD_GOT_Keyboard_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015";
        public const string FIELD_LOST_Keyboard_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015";

        /// <summary>
        /// Display descriptions, one for each event ID above and in the same order; they are label
        /// text, not identifiers, and the name Set_FOCUS_DESCRIPTION must be written with that
        /// exact casing.
        /// </summary>
        public const string Set_FOCUS_DESCRIPTION = "Place cursor in field";
        public const string GET_FIELD_DESCRIPTION = "Get value from screen";
        public const string SET_FIELD_DESCRIPTION = "Get value to screen";
        public const string PRESS_BUTTON_DESCRIPTION = "Press Button";
        public const string BUTTON_PRESSED_DESCRIPTION = "Button Pressed";
        public const string FIELD_GOT_FOCUS_DESCRIPTION = "Field Has Cursor";
        public const string FIELD_LOST_FOCUS_DESCRIPTION = "Field Lost Cursor";
        public const string TAB_SELECTED_DESCRIPTION = "Tab Selected";
        public const string TEXT_FIELD_CHANGED_DESCRIPTION = "Text Field Changed";
        public const string COMBOBOX_FIELD_CHANGED_DESCRIPTION = "Selection Field Changed";
        public const string CHECKBOX_CHANGED_DESCRIPTION = "Checkbox Field Changed";

        /// <summary>
        /// Descriptions for the four mouse and keyboard IDs, in the same order as those IDs.
        /// </summary>
        public const string FIELD_HAS_MOUSE_CAPTURE_DESCRIPTION = "Field Has Mouse Capture";
        public const string FIELD_LOST_MOUSE_CAPTURE_DESCRIPTION = "Field Lost Mouse Capture";
        public const string FIELD_GOT_KEYBOARD_CAPTURE_DESCRIPTION = "Field Has Keyboard Cursor";
        public const string FIELD_LOST_KEYBOARD_CAPTURE_DESCRIPTION = "Field Lost Keyboard Cursor";
       
    }
}
