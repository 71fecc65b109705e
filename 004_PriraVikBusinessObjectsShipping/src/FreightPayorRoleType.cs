/*
 * Freight payer choices where each FSMSEnumValue equals the member's implicit number, e.g. Shipper
 * "1" is 1 and ThirdParty "3" is 3; NONE, at 0, has only display and description texts.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum FreightPayorRoleType
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE,
        [FSMSEnumValue("1")]
        [DropDownDisplay("1- Shipper")]
        [Description("Shipper")]
        Shipper,
        [FSMSEnumValue("2")]
        [DropDownDisplay("2 - Consignee")]
        [Description("Consignee")]
        Consignee,
        [FSMSEnumValue("3")]
        [DropDownDisplay("3 - Third Party")]
        [Description("Third Party")]
        ThirdParty
    }
}
