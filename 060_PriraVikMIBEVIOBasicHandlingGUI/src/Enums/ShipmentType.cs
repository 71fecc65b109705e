/*
 * Names the shipment kinds with display text; the values 1, 2, 4 and 8 are distinct bits, and no
 * member has value 0.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Shipment Type
    /// </summary>
    public enum ShipmentType
    {
        [Description("Small Package")]
        Package = 1,
        [Description("Express Freight")]
        Express_Freight = 2,
        [Description("LTL Freight")]
        LTL_Freight = 4,
        [Description("Freight Box Quote*")]
        Freight_Box = 8
    }
}
