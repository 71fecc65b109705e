/*
 * Delivery exception with exception type "08" holding a delivery location and a reattempt time,
 * which is kept as free text rather than a DateTime.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX08 : DEX
    {
        [Description("Delivery Location")]
        public DexDeliveryLocation DeliveryLocation { get; set; }

        public String ReattemptTime { get; set; }

        public DEX08()
        {
            TrackType = "30";
            TrackExceptionType = "08";
            ReattemptTime = "";
            DeliveryLocation = DexDeliveryLocation.NONE;
        }
    }
}
