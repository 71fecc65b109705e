using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    ///  Defines the types of Payment Types for Ltl.
    /// </summary>
    public enum PaymentTypesLTL
    {
       
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
        /// <summary>
        /// 1 - Prepaid
        /// </summary>
        [FSMSEnumValue("1")][Description("Prepaid")][DropDownDisplay("1- Prepaid")]
        Prepaid=1,
        /// <summary>
        /// 2 - Collect
        /// </summary>
        [FSMSEnumValue("2")][Description("Collect")][DropDownDisplay("2 - Collect")]
        Collect=2,
        /// <summary>
        /// 3 - Collect Section 7
        /// </summary>
        [FSMSEnumValue("3")][Description("Collect Section 7 signed")][DropDownDisplay("3 - Collect Section 7 signed")]
        CollectSection7=3,
        // Names that the rates screen (021) uses: the consignor (shipper) pays prepaid, the
        // recipient collect.
        [FSMSEnumValue("1")][Description("Prepaid")][DropDownDisplay("1- Prepaid")]
        BILL_CONSIGNOR = Prepaid,
        BILL_CONSIGNOR_NO_MILEAGE = 5,
        [FSMSEnumValue("2")][Description("Collect")][DropDownDisplay("2 - Collect")]
        BILL_RECIPIENT = Collect,
        CollectAccount = 7
    }
    
}
