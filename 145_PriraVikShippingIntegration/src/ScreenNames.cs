namespace PriraVik.Shipping.Integration
{
    /// <summary>
    /// Screen names used in Shipping module
    /// </summary>
    public static class ScreenNames
    {
        /// <summary>
        /// Shipping Screen key
        /// </summary>
        public const string Shipping = "Shipping";

        /// <summary>
        /// Return Screen key
        /// </summary>
        public const string Returns = "Returns";

        /// <summary>
        /// Documents Screen key
        /// </summary>
        public const string Documents = "Documents";

        /// <summary>
        /// Commodities Screen key
        /// </summary>
        public const string Commodities = "Commodities";

        /// <summary>
        /// International Screen key
        /// </summary>
        public const string International = "International";

        /// <summary>
        /// Freight Screen key
        /// </summary>
        public const string Freight = "Freight";

        /// <summary>
        /// LANNEVEL Screen key
        /// </summary>
        public const string Shipping_LANNEVEL = "ShippingLANNEVEL";
    }
}
