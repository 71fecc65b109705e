namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Shipping Business Object module Name
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Name of the module
        /// </summary>
        public const string Name = "Shipping Business Objects";
    }
}
