namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Module name shown to the end user; it matches SettingsName.Name.
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// This is the name of the Extremity being defined for the end user
        /// </summary>
        public const string Name = "Shipping";
    }
}
