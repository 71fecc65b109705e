using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipment is rated at the one-rate flat price.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class OneRate : SpecialServicesBaseObject, ICloneable
    {
        /// <summary>
        /// The one-rate flag as sent to the carrier; it follows IsEnabled.
        /// </summary>
        [Description("One-Rate Flag")]
        public bool OneRateFlag
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        public OneRate()
            : base("One-Rate")
        {
        }

        public OneRate CloneObject()
        {
            OneRate clone = (OneRate)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
