/*
 * Delivery exception scan: adds a route number to BaseScan and sets track type "30".
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX : BaseScan
    {
        [Description("Route Number")]
        public String DeliveryRouteNumber { get; set; }

        public DEX()
        {
            DeliveryRouteNumber = "";
            TrackType = "30";
        }
     
    }
}
