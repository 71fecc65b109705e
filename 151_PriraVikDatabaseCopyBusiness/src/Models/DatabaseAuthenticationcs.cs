/*
 * Holds the module's display-name constant and the two ways a database login can be authenticated.
 */
namespace PriraVik.DatabaseCopy.Business.Models
{
    public static class ModuleName
    {
        public const string Name = "Database Copy Business Objects";
    }
    
    public enum DatabaseAuthenticationType
    {
        Windows = 0,
        SQLDatabaseAuthentication = 1
    }


   
}
