/*
 * Lists behaviours for profile settings; None through Hidden hold 0 to 5, and the further names
 * either alias those or take values from 6 to 40.
 */
namespace PriraVik.BusinessObjects.UserProfile
{
    public enum Behaviours
    {
        None = 0,
        Default = 1,
        Carry = 2,
        Enabled = 3,
        Disabled = 4,
        Hidden = 5,
        // Further names that callers use.
        String = 6,
        /// <summary>
        /// Normal equals None (0), and DefaultValue, UseDefaultValue and RetreiveUpdate equal
        /// Default (1), so a test against a base member also matches these names.
        /// </summary>
        Normal = None,
        Blank = 8,
        Value = 9,
        BoolValue = 10,
        Combobox = 11,
        DefaultValue = Default,
        UseDefaultValue = Default,
        MultiValue = 14,
        UserChanged = 15,
        UserDefined = 16,
        Visible = 17,
        Editable = Enabled,
        ReadOnly = Disabled,
        Read_Only = Disabled,
        Locked = 21,
        OwnerLock = 22,
        GroupLock = 23,
        EnableToAll = 24,
        Required = 25,
        Mandatory = 26,
        MustBeEditedByUser = 27,
        Selected = 28,
        Confidential = 29,
        Deny = 30,
        Admin = 31,
        Supervisor = 32,
        WebAdd = 33,
        WebAll = 34,
        /// <summary>
        /// Retreive equals Enabled (3), like Editable, rather than holding a value of its own.
        /// </summary>
        Retreive = Enabled,
        RetreiveUpdate = Default,
        OverrideCustomer = 37,
        Overridable_Default_Customer = 38,
        DefaultAndForce = 39,
        DefaultAndView = 40
    }
}
