using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration for NAFTA producer flag
    /// </summary>
    public enum NAFTACommodityProducer
    {
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        
        /// <summary>
        /// YES
        /// </summary>
        [FSMSEnumValue("1")]
        [DropDownDisplay("Yes")]
        Yes = 1,
        
        /// <summary>
        /// No1
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplay("No (1)")]
        No1 = 2,

        /// <summary>
        /// No2
        /// </summary>
        [FSMSEnumValue("3")]
        [DropDownDisplay("No (2)")]
        No2 = 3,

        /// <summary>
        /// No3
        /// </summary>
        [FSMSEnumValue("4")]
        [DropDownDisplay("No (3)")]
        No3 = 4,
    }
}
