namespace PriraVik.Shipping.FIMS.Models
{
    /// <summary>
    /// Constants for the module.
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Name of the module.
        /// </summary>
        public const string Name = "Shipping FIMS Transaction Engine";
    }
}
