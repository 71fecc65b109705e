/*
 * Defines fixed string identifiers for wizard field events: focus changes, value changes, tab
 * selection, button presses, and get, set and focus requests. AllIDS gathers the fourteen event
 * identifiers into an array. The separate ID constant is not part of it.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public class FieldEventIDs
    {
        /// <summary>
        /// Not included in AllIDS, so code that walks AllIDS never sees this value.
        /// </summary>
        public const string ID = "FldEvt-8B4C4FD29A963EE8B8C91845"; // do not change

    // ********************* DO NOT CHANGE THE VALUES *************************

    public const string FIELD_LOST_Keyboard_FOCUS_EVENT_ID = "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015";
    public const string FIELD_LOST_MOUSE_FOCUS_EVENT_ID    = "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015";
    public const string FIELD_GOT_MOUSE_FOCUS_EVENT_ID     = "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015";

    public const string CHECKBOX_CHANGED_EVENT_ID          = "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015";
    public const string COMBOBOX_CHANGED_EVENT_ID          = "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015";
    public const string TEXT_CHANGED_EVENT_ID              = "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015";

    public const string TAB_SELECTED_FOCUS_EVENT_ID        = "INTG_WIZ_EVT_TAB_SELECTED_FOCUS_03022015";

    public const string FIELD_LOST_FOCUS_EVENT_ID          = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015";
    public const string FIELD_GOT_FOCUS_EVENT_ID           = "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015";

    public const string BUTTON_PRESS_EVENT_ID              = "INTG_WIZ_EVT_BUTTON_PRESSED_03022015";
    public const string PRESS_BUTTON_EVENT_ID              = "INTG_WIZ_EVT_Press_button_03022015";

    public const string SET_FIELD_EVENT_ID                 = "INTG_WIZ_EVT_SET_VALUE_03022015";
    public const string GET_FIELD_EVENT_ID                 = "INTG_WIZ_EVT_GET_VALUE_03022015";

    public const string SET_FOCUS_EVENT_ID                 = "INTG_WIZ_EVT_SET_FOCUS_03022015";

    /// <summary>
    /// Builds a new fourteen-entry array on each call, in declaration order. A caller can change
    /// the returned array without affecting any other caller or the constants.
    /// </summary>
    public static string[] AllIDS
    {
        get
        {
            List<string> ids = new List<string>();

            ids.Add(FIELD_LOST_Keyboard_FOCUS_EVENT_ID);
            ids.Add(FIELD_LOST_MOUSE_FOCUS_EVENT_ID);
            ids.Add(FIELD_GOT_MOUSE_FOCUS_EVENT_ID);
            
            ids.Add(CHECKBOX_CHANGED_EVENT_ID);
            ids.Add(COMBOBOX_CHANGED_EVENT_ID);
            ids.Add(TEXT_CHANGED_EVENT_ID);
            
            ids.Add(TAB_SELECTED_FOCUS_EVENT_ID);

            ids.Add(FIELD_LOST_FOCUS_EVENT_ID);
            ids.Add(FIELD_GOT_FOCUS_EVENT_ID);

            ids.Add(BUTTON_PRESS_EVENT_ID);
            ids.Add(PRESS_BUTTON_EVENT_ID);

            ids.Add(SET_FIELD_EVENT_ID);
            ids.Add(GET_FIELD_EVENT_ID);

            ids.Add(SET_FOCUS_EVENT_ID);
              
             return ids.ToArray();
        }
    }
}
}
