/*
 * Shared constants: the "Screen" event group, "Before" and "After" subgroup names, and a pack path
 * to an image in this assembly.
 */
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events
{
    public static class Constants
    {
        public const string EventGroup = "Screen";
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";
        public const string ImagePackPath = "/PriraVik.Desktop.IntegrationWizard.FieldActionEvent;component/Views/Images/WindowIcon20.png";
    }
}
