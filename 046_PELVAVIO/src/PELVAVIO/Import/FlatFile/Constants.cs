/*
 * Holds the two input file type names used by the flat file settings.
 */
namespace PELVAVIO.Import.FlatFile
{
    public static class Constants
    {
        public const string ANSI = "ANSI";
        public const string UTF8 = "UTF-8";
    }
}
