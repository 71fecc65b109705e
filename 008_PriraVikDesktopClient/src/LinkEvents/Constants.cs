/*
 * Shared strings for the link events. These cover the listening ID that ties SettingsSavedEvent
 * and AfterSettingsSavedCSharp together, the group and subgroup names, and an image path.
 */
namespace PriraVik.Desktop.Client.LinkEvents
{
    public class Constants
    {
        public const string Event_Link_Settings_Saved = "TOOLBOX_SETTINGS_SAVED";
        public const string EventGroup = "Toolbox";
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";
        public const string ImagePackPath = "/PriraVik.Desktop.Link.ActionEvents.IO;component/Views/Images/FileIO.png";
    }
}
