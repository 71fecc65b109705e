/*
 * Packing group choices NONE (0), I (1), II (2) and III (3); for I, II and III the number matches
 * the digit the DropDownDisplay starts with, and the FSMSEnumValue is the Roman numeral.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HazMatPackingGroup
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE,
        [FSMSEnumValue("I")]
        [DropDownDisplay("1 - I")]
        [Description("I")]
        I,
        [FSMSEnumValue("II")]
        [DropDownDisplay("2 - II")]
        [Description("II")]
        II,
        [FSMSEnumValue("III")]
        [DropDownDisplay("3 - III")]
        [Description("III")]
        III
    }
}
