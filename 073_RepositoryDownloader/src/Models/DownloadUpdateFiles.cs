/*
 * Builds and runs a list of update downloads. DownloadList resolves IModulesAndShellsToUpdate with
 * CatalogPath to get the DownloadFile list, clears old .ZDX, .IMAGE and .XML files from the
 * download folder and saves the list as a manifest. DownloadUpdates then fetches the items one at
 * a time through the resolved web repository. Each transfer is asynchronous, but the loop blocks
 * by polling _DownloadingFile, which the subscribed completion, error and cancel handlers clear.
 * Progress, completion, failures and the overall outcome go out as Prism events, and the manifest
 * is rewritten after every item so statuses are kept on disk.
 */
using RepositoryDownloader.Events;
using RepositoryDownloader.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace RepositoryDownloader.Models
{
   public class DownloadUpdateFiles : IDownloadUpdates
   {
      /// <summary>
      /// Lives in Paths.DownloadPath; DownloadManifestName and SaveList both build the same full
      /// path from it.
      /// </summary>
      public const string DownloadListFile = "DownloadManifest.XML";

      string _CatalogPath;
      public string CatalogPath
      {
         get
         {
            return _CatalogPath;
         }
         set
         {
            _CatalogPath = value;
         }
      }

      public string DownloadManifestName
      {
         get
         {
            return Paths.DownloadPath + DownloadListFile;
         }
      }

      IEventAggregator _EventAggregator;

      IUnityContainer _Container;
      PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
      List<DownloadFile> _itemsToDownload;
      public List<DownloadFile> ItemsToDownload
      {
         get
         {
            return _itemsToDownload;
         }

         private set
         {
            _itemsToDownload = value;
         }
      }

      /// <summary>
      /// This will delete the temp download manifest and all the downloaded files from the prior attempt.
      /// Should be called before the corrected download is computed;
      /// </summary>
      public void CleanUpDownloads()
      {
         // Each delete is wrapped so one locked or failing file does not stop the rest; the
         // manifest delete afterwards is not wrapped, so its failure propagates.
         foreach (DownloadFile file in _itemsToDownload)
         {
            try
            {
               if (File.Exists(file.DownloadPath))
                  File.Delete(file.DownloadPath);
            }
            catch (Exception)
            {
            }
         }
         if (File.Exists(DownloadManifestName))
         {
            File.Delete(DownloadManifestName);
         }
      }

      /// <summary>
      /// Shared between Cancel and the loop in DownloadUpdates; it is only reset when a run with
      /// items finishes.
      /// </summary>
      bool _Cancel = false;
      public DownloadUpdateFiles(IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
      {
         _itemsToDownload = new List<DownloadFile>();
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         // Subscriptions are made once per instance; these handlers are what end the wait loop in
         // DownloadUpdates.
         _EventAggregator.GetEvent<WebRepositoryAsyncErrorDownloadEvent>().Subscribe(FileDownloadError);
         _EventAggregator.GetEvent<WebRepositoryAsyncProgressUpdateEvent>().Subscribe(FileChangedEvent);
         _EventAggregator.GetEvent<WebRepositoryAsyncCompletedDownloadEvent>().Subscribe(FileDownloadComplete);
         _EventAggregator.GetEvent<WebRepositoryAsyncCancelDownloadEvent>().Subscribe(FileDownloadedCanceled);
      }

      /// <summary>
      /// Set true before each AsyncDownload and cleared by FileDownloadComplete, FileDownloadError
      /// or FileDownloadedCanceled; the loop below spins until one of them runs.
      /// </summary>
      bool _DownloadingFile = false;
      public void DownloadUpdates()
      {
         if (_itemsToDownload == null || _itemsToDownload.Count == 0)
         {
            _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
         }
         else
         {
            foreach (DownloadFile download in _itemsToDownload)
            {
               // Once cancel is set, every remaining item is marked canceled without a request,
               // but the loop still runs to the end so each status is saved.
               if (_Cancel)
               {
                  download.Status = DownloadStatus.Canceled;
                  download.Message = "Canceled by user";
               }
               else
               {
                  try
                  {

                     // The repository is resolved per item, so the container decides whether the
                     // same instance is reused.
                     ICustomOnlineRepo online = _Container.Resolve<ICustomOnlineRepo>();
                     IWebRepository repository = online.OnlineRepository;

                     Debug.Print("Downloading: " + repository.RepositoryURL);
                     DownloadFile ReturnItem = new DownloadFile();
                     _DownloadingFile = true;
                     repository.AsyncDownload(download);
                     string requestPath = repository.RepositoryURL + "/" + download.FileLocation + "/" + download.FileName;
                     DownloadFailureMessagePayload msg = new DownloadFailureMessagePayload() { Message = "Downloading: " + requestPath + "\t\n" + download.DownloadPath };
                     _EventAggregator.GetEvent<DownloadMessage>().Publish(msg);
                     while (_DownloadingFile)
                     {
                        // While canceling, CancelAsyncDownload is called on every 50 ms pass until
                        // a handler clears the flag.
                        if (_Cancel)
                        {
                           repository.CancelAsyncDownload();
                           download.Status = DownloadStatus.Canceled;
                           download.Message = "Canceled by user";
                        }
                        Thread.Sleep(50);
                     }
                     if (File.Exists(download.DownloadPath))
                     {
                        //the saved download file is too small even for a zip.
                        FileInfo info = new FileInfo(download.DownloadPath);
                        // A file under 300 bytes is reported as a failure message, but its status
                        // is left as the handlers set it.
                        if (info.Length < 300)
                           _EventAggregator.GetEvent<DownloadFailureMessage>().Publish(new DownloadFailureMessagePayload()
                           {
                              Message = download.DownloadPath + " is " + info.Length.ToString() + " bytes"
                           });
                     }
                     else
                     {
                        _EventAggregator.GetEvent<DownloadFailureMessage>().Publish(new DownloadFailureMessagePayload()
                        {
                           Message = download.DownloadPath + " was not downloaded."
                        });
                     }

                     // Cleared again here in case the wait ended some other way; the 300 ms pause
                     // comes before the next item.
                     _DownloadingFile = false;
                     Thread.Sleep(300);
                  }
                  catch (Exception ex)
                  {
                     // A thrown exception marks only this item as failed; the loop goes on with
                     // the next one.
                     download.Status = DownloadStatus.Error;
                     download.Message = "Error: " + ex.Message;
                  }
               }
               // Saved after each item, so a run that stops midway leaves the manifest with
               // statuses up to that point.
               SaveList();
            }
            _EventAggregator.GetEvent<DownloadItemsCompleted>().Publish(_itemsToDownload);
            // Reset only after a run with items; the empty-list branch leaves the flag as it is.
            _Cancel = false;
         }
      }

      public void Cancel()
      {
         // Checked before each item and inside the wait loop. DownloadUpdates sets it back to
         // false when the run ends.
         _Cancel = true;
      }

      private void FileChangedEvent(AsyncProgressUpdateWebRepositoryEventArgs p)
      {
         if (_itemsToDownload != null)
         {
            DownloadFileUpdatePayload payload = new DownloadFileUpdatePayload();
            payload.BytesReceived = p.BytesReceived;
            payload.TotalBytes = p.TotalBytesToReceive;
            // A negative total is replaced by 1 so the division below has a nonzero divisor.
            if (payload.TotalBytes < 0) payload.TotalBytes = 1;
            payload.Percentage = payload.BytesReceived / payload.TotalBytes;
            payload.JobGUID = p.File.FileUniqueID;
            _EventAggregator.GetEvent<DownloadFileUpdateEvent>().Publish(payload);
         }
      }

      private void FileDownloadError(AsyncCompletedWebRepositoryEventArgs p)
      {
         if (_itemsToDownload != null)
         {
            // Events for files not in the current list are ignored and leave the wait flag alone.
            if (_itemsToDownload.Count(k => k.FileUniqueID == p.File.FileUniqueID) > 0)
            {
               DownloadFile downloadfile = _itemsToDownload.First(k => k.FileUniqueID == p.File.FileUniqueID);
               downloadfile.Status = DownloadStatus.Error;
               downloadfile.Message = p.Message;
               _DownloadingFile = false;
            }
         }
      }

      private void FileDownloadComplete(AsyncCompletedWebRepositoryEventArgs p)
      {
         if (p == null) return;
         // The wait flag is cleared even when the event carries an error or a cancel; the message
         // gives the error priority over cancellation.
         _DownloadingFile = false;
         string Message = "";
         if (p.Error != null)
            Message = "Download Error: " + p.Error.Message;
         else if (p.Cancelled)
            Message = "Canceled";
         else
            Message = "Downloaded";

         DownloadFileCompletedPayload payload = new DownloadFileCompletedPayload();
         payload.Canceled = p.Cancelled;
         if (p.Error != null)
            payload.Error = true;
         payload.JobGUID = p.File.FileUniqueID;
         payload.OutputFile = p.File.DownloadPath;
         payload.Message = Message;

         _EventAggregator.GetEvent<DownloadFileCompletedEvent>().Publish(payload);
      }

      private void FileDownloadedCanceled(DownloadFile download)
      {
         if (_itemsToDownload != null)
         {
            if (_itemsToDownload.Count(k => k.FileUniqueID == download.FileUniqueID) > 0)
            {
               DownloadFile downloadfile = _itemsToDownload.First(k => k.FileUniqueID == download.FileUniqueID);
               downloadfile.Status = DownloadStatus.Canceled;
               downloadfile.Message = "Canceled";
               _DownloadingFile = false;
            }
         }
      }

      public void DownloadList()
      {
         _itemsToDownload = new List<DownloadFile>();
         IModulesAndShellsToUpdate ModulesAndShellsToUpdate = _Container.Resolve<IModulesAndShellsToUpdate>();
         ModulesAndShellsToUpdate.CatalogPath = this._CatalogPath;
         // The list is used as returned; a null or empty result publishes DownloadItemsNotFound
         // and writes no manifest.
         _itemsToDownload = ModulesAndShellsToUpdate.GetDownloadList();
         if (_itemsToDownload == null || _itemsToDownload.Count == 0)
         {
            _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
         }
         else
         {
            _EventAggregator.GetEvent<DownloadItemsFound>().Publish(_itemsToDownload);
            string[] files = Directory.GetFiles(Paths.DownloadPath);
            foreach (string file in files)
            {
               try
               {
                  // The .XML match also removes an old manifest in this folder; SaveList below
                  // writes the new one.
                  if (file.ToUpper().EndsWith(".ZDX") || file.ToUpper().EndsWith(".IMAGE") || file.ToUpper().EndsWith(".XML"))
                  {
                     try
                     {
                        File.Delete(file);
                     }
                     catch (Exception)
                     {
                     }
                  }

               }
               catch (Exception)
               {

               }
            }
            SaveList();
         }
      }

      private void SaveList()
      {
         // The manifest is deleted first and only rewritten when there are items, so an empty list
         // leaves no manifest behind.
         string path = Paths.DownloadPath + DownloadListFile;
         if (File.Exists(path))
            File.Delete(path);
         if (_itemsToDownload.Count > 0)
         {
            using (StreamWriter file = new StreamWriter(path))
            {
               XmlSerializer serializer = new XmlSerializer(typeof(List<DownloadFile>));
               serializer.Serialize(file, _itemsToDownload);
            }
            // The freshly written manifest is passed to FileIOSecurity.AdjustReadWriteFile once
            // the writer is closed.
            FileIOSecurity.AdjustReadWriteFile(path);
         }
      }

   }
}
