/*
 * Enumerates four values: Global, User, Group and the combined GlobalUserGroup.
 */
namespace PriraVik.Desktop.UserProfiles.GUI.Models
{
    public enum DatabasesType
    {
        Global,
        User,
        Group,
        GlobalUserGroup
    }
}
