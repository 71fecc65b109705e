using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The international mail (FIMS) part of a shipment: the customer code and service the mail
    /// label is requested with, the air waybill it travels under and the customs declaration.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class FIMSShipment : ICloneable
    {
        [Description("FIMS")]
        public bool IsEnabled { get; set; }

        [Description("Customer Code")]
        public string CustomerCode { get; set; }

        [Description("Service ID")]
        public string ServiceID { get; set; }

        [Description("Air Waybill")]
        public string AWB { get; set; }

        [Description("Declaration")]
        public FIMS_Declaration Declaration { get; set; }

        [Description("Premium Legacy Label")]
        public bool PremiumLegacy { get; set; }

        public FIMSShipment()
        {
            CustomerCode = "";
            ServiceID = "";
            AWB = "";
            Declaration = FIMS_Declaration.NONE;
        }

        public FIMSShipment CloneObject()
        {
            return (FIMSShipment)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
