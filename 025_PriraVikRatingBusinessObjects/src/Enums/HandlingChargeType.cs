/*
 * Lists the ways a handling charge can be set, each with a Description text for display. Numbering
 * starts at 1, so the default value 0 has no member, and the last three members are aliases for 4
 * and 5.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum HandlingChargeType
    {
        [Description("None")]
        NONE = 1,
        [Description("Fixed Amount Per Shipment")]
        Fixed_Amount_Per_Shipment = 2,
        [Description("Fixed Amount Per Package")]
        Fixed_Amount_Per_Package = 3,
        [Description("Percentage Of Total Charge")]
        Percentage_Of_Total_Charge = 4,
        [Description("Percentage Of Freight Charge")]
        Percentage_Of_Freight_Charge = 5,
        // Names that the rates screen (021) uses.
        [Description("Percentage Of Total Charge")]
        Percentage = Percentage_Of_Total_Charge,
        /// <summary>
        /// An alias equals its base value, so a switch cannot have case labels for both.
        /// </summary>
        [Description("Percentage Of Total Charge")]
        PercentageListRatePackage = Percentage_Of_Total_Charge,
        [Description("Percentage Of Freight Charge")]
        PercentageNetFreightPackage = Percentage_Of_Freight_Charge
    }
}
