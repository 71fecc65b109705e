/*
 * Names of two text encodings, as string constants.
 */
namespace PriraVik.Desktop.Import.FixedLengthFile
{
    public static class Constants
    {
        public const string ANSI = "ANSI";
        public const string UTF8 = "UTF-8";
    }
}
