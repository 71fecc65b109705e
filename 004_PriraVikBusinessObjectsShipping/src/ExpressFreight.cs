using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Options of an express freight shipment: the booking number and the inside pickup and delivery flags.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class ExpressFreight : SpecialServicesBaseObject, ICloneable
    {
        [Description("Booking Number")]
        public string BookingNumber { get; set; }

        [Description("Inside Pickup")]
        public bool InsidePickup { get; set; }

        [Description("Inside Delivery")]
        public bool InsideDelivery { get; set; }

        [Description("Shipper's Load And Count")]
        public int ShippersLoadAndCount { get; set; }

        public ExpressFreight()
            : base("Express Freight")
        {
            BookingNumber = "";
        }

        public ExpressFreight CloneObject()
        {
            ExpressFreight clone = (ExpressFreight)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
