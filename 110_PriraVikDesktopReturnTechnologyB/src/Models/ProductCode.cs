/*
 * Holds a product solution code and a three-digit product code flag.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "ZWH";

        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }
}
