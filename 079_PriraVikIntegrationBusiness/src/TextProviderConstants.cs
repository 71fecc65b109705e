/*
 * String constants naming two text encodings, ANSI and UTF-8.
 */
namespace PriraVik.Integration.Business
{
    public static class TextProviderConstants
    {
        public const string ANSI = "ANSI";
        public const string UTF8 = "UTF-8";
    }
}
