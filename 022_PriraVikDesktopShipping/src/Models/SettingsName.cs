namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Names of settings sections shown to the user; Name matches ModuleName.Name.
    /// </summary>
    public static class SettingsName
    {
        /// <summary>
        /// This is the name of the Extremity being defined for the end user
        /// </summary>
        public const string Name = "Shipping";
        public const string HazMatName = "Hazardous Materials";
        public const string ShippingButtonsName = "Shipping Integration";
        public const string InternationalName = "International";
    }
}
