namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Code and digit flag used when the product identifies itself for certification.
    /// </summary>
    public static class ProductCode
    {
        /// <summary>
        /// This is the product code used to become a certified customer
        /// </summary>
        public const string PRODUCT_CODE_SOLUTION_CODE = "AAB";
        /// <summary>
        /// This is true if 3 digits are requested
        /// </summary>
        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }
}
