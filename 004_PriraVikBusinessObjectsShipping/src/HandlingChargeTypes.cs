/*
 * Handling charge kinds, from none through a fixed amount to two percentage-based variants. Every
 * member pins its number explicitly, and that number equals its FSMSEnumValue code, e.g.
 * FixedHandlingCharge = 1 with "1".
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HandlingChargeTypes
    {
        [FSMSEnumValue("0")]
        [DropDownDisplay("Select")]
        [Description("No handling charge")]
        NONE=0,
        [FSMSEnumValue("1")]
        [DropDownDisplay("Fixed Amount")]
        [Description("Fixed handling charge amount")]
        FixedHandlingCharge = 1,
        /// <summary>
        /// A percentage of shipping charges alone, while the next member also counts surcharges.
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplay("My shipping charges (Percentage of)")]
        [Description("Variable handling charge based on percentage of shipping charges")]
        VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge = 2,
        [FSMSEnumValue("3")]
        [DropDownDisplay("My shipping charges and surcharges (Percentage of)")]
        [Description("Variable handling charge based on percentage of shipping charges and surcharges")]
        VariableHandlingChargeBasedOnPercentageOfNetCharge = 3
    }
}
