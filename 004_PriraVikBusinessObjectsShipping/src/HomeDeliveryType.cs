/*
 * Home delivery options whose FSMSEnumValue equals the implicit number, DateCertain "1" through
 * Appointment "3". None (0) has no code, and the drop-down letters D, E and A are separate from
 * those codes.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HomeDeliveryType
    {
        [DropDownDisplay("None")]
        [Description("Select")]
        None,
        [FSMSEnumValue("1")]
        [DropDownDisplay("D - Date Certain")]
        [Description("Date Certain")]
        DateCertain,
        [FSMSEnumValue("2")]
        [DropDownDisplay("E - Evening")]
        [Description("Evening")]
        Evening,
        [FSMSEnumValue("3")]
        [DropDownDisplay("A - Appointment")]
        [Description("Appointment")]
        Appointment
    }
}
