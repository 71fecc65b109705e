using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration to hold the LTL Guaranteed Services value.
    /// </summary>
    public enum LTLGuaranteedServicesUpgrade
    {
        /// <summary>
        /// Representing value for none.
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
               
        /// <summary>
        /// Representing value for close of business day.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1 - Close of Business Day")][Description("Close of Business Day")]
        CloseOfBusinessDay = 1,

        /// <summary>
        /// Representing value for A.M. delivery.
        /// </summary>
        [FSMSEnumValue("2")][DropDownDisplay("2 - A.M. Delivery")][Description("A.M. Delivery")]
        AMDelivery=2
    }
}
