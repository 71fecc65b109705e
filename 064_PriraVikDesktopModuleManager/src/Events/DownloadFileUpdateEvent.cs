using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ModuleManager.Events
{
    #region Update Event

    /// <summary>
    /// Reports progress of one download job, matched to its job through JobGUID.
    /// </summary>
    public class DownloadFileUpdateEvent : CompositePresentationEvent<DownloadFileUpdatePayload>
    {
        public DownloadFileUpdateEvent () { }
    }

    #endregion

    #region Completed Event

    public class DownloadFileCompletedEvent : CompositePresentationEvent<DownloadFileCompletedPayload>
    {
        public DownloadFileCompletedEvent() { }
    }

    #endregion

    #region Cancelled Event

    public class DownloadFileCanceledEvent : CompositePresentationEvent<DownloadFileCanceledPayload>
    {
        public DownloadFileCanceledEvent() { }
    }

    #endregion

    #region Cancel Event

    /// <summary>
    /// The string payload names the download to stop.
    /// </summary>
    public class CancelFileDownloadEvent : CompositePresentationEvent<String>
    {
        public CancelFileDownloadEvent() { }
    }

    #endregion

    #region Error Event

    public class DownloadFileErrorEvent : CompositePresentationEvent<DownloadFileErrorPayload>
    {
        public DownloadFileErrorEvent() { }
    }

    #endregion

    #region Update Items Found

    /// <summary>
    /// Carries the list of files found to download.
    /// </summary>
    public class DownloadItemsFound : CompositePresentationEvent<List<PriraVik.Client.Infrastructure.ModuleRepository.DownloadFile>>
    {
        public DownloadItemsFound() { }
    }

    #endregion

    #region Download Items Completed

    /// <summary>
    /// Carries the list of files whose download has finished.
    /// </summary>
    public class DownloadItemsCompleted : CompositePresentationEvent<List<PriraVik.Client.Infrastructure.ModuleRepository.DownloadFile>>
    {
        public DownloadItemsCompleted() { }
    }

    #endregion

    #region Download Items not found 

    public class DownloadItemsNotFound : CompositePresentationEvent<string>
    {
        public DownloadItemsNotFound() { }
    }

    #endregion

    #region Payload

    public class DownloadFileUpdatePayload
    {
        /// <summary>
        /// GUID is used by the receiving application to keep track of the download jobs
        /// </summary>
        public String JobGUID { get; set; }

        /// <summary>
        /// Indicates number of bytes received from the remote endpoint
        /// </summary>
        public double BytesReceived { get; set; }

        /// <summary>
        /// Indicates the total number of bytes to be  sent
        /// Use this property to update user interface with
        /// the total number of bytes to be sent
        /// </summary>
        public double TotalBytes { get; set; }

        /// <summary>
        /// The Percentage Complete property is the same as BytesReceived / TotalBytes
        /// This is done so the work does not have to be done again
        /// </summary>
        public double Percentage { get; set; }

        /// <summary>
        /// JobGUID starts empty rather than null.
        /// </summary>
        public DownloadFileUpdatePayload()
        {
            this.JobGUID = "";
        }
    }

    /// <summary>
    /// Final state of a job; Canceled and Error start false, and all strings start empty rather
    /// than null.
    /// </summary>
    public class DownloadFileCompletedPayload
    {
        /// <summary>
        /// GUID is used by the receiving application to keep track of the download jobs
        /// </summary>
        public String JobGUID { get; set; }

        /// <summary>
        /// The file that is to be produced. 
        /// </summary>
        public String OutputFile { get; set; }

        /// <summary>
        /// File was canceled before finish
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// File fail due to error
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// Messsage will be set if/when the file fails
        /// </summary>
        public String Message { get; set; }

        public DownloadFileCompletedPayload()
        {
            this.JobGUID = "";
            this.OutputFile = "";
            this.Canceled = false;
            this.Error = false;
            this.Message = "";
        }
    }

    /// <summary>
    /// Reports a failed job; both strings start empty rather than null.
    /// </summary>
    public class DownloadFileErrorPayload
    {
        /// <summary>
        /// GUID is used by the receiving application to keep track of the download jobs
        /// </summary>
        public String JobGUID { get; set; }

        /// <summary>
        /// This is the general error that was produced
        /// </summary>
        public String Error { get; set; }

        public DownloadFileErrorPayload()
        {
            this.JobGUID = "";
            this.Error = "";
        }
    }

    /// <summary>
    /// Reports that the job with this JobGUID was canceled.
    /// </summary>
    public class DownloadFileCanceledPayload
    {
        /// <summary>
        /// GUID is used by the receiving application to keep track of the download jobs
        /// </summary>
        public String JobGUID { get; set; }

        public DownloadFileCanceledPayload()
        {
            this.JobGUID = "";
        }
    }


    #endregion


}
