/*
 * Shared string constants: listening and event identifiers, keys for folder and file names, event
 * group and subgroup labels, and an image path.
 */
namespace PriraVik.Desktop.Link.ActionEvents.IO.Models
{
    public static class Constants
    {
        public const string ErrorMessage = "LinkIOErrorMessage";

        public const string FileMovedListeningID = "LinkFileHasBeenMoved";

        public const string FileMovedFailureListeningID = "LinkFileHasNotBeenMoved";

        public const string FileDeletedEventListeningID = "LinkFileHasBeenDeleted";

        public const string FileDeletedFailureListeningID = "LinkFileHasNotBeenDeleted";

        public const string FileFoundEventListeningID = "LinkFileFound_20160501";

        public const string FolderNameConstant = "LinkFolderName_20160501";

        public const string FileFoundActionConstant = "LinkFileFound_20160501";

        public const string FileNameID = "FileName_20160501";

        public const string NewFileName = "LinkMoveFile_NewFileName";

        public const string EventGroup = "File IO";

        public const string EventSubGroupBefore = "Before";

        public const string EventSubGroupAfter = "After";

        /// <summary>
        /// A WPF pack URI for the FileIO.png resource under Views/Images in the
        /// PriraVik.Desktop.Link.ActionEvents.IO assembly, so it must match where that image is
        /// built.
        /// </summary>
        public const string ImagePackPath = "/PriraVik.Desktop.Link.ActionEvents.IO;component/Views/Images/FileIO.png";
    }
}
