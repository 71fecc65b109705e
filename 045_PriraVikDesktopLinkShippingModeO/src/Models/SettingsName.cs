namespace PriraVik.Desktop.Link.ShippingModeOptimization.Models
{
    /// <summary>
    /// This class is used to share the name of the setting across 
    /// the solution
    /// </summary>
    public static class SettingsName
    {
        /// <summary>
        /// Key for loading and saving this add-on's settings, so renaming it loses previously saved
        /// values.
        /// </summary>
        public const string Name = "PriraVik.Desktop.Link.ShippingModeOptimization Settings";
    }
}
