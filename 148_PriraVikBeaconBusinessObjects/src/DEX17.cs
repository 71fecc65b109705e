/*
 * Delivery exception with exception type "17" holding reattempt time, reattempt date, recipient
 * address and recipient name. The date and time are plain strings, so this class checks no format;
 * every field starts empty.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX17 : DEX
    {
        [Description("Reattempt Time")]
        public String ReattemptTime { get; set; }

        [Description("Reattempt Date")]
        public String FutureDate { get; set; }

        [Description("Recipient Address")]
        public String Address {get; set;}
        [Description("Recipient Name")]
        public String Name { get; set; }

        public DEX17()
        {
            TrackType = "30";
            TrackExceptionType = "17";
            ReattemptTime = "";
            FutureDate = "";
            Address = "";
            Name = "";
        }
    }
}
