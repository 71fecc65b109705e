/*
 * Home delivery options with display text; None is 0 and shows as "Select", so it is the default
 * until a choice is made.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum HomeDeliveryType
    {
        [Description("Select")]
        None = 0,
        [Description("Date Certain")]
        DateCertain = 1,
        [Description("Evening")]
        Evening = 2,
        [Description("Appointment")]
        Appointment = 3
    }
}
