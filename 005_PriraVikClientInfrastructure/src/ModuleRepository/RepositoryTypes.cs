using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// A file being downloaded from the module repository: what it is (FileType), its unique ID,
    /// name and version, where it goes, and how far the download is.
    /// </summary>
    public class DownloadFile : ServiceJobs.Models.BaseModel
    {
        public DownloadFile()
        {
            FileUniqueID = "";
            Name = "";
            FileName = "";
            DownloadPath = "";
            SubFolder = "";
            UnzippedFileName = "";
            ModuleID = "";
            PackageID = "";
            ModuleRepositoryID = "";
            Message = "";
            Version = new ModuleVersion();
            Status = DownloadStatus.Pending;
        }

        public DownloadItemType FileType { get; set; }
        public string FileUniqueID { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string DownloadPath { get; set; }
        public string SubFolder { get; set; }
        public string UnzippedFileName { get; set; }
        public string ModuleID { get; set; }
        public string PackageID { get; set; }
        public string ModuleRepositoryID { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
        // Status, Message and BytesDownloaded change during a download and are announced, so the
        // update popups' download grids show them.
        private DownloadStatus _Status;
        public DownloadStatus Status { get { return _Status; } set { _Status = value; OnPropertyChanged("Status"); } }
        private string _Message;
        public string Message { get { return _Message; } set { _Message = value; OnPropertyChanged("Message"); } }
        public bool DownloadError { get; set; }
        private double _BytesDownloaded;
        public double BytesDownloaded { get { return _BytesDownloaded; } set { _BytesDownloaded = value; OnPropertyChanged("BytesDownloaded"); } }
        public double FileSizeInBytes { get; set; }
        public bool ShellCompressedFile { get; set; }

        /// <summary>
        /// The file's folder in the repository: the folder of its kind (Modules, Shells, Images,
        /// SEEDS, Help, CoreLibrary, EULA, DatabaseInstallers), then SubFolder. The download lists
        /// give modules their package folder as SubFolder and the other kinds none.
        /// </summary>
        public string FileLocation
        {
            get
            {
                string kind;
                switch (FileType)
                {
                    case DownloadItemType.Shell: case DownloadItemType.ShellZDX: kind = "Shells"; break;
                    case DownloadItemType.Image: kind = "Images"; break;
                    case DownloadItemType.Seed: kind = "SEEDS"; break;
                    case DownloadItemType.HelpFile: kind = "Help"; break;
                    case DownloadItemType.CoreLibrary: kind = "CoreLibrary"; break;
                    case DownloadItemType.Eula: kind = "EULA"; break;
                    case DownloadItemType.DatabaseInstaller: kind = "DatabaseInstallers"; break;
                    default: kind = "Modules"; break;
                }
                string sub = (SubFolder ?? "").Trim('/', '\\');
                return sub.Length == 0 ? kind : kind + "/" + sub;
            }
        }
    }

    /// <summary>
    /// A file downloaded from the module repository, and where it was put.
    /// </summary>
    public class DownloadItem
    {
        public DownloadItemType ItemType { get; set; }
        public string Name { get; set; }
        public string DownloadPath { get; set; }
        public DownloadStatus Status { get; set; }

        /// <summary>
        /// The downloaded file (the installers' name for DownloadPath).
        /// </summary>
        public string file { get { return DownloadPath; } set { DownloadPath = value; } }

        public override string ToString()
        {
            return Name + " (" + DownloadPath + ")";
        }
    }

    /// <summary>
    /// A module repository the settings know: its unique ID, the IWebRepository type that reads
    /// it (ProviderName), and where its modules and shells are.
    /// </summary>
    [Serializable]
    public class ModuleRepositorySettingItem
    {
        public ModuleRepositorySettingItem()
        {
            UniqueID = Guid.NewGuid().ToString();
            Description = "";
            ModulePath = "";
            ShellPath = "";
            ProviderName = "";
        }

        /// <summary>
        /// A new repository entry read by the given IWebRepository type.
        /// </summary>
        public ModuleRepositorySettingItem(IEventAggregator eventAggregator, IUnityContainer container, Type providerType) : this()
        {
            ProviderName = providerType.FullName;
        }

        /// <summary>
        /// A copy of this entry, as the catalog settings store it.
        /// </summary>
        public ModuleRepositorySettingItem GetItem()
        {
            return new ModuleRepositorySettingItem { UniqueID = UniqueID, Description = Description, ModulePath = ModulePath, ShellPath = ShellPath, ProviderName = ProviderName };
        }

        /// <summary>
        /// Takes over a stored entry's values (the repository lists fill their entries this way).
        /// </summary>
        public void SetItem(ModuleRepositorySettingItem item)
        {
            UniqueID = item.UniqueID;
            Description = item.Description;
            ModulePath = item.ModulePath;
            ShellPath = item.ShellPath;
            ProviderName = item.ProviderName;
        }

        /// <summary>
        /// Marks the entry that is to become the default (module and shell) repository.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Primary { get; set; }

        public string UniqueID { get; set; }
        public string Description { get; set; }
        public string ModulePath { get; set; }
        public string ShellPath { get; set; }
        public string ProviderName { get; set; }
    }

    /// <summary>
    /// An end user licence agreement the repository offers, in one language.
    /// </summary>
    [Serializable]
    public class EulaItem
    {
        public string UniqueEULAID { get; set; }
        public string EULAGroupID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string DownloadFileName { get; set; }
        public string FilePath { get; set; }
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
        public string Code { get; set; }
        public string ModuleID { get; set; }
        public string ModuleName { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
    }
}
