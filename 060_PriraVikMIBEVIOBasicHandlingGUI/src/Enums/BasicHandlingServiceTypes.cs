namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Basic Handling Service Types
    /// </summary>
    public enum BasicHandlingServiceTypes
    {
        /// <summary>
        /// Values are positional from zero; reordering renumbers every later member.
        /// </summary>
        Express,      // PriraVik Express
        Ground,       // PriraVik Ground
        SmartPost,    // PriraVik Ground
        ExpressFreight,   // Express Freight
        LTL       // LTL Freight
    }
}
