/*
 * Names for file events and values: moved and deleted with their failures, a found-file event, and
 * keys for a folder name, a file name and a new file name. FileFoundEventListeningID and
 * FileFoundActionConstant hold the same text, so they compare equal.
 */
namespace PriraVik.Client.Infrastructure.IntegrationWizard.EventIDs
{
    public static class FileIO
    {
        public const string FileMovedListeningID = "LinkFileHasBeenMoved";
        public const string FileMovedFailureListeningID = "LinkFileHasNotBeenMoved";

        public const string FileDeletedEventListeningID = "LinkFileHasBeenDeleted";
        public const string FileDeletedFailureListeningID = "LinkFileHasNotBeenDeleted";

        public const string FileFoundEventListeningID = "LinkFileFound_20160501";
        public const string FolderNameConstant = "LinkFolderName_20160501";
        public const string FileFoundActionConstant = "LinkFileFound_20160501";
        public const string FileNameID = "FileName_20160501";

        public const string NewFileName = "LinkMoveFile_NewFileName";
    }
}
