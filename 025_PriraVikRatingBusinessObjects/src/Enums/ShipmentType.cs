using System;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// Each kind is a single bit so kinds can combine. Package | LTL_Freight is 5.
    /// </summary>
    [Flags]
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
