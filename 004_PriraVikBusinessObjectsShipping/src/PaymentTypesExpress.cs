using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Payment types for an Express Transaction.
    /// </summary>
    public enum PaymentTypesExpress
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
        /// <summary>
        /// 2 - Recipient
        /// </summary>
        [DropDownDisplay("Bill Recipient")][Description("Bill Recipient")][FSMSEnumValue("2")]
        BillRecipient=5,
        /// <summary>
        /// 3 - Third party
        /// </summary>
        [DropDownDisplay("Bill Third Party")][Description("Bill Third Party")][FSMSEnumValue("3")]
        ThirdParty=3
    }
}
