/*
 * Holds two product-code constants and a separate class with the settings name constant.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "ZFW";
        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }

    public static class SettingsName
    {
        public const string Name = "Large Batch Settings";
    }
}
