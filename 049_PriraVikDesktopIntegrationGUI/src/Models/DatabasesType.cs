/*
 * Four database scopes: global, user, group, and the combined global-user-group.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public enum DatabasesType
    {
        Global,

        User,

        Group,

        GlobalUserGroup
    }
}
