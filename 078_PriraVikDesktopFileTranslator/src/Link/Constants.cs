/*
 * Identifier strings for file-found links, a file name and a folder name.
 */
namespace PriraVik.Desktop.File.Translator.Link
{
    public static class Constants
    {
        public const string FileNameID = "FileName_20160501";
        public const string FileFoundActionConstant = "LinkFileFound_20160501";
        public const string FolderNameConstant = "LinkFolderName_20160501";

        /// <summary>
        /// Same string value as FileFoundActionConstant above.
        /// </summary>
        public const string FileFoundEventListeningID = "LinkFileFound_20160501";
    }
}
