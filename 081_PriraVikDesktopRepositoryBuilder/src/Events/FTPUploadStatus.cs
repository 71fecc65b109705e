using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.RepositoryBuilder.Events
{   
    /// <summary>
    /// Used while uploading
    /// </summary>
    public class FTPUploadStatus : CompositePresentationEvent<string> { }

    /// <summary>
    /// Used after the upload failed.
    /// </summary>
    public class FTPUploadCanceled : CompositePresentationEvent<string> { }

    /// <summary>
    /// Used after the upload completed.
    /// </summary>
    public class FTPUploadCompleted : CompositePresentationEvent<string> { }

    /// <summary>
    /// Used when each file is uploaded.
    /// </summary>
    public class FileUploaded : CompositePresentationEvent<string> { }
}
