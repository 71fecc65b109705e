/*
 * Chooses who is billed for duties and taxes: sender, recipient or third party. Codes "1" to "3"
 * equal the values, and NONE (0) is the "Select" entry with no code.
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    public enum DutyTaxPaymentTypes
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        [FSMSEnumValue("1")]
        [DropDownDisplay("Bill Sender")]
        [Description("Bill Sender")]
        BillSender = 1,
        [FSMSEnumValue("2")]
        [DropDownDisplay("Bill Recipient")]
        [Description("Bill Recipient")]
        BillRecipient = 2,
        [FSMSEnumValue("3")]
        [DropDownDisplay("Bill Third Party")]
        [Description("Bill Third Party")]
        BillThirdParty = 3
    }
}
