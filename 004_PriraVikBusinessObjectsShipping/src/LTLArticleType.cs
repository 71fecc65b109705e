using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    ///  This is the enumeration that holds the LTL Article type values.This enumeration is defined to clear what ltl article 
    ///  type value is represents.
    /// </summary>
    public enum LTLArticleType
    {
        /// <summary>
        /// value of None.
        /// </summary>
        [DropDownDisplay("Select Recipient")][Description("None")]
        NONE = 0,

        /// <summary>
        /// Represents the value new.
        /// </summary>
        [FSMSEnumValue("N")][DropDownDisplay("N - New")][Description("New")]
        New= 1,

        /// <summary>
        /// Represents the value used.
        /// </summary>
        [FSMSEnumValue("U")][Description("Used")][DropDownDisplay("U - Used")]
        Used = 2
    }
}
