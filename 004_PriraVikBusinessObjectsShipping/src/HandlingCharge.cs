using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A handling charge the shipper adds to the carrier's charges: a fixed amount or a percentage
    /// of the transportation or net charge, applied per shipment or per package.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class HandlingCharge : SpecialServicesBaseObject, ICloneable
    {
        [Description("Charge Type")]
        public HandlingChargeTypes ChargeType { get; set; }

        [Description("Amount")]
        public decimal Amount { get; set; }

        [Description("Application Point")]
        public HandlingChargeApplicationPoint ApplicationPoint { get; set; }

        public HandlingCharge()
            : base("Handling Charges")
        {
            ChargeType = HandlingChargeTypes.NONE;
            ApplicationPoint = HandlingChargeApplicationPoint.Shipment;
        }

        public HandlingCharge CloneObject()
        {
            return (HandlingCharge)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
