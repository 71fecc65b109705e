using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Ground transaction payment types.
    /// </summary>
    public enum PaymentTypesGround
    {
        /// <summary>
        /// None
        /// </summary>
        [Description("None")]
        NONE = 0,
        /// <summary>
        /// Sender
        /// </summary>
        [FSMSEnumValue("1")][Description("Bill Sender")]
        Sender=1,
        /// <summary>
        /// Pre paid.
        /// </summary>
        [FSMSEnumValue("1")][Description("PrePaid")]
        Prepaid=2,
        /// <summary>
        /// Collect
        /// </summary>
        [FSMSEnumValue("2")][Description("Ground Collect")]
        Collect=3, 
 
        /// <summary>
        /// Third party
        /// </summary>
        [FSMSEnumValue("3")][Description("Bill Third Party")]
        ThirdParty=4,      
         
        /// <summary>
        /// Bill Recipient
        /// </summary>
        [FSMSEnumValue("5")][Description("Bill Recipient")]
        BillRecipient=5,

       
    }
}
