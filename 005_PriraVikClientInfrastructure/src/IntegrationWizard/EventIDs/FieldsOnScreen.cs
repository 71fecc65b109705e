/*
 * Repeats the field event IDs and descriptions of Integration.FieldEventActionEventID under the
 * wizard's EventIDs namespace, with identical text, listed by name; the action ID is called
 * FIELD_ACTION_EVENT_ID here instead of ID. Because the values are equal, a comparison against
 * either class's constant gives the same result, and changing one class without the other makes
 * them differ.
 */
namespace PriraVik.Client.Infrastructure.IntegrationWizard.EventIDs
{
    #region namespaces

    using System.Linq;

    using Microsoft.Practices.Prism.Events;
    using Unity;

    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Services;
    #endregion


    /// <summary>
    /// Field event actions that can be located on the client's screen
    /// </summary>
    public static class FieldsOnScreen
    {
        /// <summary>
        /// Notice that a button was pressed; PRESS_BUTTON_EVENT_ID further down is the request to
        /// press one.
        /// </summary>
        public const string BUTTON_PRESS_EVENT_ID = "INTG_WIZ_EVT_BUTTON_PRESSED_03022015";

        public const string BUTTON_PRESSED_DESCRIPTION = "Button Pressed";

        public const string CHECKBOX_CHANGED_DESCRIPTION = "Checkbox Field Changed";

        public const string CHECKBOX_CHANGED_EVENT_ID = "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015";

        public const string COMBOBOX_CHANGED_EVENT_ID = "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015";

        public const string COMBOBOX_FIELD_CHANGED_DESCRIPTION = "Selection Field Changed";

        public const string FIELD_GOT_FOCUS_DESCRIPTION = "Field Has Cursor";

        public const string FIELD_GOT_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015";

        public const string FIELD_GOT_KEYBOARD_CAPTURE_DESCRIPTION = "Field Has Keyboard Cursor";

        public const string FIELD_GOT_Keyboard_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015";

        /// <summary>
        /// The mouse IDs pair with the HAS and LOST MOUSE CAPTURE descriptions, not with
        /// descriptions named FOCUS.
        /// </summary>
        public const string FIELD_GOT_MOUSE_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015";

        public const string FIELD_HAS_MOUSE_CAPTURE_DESCRIPTION = "Field Has Mouse Capture";

        public const string FIELD_LOST_FOCUS_DESCRIPTION = "Field Lost Cursor";

        public const string FIELD_LOST_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015";

        public const string FIELD_LOST_KEYBOARD_CAPTURE_DESCRIPTION = "Field Lost Keyboard Cursor";

        public const string FIELD_LOST_Keyboard_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015";

        public const string FIELD_LOST_MOUSE_CAPTURE_DESCRIPTION = "Field Lost Mouse Capture";

        public const string FIELD_LOST_MOUSE_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015";

        public const string GET_FIELD_DESCRIPTION = "Get value from screen";

        public const string GET_FIELD_EVENT_ID = "INTG_WIZ_EVT_GET_VALUE_03022015";

        /// <summary>
        /// Same text as FieldEventActionEventID.ID.
        /// </summary>
        public const string FIELD_ACTION_EVENT_ID = "FldEvt-8B4C4FD29A963EE8B8C91845";

        public const string PRESS_BUTTON_DESCRIPTION = "Press Button";

        public const string PRESS_BUTTON_EVENT_ID = "INTG_WIZ_EVT_Press_button_03022015";

        public const string SET_FIELD_DESCRIPTION = "Get value to screen";

        public const string SET_FIELD_EVENT_ID = "INTG_WIZ_EVT_SET_VALUE_03022015";

        /// <summary>
        /// The identifier is mixed case, and C# names are case-sensitive, so references must spell
        /// it Set_FOCUS_DESCRIPTION exactly.
        /// </summary>
        public const string Set_FOCUS_DESCRIPTION = "Place cursor in field";

        public const string SET_FOCUS_EVENT_ID = "INTG_WIZ_EVT_SET_FOCUS_03022015";

        public const string TAB_SELECTED_DESCRIPTION = "Tab Selected";

        public const string TAB_SELECTED_FOCUS_EVENT_ID = "INTG_WIZ_EVT_TAB_SELECTED_FOCUS_03022015";

        public const string TEXT_CHANGED_EVENT_ID = "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015";

        public const string TEXT_FIELD_CHANGED_DESCRIPTION = "Text Field Changed";
    }
}
