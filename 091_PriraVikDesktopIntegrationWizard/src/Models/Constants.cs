/*
 * Key and event ID strings shared by the password box and dialog box actions. PasswordBoxAction
 * sends PasswordBoxActionConstants or PasswordBoxFailedActionConstants as the event ID, keyed
 * alongside PasswordBoxListeningEventID.
 */
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public static class Constants
    {
        public const string PasswordBoxFailedActionConstants = "20150921_PasswordBox_FAILED";
        public const string PasswordBoxActionConstants = "20150921_PasswordBox";
        public const string PasswordBoxListeningEventID = "20150921_PasswordBoxListeningID";
        public const string PasswordBoxActionResults = "20150921_PasswordBoxResults";
        public const string DialogBoxActionConstant = "DilBxCplt_530E464F-3727-4F1B-82BE-9CE0628FA14B";
        public const string DialogBoxActionResults = "DialogBoxActionResults_20150610";
        public const string DialogBoxListeningEventID = "DialogBoxListeningEventID_20150624";

    }

}
