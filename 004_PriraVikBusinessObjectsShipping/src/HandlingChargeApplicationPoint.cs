/*
 * Whether handling charges apply per shipment or per package; the codes run opposite to the
 * numbers, Shipment being 0 with code "1" and Package 1 with code "0".
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HandlingChargeApplicationPoint
    {
        [FSMSEnumValue("1")]
        [DropDownDisplay("Shipment")]
        [Description("Shipment Level Handling Charges")]
        Shipment,
        [FSMSEnumValue("0")]
        [DropDownDisplay("Package")]
        [Description("Package Level Handling Charges")]
        Package
    }
}
