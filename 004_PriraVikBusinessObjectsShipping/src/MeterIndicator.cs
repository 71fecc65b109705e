using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Express Meter Types
    /// </summary>
    public enum MeterIndicator
    {
        /// <summary>
        /// A master Airbill.
        /// </summary>
        [FSMSEnumValue("M")][DropDownDisplay("M - Master")]
        [Description("Master")]
        Master = 0,

        /// <summary>
        ///A Child Airbill. 
        /// </summary>
        [FSMSEnumValue("C")]
        [Description("C- Child")][DropDownDisplay("Child")]
        Child
    }
}
