/*
 * Lists terms of sale with NONE fixed at 0 and the six terms numbered 1 to 6 by declaration order,
 * so each term's integer value equals its FSMSEnumValue digit.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum TermsOfSale
    {
        /// <summary>
        /// NONE has no FSMSEnumValue; it shows as Select and is described as None.
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        [FSMSEnumValue("1")]
        [DropDownDisplay("1 - Free Carrier/Free On Board")]
        [Description("Free Carrier/Free On Board")]
        FreeCarrier_FreeOnBoard,
        /// <summary>
        /// The display and Description texts differ in capitals here ("insurance paid to" against
        /// "Insurance Paid To"), so a case-sensitive match of one against the other fails;
        /// DeliverDutyPaid differs the same way.
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplay("2 - Carriage and insurance paid to/costs, insurance, and freight")]
        [Description("Carriage and Insurance Paid To/Costs, Insurance, and Freight")]
        CarriageInsurancePaid_CostInsuranceFreight,
        [FSMSEnumValue("3")]
        [DropDownDisplay("3 - Carriage Paid To/Costs and Freight")]
        [Description("Carriage Paid To/Costs and Freight")]
        CostsAndFreight_CostsPaidTo,
        [FSMSEnumValue("4")]
        [DropDownDisplay("4 - Ex Works")]
        [Description("Ex Works")]
        EXWorks,
        [FSMSEnumValue("5")]
        [DropDownDisplay("5 - Delivered Duty Unpaid")]
        [Description("Delivered Duty Unpaid")]
        DeliverDutyUnpaid,
        [FSMSEnumValue("6")]
        [DropDownDisplay("6 - Delivered duty paid")]
        [Description("Delivered Duty Paid")]
        DeliverDutyPaid
    }
}
