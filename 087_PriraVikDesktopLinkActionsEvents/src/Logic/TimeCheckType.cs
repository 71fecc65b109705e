/*
 * Lists the four kinds of time condition; each Description attribute holds the label text, and the
 * view model offers them in value order.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Logic
{
    public enum TimeCheckType
    {
        [Description("Day Of Week")]
        DayOfWeek = 0,
        [Description("Time Range")]
        TimeBetween = 1,
        [Description("Time compared to now")]
        TimeComparision = 2,
        [Description("United States Holiday")]
        USHoliday = 3
    }

}
