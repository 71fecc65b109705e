/*
 * Holds a start and end timestamp pair; the constructor sets Begin to a fixed early value, while
 * End keeps DateTime's default.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class EventTimes
    {
        [Description("Start Time")]
        public DateTime Begin { get; set; }
        [Description("End Time")]
        public DateTime End { get; set; }

        public EventTimes()
        {
            Begin = new DateTime(1900, 1, 1, 1, 1, 1);
        }
    }
}
