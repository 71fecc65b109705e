namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    /// This is the shipping interaction module name.
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// The module name, also used as the log category in BeforeLogicItem.
        /// </summary>
        public const string Name = "Link Shipping Interactions";
    }
}
