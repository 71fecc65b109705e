using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Holds the shipment at a carrier location for the recipient to collect.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class HoldAtPriraVikLocation : SpecialServicesBaseObject, ICloneable
    {
        [Description("Location ID")]
        public string LocationID { get; set; }

        [Description("Location Type")]
        public HoldAtLocationType LocationType { get; set; }

        [Description("Location Name")]
        public string Name { get; set; }

        [Description("Contact Name")]
        public string ContactName { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country Code")]
        public string Country { get; set; }

        [Description("Phone")]
        public string PhoneString { get; set; }

        /// <summary>
        /// The hold-at-location flag as sent to the carrier; it follows IsEnabled.
        /// </summary>
        [Description("Hold At Location Flag")]
        public bool HALFlag
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        public HoldAtPriraVikLocation()
            : base("Hold At Location")
        {
            LocationID = "";
            Name = "";
            ContactName = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            PhoneString = "";
        }

        public HoldAtPriraVikLocation CloneObject()
        {
            HoldAtPriraVikLocation clone = (HoldAtPriraVikLocation)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
