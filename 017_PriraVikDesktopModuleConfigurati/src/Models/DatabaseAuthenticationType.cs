/*
 * Chooses between two ways of authenticating; default(DatabaseAuthenticationType) is Windows,
 * value 0.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public enum DatabaseAuthenticationType
    {
        Windows,
        Database
    }
}
