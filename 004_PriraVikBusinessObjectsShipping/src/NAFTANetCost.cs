using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration for NAFTA price determination
    /// </summary>
    public enum NAFTANetCost
    {
        /// <summary>
        /// Select
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        
        /// <summary>
        /// P
        /// </summary>
        [FSMSEnumValue("1")]
        [DropDownDisplay("No")]
        No = 1,

        /// <summary>
        /// N
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplay("NC")]
        NC = 2,
        
        /// <summary>
        /// The server code "3" matches the numeric value, as it does for No and NC. The caption is
        /// the only text, because this member has no Description.
        /// </summary>
        [FSMSEnumValue("3")]
        [DropDownDisplay("NC plus date range")]
        NCPlusDateRange=3,
    }
}
