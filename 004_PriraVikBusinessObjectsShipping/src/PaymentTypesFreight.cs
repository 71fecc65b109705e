using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Freight payment types.
    /// </summary>
    public enum PaymentTypesFreight
    {
        
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
        /// <summary>
        /// 1 - Sender
        /// </summary>
        [DropDownDisplay("Bill Sender")][Description("Bill Sender")][FSMSEnumValue("1")]
        Sender=1,
    }
}
