namespace PriraVik.Desktop.Link.ShippingModeOptimization.Models
{
    /// <summary>
    /// Used for the Module attribute, the display name and the popup's module name, so changing
    /// Name changes all three.
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// The target name for the module
        /// </summary>
        public const string Name = "Link Shipping Mode Optimization";  
    }
}
