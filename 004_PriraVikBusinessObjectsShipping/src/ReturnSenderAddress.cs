using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The party a return shipment comes from (the outbound recipient): a recipient address with
    /// a pager number and USPS mailer ID as well.
    /// </summary>
    [Serializable]
    public class ReturnSenderAddress : RecipientAddress
    {
        [Description("Pager")]
        public Phone Pager { get; set; }

        [Description("USPS Mailer ID")]
        public string USPSMailerID { get; set; }

        public ReturnSenderAddress()
        {
            Pager = new Phone();
            USPSMailerID = "";
        }

        public new ReturnSenderAddress CloneObject()
        {
            ReturnSenderAddress a = (ReturnSenderAddress)base.CloneObject();
            a.Pager = Pager.CloneObject();
            return a;
        }
    }
}
