/*
 * Holds a custom-command marker and pairs of constants for built-in values. Each pair couples a
 * readable label, such as "Windows User Name", with a path string. Every path starts with "->",
 * which sets these paths apart from ordinary field names.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class Constants
    {

        /// <summary>
        /// Surrounded by underscores on both sides; the value is matched as a literal string.
        /// </summary>
        public const string CustomCommand = @"_CustomCommand_";

        public const string TOOLBOX_USER_NAME = "PriraVik Authenticated User";
        public const string TOOLBOX_FIELD_PATH = "->PriraVikAuthenticatedUserName";

        public const string WINDOWS_USER_NAME = "Windows User Name";
        public const string WINDOWS_USER_NAME_PATH = "->WindowsUserNamePath";


        public const string TOOLBOX_GROUP_NAME = "PriraVik Authenticated Group";
        public const string TOOLBOX_GROUP_PATH = "->PriraVikAuthenticatedGroupName";

        public const string WINDOWS_MACHINE_NAME = "Windows Machine Name";
        public const string WINDOWS_MACHINE_NAME_PATH = "->WindowsMachineNamePath";

        public const string SENDER_NAME = "Sender Name";
        public const string SENDER_NAME_PATH = "->SenderNamePath";

        public const string SENDER_ACCOUNT = "Sender Account";
        public const string SENDER_ACCOUNT_PATH = "->SenderAccountPath";


        /// <summary>
        /// Label and path for the integration ID in its raw, unparsed form.
        /// </summary>
        public const string INTEGRATION_ID_UNPARSED = "Integration ID Unparsed";
        public const string INTEGRATION_ID_UNPARSED_PATH = "->IntegrationIDUnparsed";




    }
}
