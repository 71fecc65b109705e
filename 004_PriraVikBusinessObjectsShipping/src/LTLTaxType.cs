using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    ///  This is the enumeration that holds the LTL Tax Type values.This enumeration is defined to clear what ltl tax 
    ///  type value is represents.
    /// </summary>
    public enum LTLTaxType
    {
        /// <summary>
        /// value of None.
        /// </summary>
        [DropDownDisplay("Select Role Type")]
        [Description("None")]
        NONE = 0,

        /// <summary>
        /// Represents the value HST.
        /// </summary>
        [FSMSEnumValue("610 - HST")]
        [DropDownDisplay("610 - HST")]
        [Description("610 - HST")]
        HST = 1,

        /// <summary>
        /// Represents the value PST.
        /// </summary>
        [FSMSEnumValue("620 - PST")]
        [Description("620 - PST")]
        [DropDownDisplay("620 - PST")]
        PST = 2,

        /// <summary>
        /// Represents value GST.
        /// </summary>
        [FSMSEnumValue("630 - GST")]
        [DropDownDisplay("630 - GST")]
        [Description("630 - GST")]
        GST = 3,
        
        /// <summary>
        /// Represents value Export.
        /// </summary>
        [FSMSEnumValue("632 - Export")]
        [DropDownDisplay("632 - Export")]
        [Description("632 - Export")]
        Export = 4,
        
        /// <summary>
        /// Represents value Intra Country.
        /// </summary>
        [FSMSEnumValue("633 - Intra Country")]
        [DropDownDisplay("633 - Intra Country")]
        [Description("633 - Intra Country")]
        IntraCountry = 5,
        
        /// <summary>
        /// Represents value VAT.
        /// </summary>
        [FSMSEnumValue("634 - VAT")]
        [DropDownDisplay("634 - VAT")]
        [Description("634 - VAT")]
        VAT = 6,

        /// <summary>
        /// Represents value Other.
        /// </summary>
        [FSMSEnumValue("635 - Other")]
        [DropDownDisplay("635 - Other")]
        [Description("635 - Other")]
        Other = 7
    }
}
