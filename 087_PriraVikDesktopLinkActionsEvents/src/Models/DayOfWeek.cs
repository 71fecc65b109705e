/*
 * Weekday names whose values step by five, from Sunday 0 to Saturday 30.
 */
using System;


namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public enum DayOfWeek
    {
        Sunday = 0,
        Monday = 5,
        Tuesday = 10,
        Wednesday = 15,
        Thursday = 20,
        Friday = 25,
        Saturday = 30,
    }
}
