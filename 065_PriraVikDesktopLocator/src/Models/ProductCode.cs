/*
 * Solution code and three-digit flag constants, separate from the same-named namespace-level
 * class.
 */
namespace PriraVik.Desktop.Locator.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "AAF";
        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }
}
