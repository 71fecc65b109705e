/*
 * Four database kinds, numbered 0 to 3 in declaration order, ending with GlobalUserGroup.
 */
namespace PriraVik.Desktop.Client.Models
{
    public enum DatabasesType
    {
        Global,
        User,
        Group
        ,GlobalUserGroup
    }
}
