using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{    
    /// <summary>
    /// This is the enumeration that holds the LTL Custom Delivery Indicator values.This enumeration is defined to clear
    ///  what ltl Custom delivery indicator value is represents.
    /// </summary>
    public enum LTLCustomDeliveryIndicator
    {
        /// <summary>
        /// value of None.
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,

        /// <summary>
        /// Represents the value On.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1 - On")][Description("On")]
        On=1,        
        
        /// <summary>
        /// Represents value Before.
        /// </summary>
        [FSMSEnumValue("2")][DropDownDisplay("2 - Before")][Description("Before")]
        Before=2,
        
        /// <summary>
        /// Represents value After.
        /// </summary>
        [FSMSEnumValue("3")][DropDownDisplay("3 - After")][Description("After")]
        After=3,

        /// <summary>
        /// Represents values Between.
        /// </summary>
        [FSMSEnumValue("4")][DropDownDisplay("4 - Between")][Description("Between")]
        Between=4
    }
}
