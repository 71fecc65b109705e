namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    /// <summary>
    /// Stores the product code
    /// </summary>
    public static class ProductCode
    {
        /// <summary>
        /// Product Code
        /// </summary>
        public const string PRODUCT_CODE_SOLUTION_CODE = @"AAZ";

        /// <summary>
        /// Three Digit Product Code (If applicable)
        /// </summary>
        public const bool PRODUCT_CODE_THREE_DIGIT = true;

    }
}
