using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    ///  This is the enumeration that holds the LTL Other Terms values.This enumeration is defined to clear what ltl other 
    ///  terms value is represents.
    /// </summary>
    public enum LTLOtherTerms
    {
        /// <summary>
        /// value for none.
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,
        
        /// <summary>
        /// Representing Value for prepaid.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1 - Prepaid")][Description("Prepaid")]
        Prepaid = 1,
 
        /// <summary>
        /// Representing Value for collect.
        /// </summary>
        [FSMSEnumValue("2")][DropDownDisplay("2 - Collect")][Description("Collect")]
        Collect = 2       
    }
}
