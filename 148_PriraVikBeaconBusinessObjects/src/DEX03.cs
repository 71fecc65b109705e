/*
 * Delivery exception with exception type "03", holding recipient address and name, shipper name,
 * destination postal code, comments and a delivery location. Only DeliveryLocation has a
 * Description label; every string starts empty and the location starts as NONE.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX03 : DEX
    {
        [Description("Delivery Location")]
        public DexDeliveryLocation DeliveryLocation { get; set; }

        public String RecipientAddress { get; set; }
        public String RecipientName { get; set; }
        public String ShipperName { get; set; }
        public String DestinationPostalCode { get; set; }
        public String Comments { get; set; }

        public DEX03()
        {
            TrackType = "30";
            TrackExceptionType = "03";
            RecipientAddress = "";
            RecipientName = "";
            ShipperName = "";
            DestinationPostalCode = "";
            Comments = "";
            DeliveryLocation = DexDeliveryLocation.NONE;
        }
    }
}
