namespace PriraVik.Desktop.File.Translator.Events
{
    public static class Constants
    {
        public const string ErrorMessage = "LinkIOErrorMessage";
        public const string FileTranslatedFailureEventListeningID = "LinkFileHasFailedTranslated_20160504";
        public const string FileTranslatedEventListeningID = "LinkFileHasBeenTranslated_20160504"; 
        public const string EventGroup = "File IO";
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";
        /// <summary>
        /// Pack URI into the PriraVik.Desktop.Link.ActionEvents.IO assembly; the image loads only if
        /// that assembly is available at runtime.
        /// </summary>
        public const string ImagePackPath = @"/PriraVik.Desktop.Link.ActionEvents.IO;component/Views/Images/FileIO.png";

    }
}
