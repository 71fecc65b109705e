using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    ///  Defines the types of PriraVik origins.
    /// </summary>
    public enum OriginIndicator
    {
        /// <summary>
        /// U.S. Origin shipment.
        /// </summary>
        [FSMSEnumValue("1")]
        [Description("U.S. Origin")]
        USOrigin = 0,

        /// <summary>
        /// Canadian Origin shipment.
        /// </summary>
        [FSMSEnumValue("2")]
        [Description("Canadian Origin")]
        CanadianOrigin = 1,

        /// <summary>
        /// Other International Origin shipment
        /// </summary>
        [FSMSEnumValue("3")]
        [Description("Other Int'l Origin")]
        OtherIntlOrigin = 2
    }
}
