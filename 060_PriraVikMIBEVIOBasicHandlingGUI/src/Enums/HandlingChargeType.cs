/*
 * Names the ways a handling charge can be worked out, each with a Description for display.
 * Numbering starts at 1, so default(HandlingChargeType) is 0 and matches no member, not even NONE.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Handling Charge Type
    /// </summary>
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
        Percentage_Of_Freight_Charge = 5
    }
}
