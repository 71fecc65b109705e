using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Value display of the enumeration for payment types.
    /// </summary>
    public enum PaymentTypesBSO
    {
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
        
        /// <summary>
        /// The numeric values equal the server codes, so the value 2 is skipped. Casting 2 gives a
        /// value with no member, caption or code.
        /// </summary>
        [DropDownDisplay("Bill Sender")] [Description("Bill Sender")] [FSMSEnumValue("1")]
        Sender = 1,
        
        [DropDownDisplay("Bill Third Party")] [Description("Bill Third Party")] [FSMSEnumValue("3")]
        ThirdParty = 3,
       
    }
}
