/*
 * Exposes two const values, a three-letter code string and a boolean set to true.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "AAG";

        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }
}
