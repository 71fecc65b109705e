/*
 * Service choices with Description text; NONE is 0 and has no Description. Values are unevenly
 * spaced (50011, 50013, 50021, 50027, then steps of ten to 50051), so no value can be worked out
 * from a member's position.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ServiceType
    {
        NONE = 0,
        [Description("PELVAVIO Express 9AM")]
        PELVAVIO_Express_9AM = 50011,
        [Description("PELVAVIO Express 10AM")]
        PELVAVIO_Express_10AM = 50013,
        [Description("PELVAVIO Express 12PM")]
        PELVAVIO_Express_12PM = 50021,
        [Description("PELVAVIO Economy 12PM")]
        PELVAVIO_Economy_12PM = 50027,
        [Description("PELVAVIO Global Express")]
        PELVAVIO_Global_Express = 50031,
        [Description("PELVAVIO Economy Express")]
        PELVAVIO_Economy_Express = 50041,
        /// <summary>
        /// The next member, TCT_Standard = 50052, is one past this value and has no Description.
        /// </summary>
        [Description("PELVAVIO Economy Freight")]
        PELVAVIO_Economy_Freight = 50051,
        // The default of 052's Default Service Type setting.
        TCT_Standard = 50052
    }
}
