using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// A module repository reached by its URL (HTTP or HTTPS, or a folder path), laid out as the
    /// repository builder writes it: Modules\Catalog.XML and Modules\PackageCatalog.XML, Shells\,
    /// SEEDS\SeedList.XML, Help\HelpFileCatalog.XML, Images\ImageCatalog.XML,
    /// EULA\EULACatalog.XML, CoreLibrary\CoreLibraryCatalog.XML and LastUpdateTime.XML. Each
    /// catalog is an XML list of its items; the files lie beside their catalog.
    /// </summary>
    public class HTTPRepository : IWebRepository
    {
        private readonly IEventAggregator _EventAggregator;
        private ModuleRepositorySettingItem _Settings;
        private WebClient _AsyncClient;

        public HTTPRepository(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            _Settings = new ModuleRepositorySettingItem();
        }

        /// <summary>
        /// The form 073 and 081 build a repository in; the container and logger are not needed.
        /// </summary>
        public HTTPRepository(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger) : this(eventAggregator) { }

        public virtual void SetRepositorySettings(ModuleRepositorySettingItem s)
        {
            _Settings = s ?? new ModuleRepositorySettingItem();
        }

        public string RepositoryID { get { return _Settings.UniqueID; } }
        public string RepositoryName { get { return _Settings.Description; } }

        public string RepositoryURL
        {
            get
            {
                string url = _Settings.ModulePath ?? "";
                return url.EndsWith("/") || url.EndsWith("\\") || url.Length == 0 ? url : url + "/";
            }
        }

        public string CatalogPath { get { return RepositoryURL + "Modules/Catalog.XML"; } }

        public DateTime LastUpdate
        {
            get
            {
                var t = ReadCatalog<LastUpdateTime>("LastUpdateTime.XML");
                return t == null ? DateTime.MinValue : t.UpdateDate;
            }
        }

        public List<OnlineModule> GetModuleList() { return ReadList<OnlineModule>("Modules/Catalog.XML"); }
        public List<OnlineModule> GetCoreModules() { return GetModuleList().FindAll(k => k.CoreModule); }
        public List<OnlinePackageRepositoryItem> GetPackageList() { return ReadList<OnlinePackageRepositoryItem>("Modules/PackageCatalog.XML"); }
        public List<ShellRepositoryItem> GetShellList() { return ReadList<ShellRepositoryItem>("Shells/Catalog.XML"); }
        public List<SeedItem> GetSeedList() { return ReadList<SeedItem>("SEEDS/SeedList.XML"); }
        public List<OnlineHelpItem> GetHelpList() { return ReadList<OnlineHelpItem>("Help/HelpFileCatalog.XML"); }
        public List<OnlineImageItem> GetImageList() { return ReadList<OnlineImageItem>("Images/ImageCatalog.XML"); }
        public List<EulaItem> GetEULAList() { return ReadList<EulaItem>("EULA/EULACatalog.XML"); }
        public List<OnlineCoreLibraryItem> GetCoreLibraryList() { return ReadList<OnlineCoreLibraryItem>("CoreLibrary/CoreLibraryCatalog.XML"); }

        public List<DownloadItem> Download(OnlinePackageGroup p, string Path)
        {
            var items = new List<DownloadItem>();
            foreach (OnlinePackageRepositoryItem package in p.Packages)
            {
                string folder = string.IsNullOrEmpty(package.FolderName) ? "" : package.FolderName + "/";
                items.Add(DownloadTo("Modules/" + folder + package.FileName, Path, package.Name, DownloadItemType.Module));
            }
            return items;
        }

        public DownloadItem Download(OnlineHelpItem p, string Path) { return DownloadTo("Help/" + p.FileName, Path, p.HelpFileName, DownloadItemType.Help); }
        public DownloadItem Download(SeedItem p, string Path) { return DownloadTo("SEEDS/" + p.FileName, Path, p.Description, DownloadItemType.Seed); }
        public DownloadItem Download(OnlineImageItem p, string Path) { return DownloadTo("Images/" + p.FileName, Path, p.Description, DownloadItemType.Image); }

        /// <summary>
        /// Starts downloading the file to its DownloadPath and reports progress, completion,
        /// errors and cancellation through the repository events.
        /// </summary>
        public void AsyncDownload(DownloadFile file)
        {
            _AsyncClient = new WebClient();
            _AsyncClient.DownloadProgressChanged += (s, e) =>
            {
                file.BytesDownloaded = e.BytesReceived;
                file.FileSizeInBytes = e.TotalBytesToReceive;
                _EventAggregator?.GetEvent<WebRepositoryAsyncProgressUpdateEvent>().Publish(
                    new AsyncProgressUpdateWebRepositoryEventArgs { File = file, BytesReceived = e.BytesReceived, TotalBytesToReceive = e.TotalBytesToReceive });
            };
            _AsyncClient.DownloadFileCompleted += (s, e) =>
            {
                var args = new AsyncCompletedWebRepositoryEventArgs
                {
                    File = file,
                    FileName = file.DownloadPath,
                    Cancelled = e.Cancelled,
                    Error = e.Error,
                    DownloadError = e.Error != null,
                    Message = e.Error == null ? "" : e.Error.Message
                };
                file.DownloadError = args.DownloadError;
                if (e.Cancelled)
                    _EventAggregator?.GetEvent<WebRepositoryAsyncCancelDownloadEvent>().Publish(file);
                else if (e.Error != null)
                    _EventAggregator?.GetEvent<WebRepositoryAsyncErrorDownloadEvent>().Publish(args);
                else
                    _EventAggregator?.GetEvent<WebRepositoryAsyncCompletedDownloadEvent>().Publish(args);
            };
            string directory = Path.GetDirectoryName(file.DownloadPath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            _AsyncClient.DownloadFileAsync(new Uri(Address(file.FileLocation + "/" + file.FileName)), file.DownloadPath);
        }

        public void CancelAsyncDownload()
        {
            _AsyncClient?.CancelAsync();
        }

        private DownloadItem DownloadTo(string relative, string folder, string name, DownloadItemType type)
        {
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileName(relative.Replace('\\', '/')));
            var item = new DownloadItem { ItemType = type, Name = name, DownloadPath = target };
            using (var client = new WebClient())
            {
                client.DownloadFile(Address(relative), target);
            }
            item.Status = DownloadStatus.Downloaded;
            return item;
        }

        private string Address(string relative)
        {
            string root = RepositoryURL;
            if (root.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || root.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return root + relative.Replace('\\', '/');
            return new Uri(Path.GetFullPath(Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar)))).AbsoluteUri;
        }

        private List<T> ReadList<T>(string relative)
        {
            return ReadCatalog<List<T>>(relative) ?? new List<T>();
        }

        private T ReadCatalog<T>(string relative) where T : class
        {
            string xml;
            using (var client = new WebClient())
            {
                try
                {
                    xml = client.DownloadString(Address(relative));
                }
                catch (WebException)
                {
                    return null;
                }
            }
            var serializer = new XmlSerializer(typeof(T));
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public bool UserNameVisible { get { return false; } }
        public string UserNameText { get { return ""; } }
        public bool MachineNameVisible { get { return false; } }
        public string MachineNameText { get { return ""; } }
        public bool PasswordVisible { get { return false; } }
        public string PasswordText { get { return ""; } }
        public bool Key1Visible { get { return false; } }
        public string Key1Text { get { return ""; } }
        public bool Key2Visible { get { return false; } }
        public string Key2Text { get { return ""; } }
        public bool Key3Visible { get { return false; } }
        public string Key3Text { get { return ""; } }
        public bool Key4Visible { get { return false; } }
        public string Key4Text { get { return ""; } }
        public bool Key5Visible { get { return false; } }
        public string Key5Text { get { return ""; } }
        public bool Key6Visible { get { return false; } }
        public string Key6Text { get { return ""; } }
        public bool Key7Visible { get { return false; } }
        public string Key7Text { get { return ""; } }
        public bool Key8Visible { get { return false; } }
        public string Key8Text { get { return ""; } }
        public bool Key9Visible { get { return false; } }
        public string Key9Text { get { return ""; } }
        public bool Key10Visible { get { return false; } }
        public string Key10Text { get { return ""; } }
    }
}
