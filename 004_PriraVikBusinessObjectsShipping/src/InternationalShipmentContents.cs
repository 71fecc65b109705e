namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Represents the type of International Shipment content.
    /// </summary>
    public enum InternationalShipmentContents
    {
        /// <summary>
        /// Document
        /// </summary>
        Document = 0,

        /// <summary>
        /// Commodities 
        /// </summary>
        Commodities = 1,
    }
}
