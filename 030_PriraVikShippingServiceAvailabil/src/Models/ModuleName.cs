namespace PriraVik.Shipping.ServiceAvailability.Models
{
    /// <summary>
    /// Module name
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Name of the module
        /// </summary>
        public const string Name = "Service Availability";
    }
}
