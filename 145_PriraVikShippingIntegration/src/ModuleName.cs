namespace PriraVik.Shipping.Integration
{
    /// <summary>
    /// A class containing details about the Shipping module 
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Name of the Shipping Module
        /// </summary>
        public const string Name = "Shipping"; 

        /// <summary>
        /// Unique Internal ID of the Shipping module
        /// </summary>
        public const string ID = "E5BC6F02-70A4-4341-A9B8-AFC2BFC80512";
    }
}
