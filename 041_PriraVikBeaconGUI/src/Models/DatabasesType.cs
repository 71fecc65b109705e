/*
 * Enumerates the scopes a database entry can belong to.
 */
namespace PriraVik.Beacon.GUI.Models
{
    #region Database

    public enum DatabasesType
    {
        Global,

        User,

        Group,

        GlobalUserGroup
    }

    #endregion
}
