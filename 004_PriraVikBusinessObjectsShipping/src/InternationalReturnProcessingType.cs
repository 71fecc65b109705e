using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// This is the enumeration that holds the International Return Processing Type values.This enumeration is defined to
    ///  clear what international return processing type value is represents.
    /// </summary>
    public enum InternationalReturnProcessingType
    {
        /// <summary>
        /// Value of None
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        None = 0,
 
        /// <summary>
        /// Representing value of courtsey return label.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("Courtesy Return Label")][Description("Courtesy Return Label")]
        COURTESY_RETURN_LABEL = 1,

        /// <summary>
        /// Representing value of Exhibition or Trade Show.
        /// </summary>
        [FSMSEnumValue("2")][DropDownDisplay("Exhibition or Trade Show")][Description("Exhibition or Trade Show")]
        EXHIBITION_TRADE_SHOW = 2,

        /// <summary>
        /// Representing value of Faulty Item.
        /// </summary>
        [FSMSEnumValue("3")][DropDownDisplay("Faulty Item")][Description("Faulty Item")]
        FAULTY_ITEM = 3,

        /// <summary>
        /// Representing value of Following Repair/Processing.
        /// </summary>
        [FSMSEnumValue("4")][DropDownDisplay("Following Repair/Processing")][Description("Following Repair/Processing")]
        FOLLOWING_REPAIR = 4,

        /// <summary>
        /// Representing value of For Repair/Processing.
        /// </summary>
        [FSMSEnumValue("5")][DropDownDisplay("For Repair/Processing")][Description("For Repair/Processing")]
        FOR_REPAIR = 5,

        /// <summary>
        /// Representing value of Item for Loan.
        /// </summary>
        [FSMSEnumValue("6")][DropDownDisplay("Item for Loan")][Description("Item for Loan")]
        ITEM_FOR_LOAN = 6,

        /// <summary>
        /// Representing value of Other.
        /// </summary>
        [FSMSEnumValue("7")][DropDownDisplay("Other")][Description("Other")]
        OTHER = 7,

        /// <summary>
        /// Representing value of Rejected Merchandise.
        /// </summary>
        [FSMSEnumValue("8")][DropDownDisplay("Rejected Merchandise")][Description("Rejected Merchandise")]
        REJECTED = 8,

        /// <summary>
        /// Representing value of Replacement.
        /// </summary>
        [FSMSEnumValue("10")][DropDownDisplay("Replacement")][Description("Replacement")]
        REPLACEMENT = 9,

        /// <summary>
        /// Representing value of Trial.
        /// </summary>
        [FSMSEnumValue("9")][DropDownDisplay("Trial")][Description("Trial")]
        TRIAL = 10   
     }
}
