/*
 * Same name as Models.ProductCode but in the parent namespace, holding a different solution code.
 */
namespace PriraVik.Desktop.Locator
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "AAC";

        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }
}
