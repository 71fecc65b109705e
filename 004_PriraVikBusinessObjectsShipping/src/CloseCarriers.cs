namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// All of the Carriers that can be closed.
    /// </summary>
    public enum CloseCarriers
    {
        Express,
        Ground,
        TransborderDistribution,
        SmartPost,
        Freight,
        All
    }
}
