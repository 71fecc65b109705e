/*
 * Names the database scopes Global, User, Group and GlobalUserGroup, with no codes. Each label and
 * Description matches the member name, and Global (0) is the default. Values are plain sequence
 * numbers; the enum has no [Flags].
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum DatabasesType
    {
        [DropDownDisplay("Global")]
        [Description("Global")]
        Global = 0,
        [DropDownDisplay("User")]
        [Description("User")]
        User = 1,
        [DropDownDisplay("Group")]
        [Description("Group")]
        Group = 2,
        [DropDownDisplay("GlobalUserGroup")]
        [Description("GlobalUserGroup")]
        GlobalUserGroup = 3
    }
}
