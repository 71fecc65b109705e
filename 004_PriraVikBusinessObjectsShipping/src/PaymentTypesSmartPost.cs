using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Payment types for SmartPost transaction.
    /// </summary>
    public enum PaymentTypesSmartPost
    {
        
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
        /// <summary>
        /// 1 - Sender
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("Bill Sender")][Description("Bill Sender")]
        Sender=1,
        /// <summary>
        /// 6- bill associated account
        /// </summary>
        [FSMSEnumValue("6")][DropDownDisplay("Bill Associated Account")][Description("Bill Associated Account")]
        BillAssociatedAccount=6
    }
}
