/*
 * Four named values, numbered 0 to 3 in declaration order.
 */
namespace PriraVik.Desktop.Databases.Models
{
    public enum DatabaseTypes
    {
        Global, User, Group, GlobalUserGroup
    }
}
