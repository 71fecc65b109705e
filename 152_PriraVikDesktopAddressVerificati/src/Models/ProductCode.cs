/*
 * Product-code constants: a solution code string and a flag marking three-digit codes.
 */
namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "ZFH";
        public const bool PRODUCT_CODE_THREE_DIGIT = true;

    }
}
