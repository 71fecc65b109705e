/*
 * Timer kinds with labels; None is 0 and labelled "Select", so an unset value means no timer kind
 * is chosen.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public enum TimerType
    {
        [Description("Select")]
        None = 0,

        [Description("Interval")]
        Interval = 10,

        [Description("Time of Day")]
        TimeOfDay = 15
    }
}
