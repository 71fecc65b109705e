/*
 * Enumerates four scopes, each tagged with matching DropDownDisplay and Description text.
 */
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Models
{
    /// <summary>
    /// Values are implicit, Global 0 through GlobalUserGroup 3, so reordering members changes them.
    /// </summary>
    public enum DatabaseTypes
    {
        [DropDownDisplay("Global")]
        [Description("Global")]
        Global,
        [DropDownDisplay("User")]
        [Description("User")]
        User,
        [DropDownDisplay("Group")]
        [Description("Group")]
        Group,
        [DropDownDisplay("GlobalUserGroup")]
        [Description("GlobalUserGroup")]
        GlobalUserGroup
    }
}
