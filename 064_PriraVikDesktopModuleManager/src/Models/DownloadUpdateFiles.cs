/*
 * Builds the list of files to download and saves it as an XML manifest in the download folder,
 * then downloads the items one at a time. The list can cover the shell update, one module, several
 * modules, or a single given file. Module and shell lists come from IModulesAndShellsToUpdate
 * resolved from the container. Before those lists are saved, old .ZDX, .IMAGE and .XML files are
 * removed from the download folder. DownloadUpdates starts each item's async download and polls
 * _DownloadingFile, which the subscribed repository event handlers clear. Progress and completion
 * are republished as download events keyed by each file's unique ID. Cancel sets a flag that is
 * checked before and during every download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using XmlSerialization = System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.ModuleManager.Events;


namespace PriraVik.Desktop.ModuleManager.Models
{
    public class DownloadUpdateFiles : IDownloadUpdates
    {
        /// <summary>
        /// The manifest is written to Paths.DownloadPath under this name; its .XML extension means
        /// the folder cleanup in DownloadList deletes the old manifest too.
        /// </summary>
        public const string DownloadListFile = "DownloadManifest.XML";
        public string DownloadManifestName { get { return Paths.DownloadPath + DownloadListFile; } }


        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        /// <summary>
        /// Each DownloadList overload replaces this list. The event handlers and DownloadUpdates
        /// change the status and message of its items in place.
        /// </summary>
        List<DownloadFile> _itemsToDownload = null;
        public List<DownloadFile> ItemsToDownload { get { return _itemsToDownload; } private set { _itemsToDownload = value; } }

        /// <summary>
        /// Repositories matched by ID before the container is asked; SetTempRepositories turns null
        /// into an empty list, so this field is never null.
        /// </summary>
        List<IWebRepository> _TempRepositories=null;

        /// <summary>
        /// Set by Cancel; reset to false only at the end of a DownloadUpdates run that saw it set.
        /// </summary>
        private bool _Cancel=false;

        /// <summary>
        /// True while one async download is running; FileDownloadComplete, FileDownloadError and
        /// FileDownloadedCanceled clear it to release the wait loop.
        /// </summary>
        private bool _DownloadingFile = false;

        /// <summary>
        /// Deletes each listed item's downloaded file, ignoring per-file failures, and then the
        /// manifest. A failure deleting the manifest is not caught.
        /// </summary>
        public void CleanUpDownloads()
        {
            foreach (DownloadFile d in _itemsToDownload)
            {
                try
                {
                    if (System.IO.File.Exists(d.DownloadPath)) { System.IO.File.Delete(d.DownloadPath); }
                }
                catch (Exception) { }
            }
            if(System.IO.File.Exists(DownloadManifestName))  {  System.IO.File.Delete(DownloadManifestName); }
        }


        public DownloadUpdateFiles(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            SetTempRepositories(null);
            _itemsToDownload = new List<DownloadFile>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            // These subscriptions receive events for any repository download published through
            // this aggregator; the handlers match items by FileUniqueID where they need to.
            _EventAggregator.GetEvent<WebRepositoryAsyncErrorDownloadEvent>().Subscribe(this.FileDownloadError);
            _EventAggregator.GetEvent<WebRepositoryAsyncProgressUpdateEvent>().Subscribe(this.FileChangedEvent);
            _EventAggregator.GetEvent<WebRepositoryAsyncCompletedDownloadEvent>().Subscribe(FileDownloadComplete);
            _EventAggregator.GetEvent<WebRepositoryAsyncCancelDownloadEvent>().Subscribe(FileDownloadedCanceled);
        }
        public void SetTempRepositories(List<IWebRepository> r){
            if(r==null){ _TempRepositories=new List<IWebRepository>(); return;}
            _TempRepositories=r;
        }

        public void Cancel()
        {
            _Cancel=true;
        }

        private void FileChangedEvent(AsyncProgressUpdateWebRepositoryEventArgs p){
            if(_itemsToDownload != null){
                DownloadFileUpdatePayload payload = new DownloadFileUpdatePayload();
                payload.BytesReceived = p.BytesReceived;
                payload.TotalBytes = p.TotalBytesToReceive;
                // A negative total is replaced with 1 so the divisor is positive; a total of zero
                // is left as is. Percentage is the plain ratio, for example 500 received of 2000
                // gives 500/2000, and it is not multiplied by 100 here.
                if (payload.TotalBytes < 0) { payload.TotalBytes = 1; }
                payload.Percentage = payload.BytesReceived / payload.TotalBytes;
                payload.JobGUID = p.File.FileUniqueID;
                _EventAggregator.GetEvent<DownloadFileUpdateEvent>().Publish(payload);
            }
        }


        private void FileDownloadError(AsyncCompletedWebRepositoryEventArgs p)
        {
            if (_itemsToDownload != null)
            {
                // Only a listed item with the same FileUniqueID is marked Error. An error for an
                // unknown file leaves _DownloadingFile set, so the wait loop keeps waiting for
                // another event.
                if (_itemsToDownload.Where(k => k.FileUniqueID == p.File.FileUniqueID).Count() > 0)
                {
                    DownloadFile file = _itemsToDownload.Where(k => k.FileUniqueID == p.File.FileUniqueID).First();
                    file.Status = Client.Infrastructure.ModuleRepository.DownloadStatus.Error;
                    file.Message = p.Message;
                    _DownloadingFile = false;
                }
            }
		} 
		
		private void FileDownloadComplete(AsyncCompletedWebRepositoryEventArgs p)
        {
			if(p == null){ return;}
			// The wait flag is cleared for any non-null completion, even for a file not in the
			// list.
			_DownloadingFile=false;
			string message = "";
			// An error takes precedence over cancellation when the message is chosen; the Canceled
			// and Error flags are copied separately into the payload.
			if(p.Error != null){
				message = "Download Error: " + p.Error.Message;
			}else if(p.Cancelled){
				message = "Canceled";
			}else{
				message = "Downloaded";
			}
			DownloadFileCompletedPayload payload = new DownloadFileCompletedPayload();
			payload.Canceled = p.Cancelled;
			if(p.Error != null){ payload.Error=true;}
			payload.JobGUID = p.File.FileUniqueID;
			payload.OutputFile = p.File.DownloadPath;
			payload.Message = message;
			_EventAggregator.GetEvent<DownloadFileCompletedEvent>().Publish(payload);
		}

		private void FileDownloadedCanceled(DownloadFile d){
			if(_itemsToDownload != null){
                // As with errors, the flag is cleared only when the canceled file matches a listed
                // item.
                if (_itemsToDownload.Where(k => k.FileUniqueID == d.FileUniqueID).Count() > 0)
                {
                    DownloadFile file = _itemsToDownload.Where(k => k.FileUniqueID == d.FileUniqueID).First();
					file.Status = Client.Infrastructure.ModuleRepository.DownloadStatus.Cancel;
					file.Message = "Canceled";
					_DownloadingFile=false;
				}	
			}	
        }

        /// <summary>
        /// Sets a list of one single download
        /// </summary>
        /// <param name="file"></param>
        public void DownloadList(DownloadFile file)
        {
            // Unlike the other overloads, this one neither clears the download folder nor
            // publishes DownloadItemsFound.
            _itemsToDownload = new List<DownloadFile>();
            _itemsToDownload.Add(file);
            this.SaveList();
        }


        /// <summary>
        /// Sets the files to Download for a specific module
        /// </summary>
        /// <param name="module"></param>
        public void DownloadList(OnlineModule module)
        {
            _itemsToDownload = new List<DownloadFile>();
            IModulesAndShellsToUpdate m = _Container.Resolve<IModulesAndShellsToUpdate>();
            _itemsToDownload = m.GetItemsToInstall(module);
            // When nothing is found, the method returns before deleting anything, so old downloads
            // and the old manifest stay in place.
            if (_itemsToDownload == null || _itemsToDownload.Count == 0)
            {
                _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
                return;
            }
            else
            {
                _EventAggregator.GetEvent<DownloadItemsFound>().Publish(_itemsToDownload);
            }
            foreach (string f in Directory.GetFiles(Paths.DownloadPath))
            {
                try
                {
                    // The test is case-insensitive because the names are upper-cased. Files that
                    // fail to delete are skipped.
                    if (f.ToUpper().EndsWith(".ZDX") || f.ToUpper().EndsWith(".IMAGE") || f.ToUpper().EndsWith(".XML"))
                    {
                        try { File.Delete(f); }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }

            }
            // SaveList writes the new manifest after the folder cleanup has removed the old one.
            this.SaveList();
        }

        /// <summary>
        /// Sets the files to Download for a list of selected modules
        /// </summary>
        /// <param name="modules"></param>
        public void DownloadList(List<OnlineModule> modules)
        {
            _itemsToDownload = new List<DownloadFile>();
            IModulesAndShellsToUpdate mu = _Container.Resolve<IModulesAndShellsToUpdate>();

            foreach (OnlineModule module in modules)
            {
                List<DownloadFile> _temp = mu.GetItemsToInstall(module);
                // Items are appended in module order, and duplicates across modules are kept.
                _itemsToDownload.AddRange(_temp);
            }

            if (_itemsToDownload == null || _itemsToDownload.Count == 0)
            {
                _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
                return;
            }
            else
            {
                _EventAggregator.GetEvent<DownloadItemsFound>().Publish(_itemsToDownload);
            }
            foreach (string f in Directory.GetFiles(Paths.DownloadPath))
            {
                try
                {
                    if (f.ToUpper().EndsWith(".ZDX") || f.ToUpper().EndsWith(".IMAGE") || f.ToUpper().EndsWith(".XML"))
                    {
                        try { File.Delete(f); }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }

            }
            this.SaveList();
        }

        /// <summary>
        /// Gets the list of files to be downloaded required to update the current Shell
        /// </summary>
        public void DownloadList()
        {
            _itemsToDownload = new List<DownloadFile>();
            IModulesAndShellsToUpdate m = _Container.Resolve<IModulesAndShellsToUpdate>();
            // For the shell, the items come from GetItemsToUpdate rather than from a module
            // lookup.
            _itemsToDownload = m.GetItemsToUpdate();
            if (_itemsToDownload == null || _itemsToDownload.Count == 0)
            {
                _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
                return;
            }
            else
            {
                _EventAggregator.GetEvent<DownloadItemsFound>().Publish(_itemsToDownload);
            }
            foreach (string f in Directory.GetFiles(Paths.DownloadPath))
            {
                try
                {
                    if (f.ToUpper().EndsWith(".ZDX") || f.ToUpper().EndsWith(".IMAGE") || f.ToUpper().EndsWith(".XML"))
                    {
                        try { File.Delete(f); }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }

            }
            this.SaveList();
        }

        private void SaveList()
        {
            string FileName = Paths.DownloadPath + DownloadListFile;
            // The previous manifest is always removed, so an empty list leaves no manifest at all.
            if (File.Exists(FileName)) { File.Delete(FileName); }
            if (_itemsToDownload.Count() > 0)
            {
                using (StreamWriter wrt = new StreamWriter(FileName))
                {
                    XmlSerialization.XmlSerializer s = new XmlSerialization.XmlSerializer(typeof(List<DownloadFile>));
                    s.Serialize(wrt, _itemsToDownload);
                }
                // This runs after the using block has closed the writer, so the file is complete
                // before its access is adjusted.
                FileIOSecurity.AdjustReadWriteFile(FileName);
            }
        }

        private void ClearSavedList()
        {
            try
            {
                string FileName = Paths.DownloadPath + DownloadListFile;
                if (File.Exists(FileName)) { File.Delete(FileName); }
            }
            catch (Exception) { }
        }

        public void DownloadUpdates()
        {

            if (_itemsToDownload == null || _itemsToDownload.Count == 0)
            {
                _EventAggregator.GetEvent<DownloadItemsNotFound>().Publish("NothingToDownload");
                return;
            }
            foreach (DownloadFile itemToDownload in _itemsToDownload)
            {
                // Once cancelled, every remaining item is marked Cancel without being downloaded,
                // but the manifest is still saved for each item.
                if (_Cancel)
                {
                    itemToDownload.Status = Client.Infrastructure.ModuleRepository.DownloadStatus.Cancel;
                    itemToDownload.Message = "Canceled by user";
                }
                else
                {
                    try
                    {
                        DownloadFile file = new DownloadFile();
                        file.ModuleRepositoryID = itemToDownload.ModuleRepositoryID;
                        //use active repository if no repository is given
                        IWebRepository activeRepository = null;
                        // A blank repository ID uses the current active repository. An ID found in
                        // _TempRepositories uses the first match. Any other ID is looked up
                        // through the container.
                        if (itemToDownload.ModuleRepositoryID == null || itemToDownload.ModuleRepositoryID.Trim() == "")
                        {
                            activeRepository = ActiveModuleRepository.GetCurrentRepository(_Container);
                        }
                        else if ((_TempRepositories != null)&&(_TempRepositories.Where(k => (k.RepositoryID == itemToDownload.ModuleRepositoryID)).Count() > 0))    {
                            activeRepository = _TempRepositories.Where(k => (k.RepositoryID == itemToDownload.ModuleRepositoryID)).First();
                        }
                        else{ activeRepository = ActiveModuleRepository.GetRepository(_Container, itemToDownload.ModuleRepositoryID); }

                        this._DownloadingFile = true;
                        string tempSubFolder="";
                        // A ShellZDX item is downloaded with an empty SubFolder, and the value is
                        // restored afterwards so the saved manifest keeps it.
                        if(itemToDownload.FileType== DownloadItemType.ShellZDX){
                            tempSubFolder=itemToDownload.SubFolder;
                            itemToDownload.SubFolder="";
                        }
                        activeRepository.AsyncDownload(itemToDownload);
                        // This blocks the calling thread and polls every 50 ms; the loop ends only
                        // when an event handler clears the flag. While cancelling,
                        // CancelAsyncDownload is called again on each pass.
                        while (_DownloadingFile)
                        {
                            if(_Cancel){ 
                                activeRepository.CancelAsyncDownload(); 
                                itemToDownload.Status = Client.Infrastructure.ModuleRepository.DownloadStatus.Cancel;
                                itemToDownload.Message = "Canceled by user";
                            }
                            System.Threading.Thread.Sleep(50);
                        }
                        // The setter ignores this value and writes today's date. It runs after
                        // every item that got this far, whether it succeeded, failed or was
                        // cancelled.
                        CatalogLastDownloadTime.LastDownloadTime = DateTime.Now;//update last download time

                        if(itemToDownload.FileType== DownloadItemType.ShellZDX){
                            itemToDownload.SubFolder=tempSubFolder;
                        }

                        _DownloadingFile = false;
                        System.Threading.Thread.Sleep(300);
                    }
                    catch (Exception e)
                    {
                        itemToDownload.Status = Client.Infrastructure.ModuleRepository.DownloadStatus.Error;
                        itemToDownload.Message = "Error: " + e.Message;
                    }
                }
                // The manifest is rewritten after each item so that the statuses saved on disk
                // follow progress.
                this.SaveList();
            }
            // After a cancel, the manifest is deleted, listeners receive an empty list instead of
            // the items, and the flag is reset so a later run can proceed.
            if (_Cancel)
            {
                ClearSavedList();
                _EventAggregator.GetEvent<DownloadItemsCompleted>().Publish(new List<DownloadFile>());
                _Cancel = false;
            }
            else
            {
                _EventAggregator.GetEvent<DownloadItemsCompleted>().Publish(_itemsToDownload);
            }
        }
    }
}
