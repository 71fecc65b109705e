using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// defines the nafta types
    /// </summary>
    public enum NAFTARoles
    {
        /// <summary>
        /// Select
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("Select")]
        NONE = 0,
         
        /// <summary>
        /// E
        /// </summary>
        [FSMSEnumValue("E")]
        [DropDownDisplay("E - Exporter")]
        [Description("Exporter")]
        Exporter = 1,

        /// <summary>
        /// I
        /// </summary>
        [FSMSEnumValue("I")]
        [DropDownDisplay("I - Importer")]
        [Description("Importer")]
        Importer = 2,

        /// <summary>
        /// P
        /// </summary>
        [FSMSEnumValue("P")]
        [DropDownDisplay("P - Producer")]
        [Description("Producer")]
        Producer = 3,

        /// <summary>
        /// A
        /// </summary>
        [FSMSEnumValue("A")]
        [DropDownDisplay("A - Agent")]
        [Description("Agent")]
        Agent = 4,
    }

}
