/*
 * Constants for the product code solution "ATF" with a three-digit flag, and the settings load
 * levels, Any first.
 */
namespace PriraVik.Desktop.Client.Models
{
    using Microsoft.Win32;

    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "ATF";
        public const bool PRODUCT_CODE_THREE_DIGIT = true;
    }

    public enum SettingsLoadLevel
    {
        Any,
        User,
        Group,
        Global
    }
}
