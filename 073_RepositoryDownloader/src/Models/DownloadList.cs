/*
 * Builds the full list of files to fetch from the online repository into a local repository under
 * CatalogPath. GetDownloadList resets the shared _Items list and runs one reader per category:
 * images, seeds, modules, help, shells, core library and EULAs. Each reader creates its folder,
 * fetches the online list, writes that list to disk as an XML catalog, and appends one
 * DownloadFile per entry, with a DownloadPath inside that folder. The online repository is
 * resolved from the Unity container on every access. GetItemsToInstall works separately: it builds
 * temporary-path entries for the latest version of one module and leaves _Items untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using RepositoryDownloader.Services;
using System.Xml.Serialization;
using CoreLib = PriraVik.Client.Infrastructure.ModuleRepository;


using PriraVik.Client.Infrastructure.Security;
namespace RepositoryDownloader.Models
{
    public class DownloadList : IModulesAndShellsToUpdate 
    {
        #region Fields

        readonly IEventAggregator _EventAggregator;
        readonly IUnityContainer _Container;
        readonly ILogger _Logger;

        readonly IUserSecurityPermissions _SecurityRegistry ;
        /// <summary>
        /// Overwritten on every OnlineRepository access, so it only holds the last object resolved.
        /// </summary>
        private ICustomOnlineRepo _OnlineRepo;

        string _CatalogPath;
        /// <summary>
        /// Accumulator that the private Get methods append to. GetDownloadList replaces it with a
        /// new list, so a list returned by an earlier call is not changed by a later one.
        /// </summary>
        List<DownloadFile> _Items;

        #endregion
        #region OnlineRepository

        /// <summary>
        /// Both accessors resolve ICustomOnlineRepo again each time. A repository assigned through
        /// the setter is only seen by later reads if the container hands back the same instance.
        /// </summary>
        public IWebRepository OnlineRepository
        {
            get
            {
                _OnlineRepo  = _Container.Resolve<ICustomOnlineRepo>();
                return _OnlineRepo.OnlineRepository;
            }
            set
            {
                _OnlineRepo = _Container.Resolve<ICustomOnlineRepo>();
                _OnlineRepo.OnlineRepository = value;
            }
        }

        #endregion

        #region CatalogPath

        /// <summary>
        /// The readers append folder parts such as "\\Shells\\" to this value. For example,
        /// "C:\\Repo" gives the shell catalog path "C:\\Repo\\Shells\\Catalog.XML".
        /// </summary>
        public string CatalogPath
        {
            get { return _CatalogPath; }
            set { _CatalogPath = value; }
        }
        #endregion 
        #region Constructor
        public DownloadList(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // While CatalogPath stays empty, the readers build paths such as "\\Shells\\", which
            // on Windows resolve against the root of the current drive.
            CatalogPath = "";
            _Items = new List<DownloadFile>();
        }
        #endregion 

        
      
        #region Methods

        public  List<DownloadFile> GetDownloadList()
        {
            // A new list is created on every call, so entries from an earlier run are not carried
            // over.
            _Items = new List<DownloadFile>();
            MakeFailure();

            // The call order fixes the order of entries in the returned list. An exception from
            // any repository call or file write leaves the catalogs already written on disk and
            // _Items only partly filled.
            GetImages();
            GetSeeds();
            GetModules();
            GetHelp();
            GetShells();
            GetCoreLibrary();
            GetEULAs();

            return _Items;
        }
        /// <summary>
        /// Given a specific module that we want to update to, gets all of the packges that are necessary 
        /// to complete the update (to prepare for validation of same).
        /// </summary>
        public  List<DownloadFile> GetItemsToInstall(OnlineModule moduleItem)
        {
            List<DownloadFile> result = new List<DownloadFile>();
            string tempFilePath = Paths.DownloadPath;
            // With no container, the method returns an empty list.
            if (_Container != null)
            {
                // First throws InvalidOperationException when no version matches
                // LatestVersionNumber, so the module's version list has to contain its latest
                // version.
                var group = moduleItem.Versions.First(k => k.Version == moduleItem.LatestVersionNumber);

                foreach (OnlinePackageRepositoryItem rItem in group.Packages)
                {
                    DownloadFile file = new DownloadFile();

                    //give each file a unique name to avoid conflict - same as in the DownloadService , we need to match.
                    file.DownloadPath = tempFilePath + "\\tempModule_" + System.DateTime.Now.ToString("MMddyyyy_hhmmssfffff") + "_" + rItem.FileName;

                    //This is required to be modified in order to get it right for the checksum computation
                    file.FileType = DownloadItemType.Module;

                    //This equals the fileName for those items that are not modules (zip files)
                    file.SubFolder = rItem.FolderName;
                        
                    //This can be different for modules
                    file.FileName = rItem.FileName;

                    file.ModuleID = moduleItem.ModuleID;
                    file.PackageID = rItem.PackageID;
                    // Uses the group's publish date, whereas GetModules stamps DateTime.Now;
                    // Version is not set here.
                    file.PublishDate = group.PublishDate;
                    file.Name = rItem.Name;

                    result.Add(file);
                    
                }
            }
            return result;
        }


        void GetEULAs()
        {
            // Runs the same pattern as the other readers: create the folder if it is missing, then
            // overwrite EULACatalog.XML with the serialized online list, because
            // StreamWriter(path) replaces an existing file.
            string eulaPath = _CatalogPath + "\\EULA\\";
            string localCatalog = eulaPath + "EULACatalog.XML";

            if (!Directory.Exists(eulaPath)) Directory.CreateDirectory(eulaPath);


            List<EulaItem> eulaList = OnlineRepository.GetEULAList();
            XmlSerializer x = new XmlSerializer(eulaList.GetType());
            using (StreamWriter writer = new StreamWriter(localCatalog))
            {
                x.Serialize(writer, eulaList);
            }
           
            foreach (EulaItem item in eulaList)
            {
                DownloadFile file = new DownloadFile();
                file.FileUniqueID = item.UniqueEULAID;
                file.ModuleID = item.EULAGroupID;
                file.DownloadPath = eulaPath + item.DownloadFileName;
                file.FileType = DownloadItemType.EULA;
                file.SubFolder = "";
                file.FileName = item.DownloadFileName;
                file.PackageID = item.UniqueEULAID;
                file.ModuleID = item.EULAGroupID;
                file.PublishDate = item.PublishDate;
                file.Name = item.Title;
                file.Version = item.Version;

                string extension = Path.GetExtension(item.DownloadFileName);
                // Strips '-', ':', ',' and spaces from the title, then appends the version text
                // and the download file's extension. For example, the title "End User: Terms" with
                // ".zip" becomes "EndUserTerms" + version + ".zip".
                string unzippedFilename = item.Title.Replace("-", "").Replace(":", "").Replace(",", "").Replace(" ", "").Trim() + item.Version + extension;
                file.UnzippedFileName = unzippedFilename;

                _Items.Add(file);
            }
        }


        void GetShells()
        {
            string shellPath = _CatalogPath + "\\Shells\\";
            string localCatalog = shellPath + "Catalog.XML";
            if (!Directory.Exists(shellPath)) Directory.CreateDirectory(shellPath);


            // Writes the shell list to Shells\Catalog.XML before building the entries.
            List<ShellRepositoryItem> shellList = OnlineRepository.GetShellList();
            XmlSerializer x = new XmlSerializer(shellList.GetType());
            using (StreamWriter writer = new StreamWriter(localCatalog))
            {
                x.Serialize(writer, shellList);
            }

            foreach (ShellRepositoryItem item in shellList)
            {
                DownloadFile file = new DownloadFile();
                file.DownloadPath = shellPath + item.FileName;
                file.FileType = DownloadItemType.Shell;
                file.SubFolder = "";
                file.FileName = item.FileName;
                file.ModuleID =  "";
                file.PackageID = "";
                file.PublishDate = item.PublishDate;
                // Every shell gets the fixed name "Desktop Shell" and empty module and package
                // IDs, so the entries differ only by file, date and version.
                file.Name = "Desktop Shell";
                // The version is copied field by field into a new ModuleVersion instead of being
                // shared with the repository item.
                file.Version = new ModuleVersion() { Build = item.ShellVersion.Build, Major = item.ShellVersion.Major, Minor = item.ShellVersion.Minor, Revision = item.ShellVersion.Revision};
            
                _Items.Add(file);
            }
        }

        void GetLastUpdateTime()
        {
            string updTimeCatalog = _CatalogPath + "\\LastUpdateTime.XML";
            

        }
        void MakeFailure()
        {

        }
        /// <summary>
        /// Writes the help list to Help\HelpFileCatalog.XML. Each entry's UnzippedFileName comes
        /// from the item's HelpFileName.
        /// </summary>
        void GetHelp()
        {
            string helpPath = _CatalogPath + "\\Help\\";
            string helpCatalog = helpPath   + "HelpFileCatalog.XML";

            if (!Directory.Exists(helpPath)) Directory.CreateDirectory(helpPath);

            List<OnlineHelpItem> helpList = OnlineRepository.GetHelpList();

            XmlSerializer x = new XmlSerializer(helpList.GetType());
            using (StreamWriter writer = new StreamWriter(helpCatalog))
            {
                x.Serialize(writer, helpList);
            }

            foreach (OnlineHelpItem item in helpList)
            {
                DownloadFile file = new DownloadFile();
                file.ModuleID = item.ModuleID;
                file.FileUniqueID = item.HelpFileUniqueID;
                file.DownloadPath = helpPath + item.FileName;
                file.FileType = DownloadItemType.HelpFile;
                file.SubFolder = "";
                file.FileName = item.FileName;
                file.PackageID =  "";
                file.PublishDate = item.PublishDate;
                file.Name = item.ModuleName;
                file.Version = item.Version;
                file.UnzippedFileName = item.HelpFileName;
                _Items.Add(file);
            }
        }
        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        void MakeFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
        void GetModules()
        {
            string modulesPath = _CatalogPath + "\\Modules\\";
            if (!Directory.Exists(modulesPath)) Directory.CreateDirectory(modulesPath);

            // Both lists are fetched first. The package and module catalogs are saved into the
            // Modules folder before ZipPackageCatalog runs on that same folder.
            List<OnlineModule> modules = OnlineRepository.GetModuleList();
            List<OnlinePackageRepositoryItem> packages = OnlineRepository.GetPackageList();
            CatalogHelper.SavePackagesRepository(packages, modulesPath);
            CatalogHelper.SaveRepository(modules, modulesPath);
            CatalogHelper.ZipPackageCatalog(modulesPath);
            
            //Get the catalog for each module, which contains the list of downloads available for that module


            //Make any folders necessary for the module when we are there.
            foreach (OnlineModule item in modules)
            {
                foreach (OnlinePackageGroup group in item.Versions)
                {

                    //Now - from that cataog, we just need to prepare a list of the required Zip files we are going to download
                    foreach (OnlinePackageRepositoryItem rItem in group.Packages)
                    {                        
                        //We need to save these things where we know the user will want them, so they don;t have to search everywhere
                        string tempPath = modulesPath + rItem.FolderName + "\\";
                        // Each package's FolderName becomes a subfolder of Modules, created before
                        // its entry is built.
                        MakeFolder(tempPath);

                        DownloadFile file = new DownloadFile();
                        file.DownloadPath = tempPath  + rItem.FileName;
                        file.FileType = DownloadItemType.Module;
                        file.SubFolder = rItem.FolderName;
                        file.FileName = rItem.FileName;
                        file.ModuleID = item.ModuleID;
                        file.PackageID = rItem.PackageID;
                        // The publish date is the time the list was built, not the time the
                        // package was published.
                        file.PublishDate = DateTime.Now;
                        file.Name = rItem.Name;
                        file.Version = rItem.Version;
                        _Items.Add(file);
                    }

                }

            }
        }
        void GetSeeds()
        {
            // Writes the seed list to SEEDS\SeedList.XML. SeedID is stored as ModuleID, and the
            // version is left as a new, default ModuleVersion.
            string seedPath = _CatalogPath + "\\SEEDS\\";
            if (!Directory.Exists(seedPath)) Directory.CreateDirectory(seedPath);

            string seedCatalog = seedPath + "SeedList.XML";
            List<SeedItem> seedList = OnlineRepository.GetSeedList();

            XmlSerializer x = new XmlSerializer(seedList.GetType());
            using (StreamWriter writer = new StreamWriter(seedCatalog))
            {
                x.Serialize(writer, seedList);
            }

            foreach (SeedItem item in seedList)
            {
                DownloadFile file = new DownloadFile();
                file.DownloadPath = seedPath + item.FileName;
                file.FileType = DownloadItemType.Seed;
                file.SubFolder = "";
                file.FileName = item.FileName;
                file.ModuleID = item.SeedID;
                file.PackageID = "";
                file.PublishDate = item.PublishDate;
                file.Name = item.Description;
                file.Version = new ModuleVersion();
                _Items.Add(file);
            }
        }

        void GetImages()
        {
            // Without a container, this reader writes no catalog and adds no image entries.
            if (_Container == null)
                return;

            //I;m storing these in a location that makes it easier.
            //One for the catalog
            string imagePath = _CatalogPath + "\\Images\\";
            string imageCatalog = imagePath  + "ImageCatalog.XML";
            if (!Directory.Exists(imagePath )) Directory.CreateDirectory(imagePath );

            //One for the folder
            imagePath += "Images\\";
            MakeFolder(imagePath);



            

            List<OnlineImageItem> images = OnlineRepository.GetImageList();

            XmlSerializer x = new XmlSerializer(images.GetType());
            using (StreamWriter writer = new StreamWriter(imageCatalog))
            {
                x.Serialize(writer, images);
            }

            foreach (OnlineImageItem item in images)
            {
                DownloadFile file = new DownloadFile();
                file.FileUniqueID = item.ImageGUID;
                // ImageGUID fills both FileUniqueID and ModuleID.
                file.ModuleID = item.ImageGUID;
                file.DownloadPath = imagePath  + item.FileName;
                file.FileType = DownloadItemType.Image;
                file.SubFolder = "";
                file.FileName = item.FileName;
                file.PackageID = "";
                file.PublishDate = item.PublishDate;
                file.Name = item.Description;
                file.Version = new ModuleVersion();
                _Items.Add(file);
            }
        }
        void GetCoreLibrary()
        {
            // Writes the library list to CoreLibrary\CoreLibraryCatalog.XML. Each entry's ModuleID
            // is the library's unique ID.
            string corePath = _CatalogPath + "\\CoreLibrary\\";
            if (!Directory.Exists(corePath)) Directory.CreateDirectory(corePath);


            string coreListCatalog = corePath + "CoreLibraryCatalog.XML";


            List<OnlineCoreLibraryItem> libraries = OnlineRepository.GetCoreLibraryList();

            XmlSerializer x = new XmlSerializer(libraries.GetType());
            using (StreamWriter writer = new StreamWriter(coreListCatalog))
            {
                x.Serialize(writer, libraries);
            }

            foreach (OnlineCoreLibraryItem item in libraries)
            {
                DownloadFile file = new DownloadFile();
                file.DownloadPath = corePath + item.FileName;
                file.FileType = DownloadItemType.CoreLibrary;
                file.SubFolder = "";
                file.FileName = item.FileName;
                file.ModuleID = item.LibraryUniqueID;
                file.PackageID = "";
                file.PublishDate = item.PublishDate;
                file.Name = item.LibraryName;
                file.Version = item.Version;
                _Items.Add(file);
            }
        }
        
        #endregion 
    }
}
