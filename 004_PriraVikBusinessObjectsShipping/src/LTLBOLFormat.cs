using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration to hold the LTL BOL Format value.
    /// </summary>
    public enum LTLBOLFormat
    {
        /// <summary>
        /// Value for none.
        /// </summary>
        [DropDownDisplay("Select Format")][Description("None")]
        NONE = 0,

        /// <summary>
        /// Represents the uniform BOL.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1- Uniform")][Description("Uniform")]
        Uniform=1,
        
        /// <summary>
        /// Represents the VICS BOL.
        /// </summary>
        [FSMSEnumValue("2")][Description("VICS")][DropDownDisplay("2 - VICS")]
        VICS=2,
        // Added for the web services labels (033), which ask for the carrier's own bill of lading.
        [Description("PriraVik")]
        PRIRAVIK = 3
    }
}
