using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Options of a home delivery: the kind of delivery, the date and the phone to call.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class HomeDeliveryOptions : SpecialServicesBaseObject, ICloneable
    {
        [Description("Delivery Type")]
        public HomeDeliveryType DeliveryType { get; set; }

        [Description("Delivery Date")]
        public DateTime? DeliveryDay { get; set; }

        [Description("Delivery Phone Number")]
        public Phone DeliveryPhoneNumber { get; set; }

        public HomeDeliveryOptions()
            : base("Home Delivery Options")
        {
            DeliveryType = HomeDeliveryType.None;
            DeliveryPhoneNumber = new Phone();
        }

        public HomeDeliveryOptions CloneObject()
        {
            HomeDeliveryOptions clone = (HomeDeliveryOptions)MemberwiseClone();
            clone.DeliveryPhoneNumber = DeliveryPhoneNumber.CloneObject();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
