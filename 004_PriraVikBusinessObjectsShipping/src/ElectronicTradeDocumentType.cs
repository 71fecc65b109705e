/*
 * Types of electronic trade document. Each real member's code is its value plus one, so
 * CertificateOfOrigin (1) has code "2".
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    public enum ElectronicTradeDocumentType
    {
        [FSMSEnumValue("1")]
        [DropDownDisplay("Commercial Invoice")]
        [Description("Commercial Invoice")]
        CommercialInvoice = 0,
        [FSMSEnumValue("2")]
        [DropDownDisplay("Certificate of Origin")]
        [Description("Certificate of Origin")]
        CertificateOfOrigin = 1,
        [FSMSEnumValue("3")]
        [DropDownDisplay("Pro forma Invoice")]
        [Description("Pro forma Invoice")]
        ProFormaInvoice = 2,
        [FSMSEnumValue("4")]
        [DropDownDisplay("Other")]
        [Description("Other")]
        Other = 3,
        /// <summary>
        /// None is declared last as 4, so default(ElectronicTradeDocumentType) is
        /// CommercialInvoice. "Nothing chosen" must use None explicitly.
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 4
    }
}
