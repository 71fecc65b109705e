/*
 * Scan with track type "41" carrying a comment, recipient name and telephone, shipper name and a
 * recipient name type. The strings start empty and the name type starts as Contact; the exception
 * type keeps the empty value set by BaseScan.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class HAL : BaseScan
    {
        [Description("Comment")]
        public String Comment { get; set; }

        [Description("Recipient Name")]
        public String RecipientName { get; set; }

        [Description("Recipient Telephone Number")]
        public String RecipientPhoneNumber { get; set; }

        [Description("Shipper Name")]
        public String ShipperName { get; set; }

        [Description("Recipient Name Type")]
        public NameType RecipientNameType { get; set; }

        public HAL()
        {
            TrackType = "41";
            Comment = "";
            RecipientName = "";
            ShipperName = "";
            RecipientNameType = NameType.Contact;
            RecipientPhoneNumber = "";
           
        }
    }
}
