/*
 * Delivery exception with exception type "07" that records the delivery location and a refusal
 * reason, starting as NONE and an empty string.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX07 : DEX
    {
        [Description("Delivery Location")]
        public DexDeliveryLocation DeliveryLocation { get; set; }

        [Description("Refusal Reason")]
        public String RefuseReason { get; set; }

        public DEX07()
        {
            TrackType = "30";
            TrackExceptionType = "07";
            DeliveryLocation = DexDeliveryLocation.NONE;
            RefuseReason = "";
        }
    }
}
