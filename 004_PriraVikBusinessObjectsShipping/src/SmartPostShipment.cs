using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The SmartPost part of a shipment: the SmartPost service, the hub it is injected at, the
    /// mailer ID and the endorsement. Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SmartPostShipment : ICloneable
    {
        [Description("SmartPost")]
        public bool IsEnabled { get; set; }

        [Description("SmartPost Service Type")]
        public SmartPostServiceTypes ServiceType { get; set; }

        [Description("Hub ID")]
        public string HubID { get; set; }

        [Description("SmartPost Customer ID")]
        public string SmartPostCustomerID { get; set; }

        [Description("Endorsement")]
        public SmartPostEndorsementTypes EndorsementType { get; set; }

        public SmartPostShipment()
        {
            ServiceType = SmartPostServiceTypes.NONE;
            HubID = "";
            SmartPostCustomerID = "";
            EndorsementType = SmartPostEndorsementTypes.NONE;
        }

        public SmartPostShipment CloneObject()
        {
            return (SmartPostShipment)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
