/*
 * Event IDs for exiting the toolbox, logging out users and closing all modules; all three share
 * one suffix and differ only in their prefix.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
        public static class PublishableEventIDs
        {
            public const string EXIT_TOOLBOX = "exit_toolbox_6219FA1A-57C6-413F-B347-A8A1F40E9AFC";
            public const string LOGOUT_USER = "logout_users_6219FA1A-57C6-413F-B347-A8A1F40E9AFC";
            public const string CLOSE_ALL_MODULES = "close_all_modules_6219FA1A-57C6-413F-B347-A8A1F40E9AFC";
        
        }
     
}
