using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A custom delivery window for an LTL freight shipment: on, before, after or between dates.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class LTLCustomDeliveryOptions : SpecialServicesBaseObject, ICloneable
    {
        [Description("Custom Delivery Type")]
        public LTLCustomDeliveryIndicator CustomDeliveryType { get; set; }

        [Description("On/Before/After Date")]
        public DateTime OnBeforeAfterDate { get; set; }

        [Description("Start Date")]
        public DateTime StartDate { get; set; }

        [Description("End Date")]
        public DateTime EndDate { get; set; }

        [Description("Delivery Time")]
        public string DeliveryTime { get; set; }

        public LTLCustomDeliveryOptions()
            : base("LTL Custom Delivery Options")
        {
            CustomDeliveryType = LTLCustomDeliveryIndicator.NONE;
            OnBeforeAfterDate = DateTime.Today;
            StartDate = DateTime.Today;
            EndDate = DateTime.Today;
            DeliveryTime = "";
        }

        public LTLCustomDeliveryOptions CloneObject()
        {
            LTLCustomDeliveryOptions clone = (LTLCustomDeliveryOptions)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
