namespace PriraVik.Desktop.Import.TextFile
{
    /// <summary>
    /// Constants class that conains the constants for
    /// the FileImport Tool, currently the constants are
    /// "ANSI" and "UTF-8"
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// "ANSI" constant
        /// Used with the TextFile and FileSettings to hold and 
        /// manage ANSI type files
        /// </summary>
        public const string ANSI = "ANSI";

        /// <summary>
        /// "UTF-8" constant
        /// Used with the TextFile and FileSettings to hold
        /// and manage the UTF-8 type files
        /// </summary>
        public const string UTF8 = "UTF-8";
    }
}
