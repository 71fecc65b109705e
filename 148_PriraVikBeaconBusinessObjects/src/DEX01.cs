/*
 * Delivery exception with exception type "01". It records the delivery location, recipient name,
 * signature release number, where the package was left and whether a signature notice was left.
 * The constructor sets track type "30" again after the DEX constructor has run, and starts the
 * location as NONE, the strings empty and the flag false.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DEX01 : DEX
    {
        [Description("Delivery Location")]
        public DexDeliveryLocation DeliveryLocation { get; set; }



        [Description("Recipient Name")]
        public String RecipientName { get; set; }

        [Description("Signature Release Number")]
        public String ReleaseNumber { get; set; }

        [Description("Where the package was left")]
        public String PackagePlacement { get; set; }

        // Was the Signature Notice Left (if selected)
        [Description("Signature Notice Left")]
        public Boolean SignatureNoticeLeft { get; set; }
      
        public DEX01()
        {
            TrackType = "30";
            TrackExceptionType = "01";
            RecipientName = "";
            ReleaseNumber = "";
            PackagePlacement = "";
            SignatureNoticeLeft = false;
            DeliveryLocation = DexDeliveryLocation.NONE;
         }
    }
}
