/*
 * Lists the ways freight charges can be added to a COD amount. Each option has a one-digit code
 * equal to its value, from "1" for AddDiscountedNetCharge to "6" for AddListCustomerTotalCharge.
 * None (0) is the "Select" entry and has no code.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum CODAddFreightCharges
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 0,
        [FSMSEnumValue("1")]
        [DropDownDisplay("D - Add Discounted Net Charge")]
        [Description("Add Discounted Net Charge")]
        AddDiscountedNetCharge = 1,
        [FSMSEnumValue("2")]
        [DropDownDisplay("L - Add List Net Charge")]
        [Description("Add List Net Charge")]
        AddListNetCharge = 2,
        /// <summary>
        /// The label letters D, L, C, I, T and U differ from the codes 1 to 6, so the letter shown
        /// in the drop-down can't be sent as the code.
        /// </summary>
        [FSMSEnumValue("3")]
        [DropDownDisplay("C - Add Discounted COD Charge")]
        [Description("Add Discounted COD Charge")]
        AddDiscountedCODCharge = 3,
        [FSMSEnumValue("4")]
        [DropDownDisplay("I - Add List COD Surcharge")]
        [Description("Add List COD Surcharge")]
        AddListCODSurcharge = 4,
        [FSMSEnumValue("5")]
        [DropDownDisplay("T - Add Discounted Customer Total Charge")]
        [Description("Add Discounted Customer Total Charge")]
        AddDiscountedCustomerTotalCharge = 5,
        [FSMSEnumValue("6")]
        [DropDownDisplay("U - Add List Customer Total Charge")]
        [Description("Add List Customer Total Charge")]
        AddListCustomerTotalCharge = 6,
    }
}
