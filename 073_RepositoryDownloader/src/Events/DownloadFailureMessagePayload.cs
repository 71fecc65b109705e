/*
 * Declares the Prism events that the repository downloader publishes through the event aggregator,
 * along with the payload classes they carry. Subscribers get a payload object, a plain string, or
 * a list of DownloadFile entries, depending on the event. Most payload constructors set their
 * string fields to empty, so a payload that is created and published unchanged carries no null
 * strings.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;

namespace RepositoryDownloader.Events
{
  public class DownloadFailureMessagePayload
  {
      public string Message { get; set; }
              

  }
    /// <summary>
    /// DownloadFailureMessage and DownloadMessage carry the same payload type but are separate
    /// event classes, so a subscriber to one never receives messages published on the other.
    /// </summary>
    public class DownloadFailureMessage : CompositePresentationEvent<DownloadFailureMessagePayload>
    {
    }

    public class DownloadMessage : CompositePresentationEvent<DownloadFailureMessagePayload>
    {
    }




    public class DownloadFileUpdateEvent : CompositePresentationEvent<DownloadFileUpdatePayload>
    {
    }

    public class DownloadFileCompletedEvent : CompositePresentationEvent<DownloadFileCompletedPayload>
    {
    }

    public class DownloadFileCanceledEvent : CompositePresentationEvent<DownloadFileCanceledPayload >
    { 
    }

    public class CancelFileDownloadEvent : CompositePresentationEvent<string>
    {

    }

    public class DownloadFileErrorEvent : CompositePresentationEvent<DownloadFileErrorPayload>
    {
    }

    /// <summary>
    /// DownloadItemsFound and DownloadItemsCompleted both carry a whole list of DownloadFile
    /// entries, not a single job.
    /// </summary>
    public class DownloadItemsFound : CompositePresentationEvent<List<DownloadFile>>
    {

    }

    public class DownloadItemsCompleted : CompositePresentationEvent<List<DownloadFile>>
    {

    }
    public class DownloadItemsNotFound : CompositePresentationEvent<string >
    {

    }



    public class DownloadFileUpdatePayload
    {
        public string JobGUID { get; set; }
        public double BytesReceived { get; set; }
        public double TotalBytes { get; set; }
        /// <summary>
        /// Percentage is stored alongside the two byte counts and is not derived from them here, so
        /// it holds whatever value the publisher sets.
        /// </summary>
        public double Percentage { get; set; }

        public DownloadFileUpdatePayload  ()
	    {

            // Only JobGUID gets a default; the three doubles start at 0.
            JobGUID = "";
        }
    }


    public class DownloadFileCompletedPayload
    {
         public string JobGUID { get; set; }
        public string OutputFile { get; set; }
        public bool Canceled { get; set; }
        public bool Error { get; set; }

        public string Message { get; set; }
        

        /// <summary>
        /// Every string starts empty and both flags start false, so a payload published without
        /// changes reports neither a cancellation nor an error.
        /// </summary>
        public DownloadFileCompletedPayload  ()
	    {


             JobGUID = "";
        OutputFile = "";
        Canceled = false;
        Error = false;
        Message = "";
        
	    }
    }
    public class DownloadFileErrorPayload
    {
        public string JobGUID { get; set; }
        public string Error { get; set; }
        
        public DownloadFileErrorPayload  ()
	    {
            JobGUID = "";
            Error= "";
	    }
    }
    public class DownloadFileCanceledPayload
    {
        public string JobGUID { get; set; }
        public DownloadFileCanceledPayload  ()
	    {
            JobGUID= "";
	    }
    }
    public class ReloadCustomModuleListEvent : CompositePresentationEvent<string> { }




    public class ReloadModuleCatalog : CompositePresentationEvent<string> { }





    /// <summary>
    /// RepositoryChangedLocationPayload holds no data, so this event works only as a signal.
    /// </summary>
    public class RepositoryChangedLocationEvent : CompositePresentationEvent<RepositoryChangedLocationPayload> { }

    public class RepositoryChangedLocationPayload
    {
        public RepositoryChangedLocationPayload()
        {

        }
    }

    /// <summary>
    /// Notification sent when the user selects one of the repositories in the repository manager (i.e. to switch or whatever.)
    /// </summary>
    public class RepositorySelected : CompositePresentationEvent<ModuleRepositorySettingItem> { }

}
