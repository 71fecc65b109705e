// The backing fields of the view model's properties, kept in this one partial file (each of
// the type of the property that wraps it), and the two folder imports (ImportHelp, ImportEULAs)
// that its EULA and help import commands call.
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.RepositoryBuilder.Models;
using EulaItem = PriraVik.Client.Infrastructure.ModuleRepository.EulaItem;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel
    {
        private RelayCommand _AddEULACommand, _AddHelpFileCommand, _AddImageCommand, _AddImportPackageCommand, _AddLibraryCommand, _AddPackageCommand, _AddPackageToVersionCommand, _AddSEEDCommand, _AddShellCommand, _CleanCommand, _ClearEulaCommand, _ClearHelpFileCommand, _ClearImageCommand, _ClearImportPackageCommand, _ClearLibraryCommand, _ClearSEEDCommand, _ClearShellCommand, _DeletePackageFromVersionCommand, _DownloadEULARepositoryCommand, _DownloadHelpRepositoryCommand, _DownloadImageRepositoryCommand, _DownloadSeedRepositoryCommand, _DownloadShellRepositoryCommand, _EditCoreLibraryFileCommand, _EditImageFileCommand, _EditModuleCommand, _GenerateEulaIDCommand, _GenerateEulaUpdateIDCommand, _GenerateImportPackageIDCommand, _GenerateImportUpdateIDCommand, _GenerateSEEDIDCommand, _ImportPackageCommand, _ImportPackageFolderCommand, _OpenSettingsCommand, _QuickCheckInCommand, _ReloadCommand, _ReloadEULACommand, _ReloadHelpCommand, _ReloadImageCommand, _ReloadSEEDCommand, _ReloadShellCommand, _RemoveAllModulesCommand, _RemoveCoreLibraryFileCommand, _RemoveHelpFileCommand, _RemoveImageFileCommand, _RemovePackageCommand, _RemoveSeeCommand, _RemoveShellItemCommand, _RetireCoreLibraryFileCommand, _SaveEULARepositoryCommand, _SaveHelpRepositoryCommand, _SaveImageRepositoryCommand, _SaveRepositoryCommand, _SaveSEEDRepositoryCommand, _SaveShellRepositoryCommand, _SelectHelpFileCommand, _SelectImageCommand, _SelectLibraryCommand, _SelectRepositoryCommand, _SelectSeedCommand, _SelectShellCommand, _UploadDEVCommand, _UploadPRODCommand;
        private IWebRepository _ActiveRepository;
        private Models.EulaItem _CurrentEULA;
        private HelpFile _CurrentHelpFile;
        private Models.ImageItem _CurrentImageItem;
        private PackageItem _CurrentImportPackage;
        private Models.CoreLibrary _CurrentLibrary;
        private Package _CurrentPackage;
        private SEEDItem _CurrentSeedItem;
        private string _EULASearchPath;
        private ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.EulaItem> _EULAs;
        private bool _EditGUID;
        private string _FTPPassword;
        private string _FTPPort;
        private string _FTPServer;
        private string _FTPStatus;
        private string _FTPUser;
        private bool _FocusEULAName;
        private bool _FocusEulaFileName;
        private bool _FocusFileVersion;
        private bool _FocusHelpFileName;
        private bool _FocusHelpModule;
        private bool _FocusImageDesc;
        private bool _FocusImagePath;
        private bool _FocusImportPackageName;
        private bool _FocusLibraryFile;
        private bool _FocusLibraryName;
        private bool _FocusName;
        private bool _FocusSEEDDescription;
        private bool _FocusSeedFileName;
        private bool _FocusShellFile;
        private bool _FocusShellVersion;
        private ObservableCollection<OnlineHelpItem> _Help;
        private string _ImageCatalog;
        private ObservableCollection<OnlineImageItem> _Images;
        private ParentModule _ModuleEditing;
        private PackageItem _NewPackage;
        private string _OriginPath;
        private ObservableCollection<OnlinePackageRepositoryItem> _Packages;
        private string _RepositoryName;
        private string _SearchDirectory;
        private ObservableCollection<SeedItem> _Seeds;
        private OnlinePackageRepositoryItem _SelectedPackage;
        private OnlineModule _SelectedRepositoryItem;
        private DateTime _ShellDate;
        private string _ShellFileName;
        private string _ShellVersion;
        private System.Collections.ObjectModel.ObservableCollection<ShellRepositoryItem> _Shells;
        private bool _VersionsVisible;
        private ObservableCollection<OnlineModule> _repository;
        private bool _sFTP;

        /// <summary>
        /// Takes the help files of another repository's Help folder (its HelpFileCatalog.XML and the
        /// files it lists) into this repository; an entry replaces the entry of the same module.
        /// </summary>
        private void ImportHelp(DirectoryInfo folder)
        {
            foreach (OnlineHelpItem item in ReadCatalog<OnlineHelpItem>(Path.Combine(folder.FullName, "HelpFileCatalog.XML")))
            {
                string source = Path.Combine(folder.FullName, item.FileName);
                if (!File.Exists(source)) continue;
                File.Copy(source, _HelpFilePath + item.FileName, true);
                foreach (OnlineHelpItem old in Help.Where(k => k.ModuleID == item.ModuleID).ToList()) Help.Remove(old);
                Help.Add(item);
            }
            SaveHelp();
        }

        /// <summary>
        /// Takes the EULAs listed in the named catalog file of a folder, with their files, into this
        /// repository; an entry replaces the entry of the same EULA ID.
        /// </summary>
        private void ImportEULAs(DirectoryInfo folder, string catalogFileName)
        {
            if (EULAs == null) EULAs = new ObservableCollection<EulaItem>();
            foreach (EulaItem item in ReadCatalog<EulaItem>(Path.Combine(folder.FullName, catalogFileName)))
            {
                string source = Path.Combine(folder.FullName, item.DownloadFileName);
                if (!File.Exists(source)) continue;
                File.Copy(source, _EULALibraryPath + "\\" + item.DownloadFileName, true);
                foreach (EulaItem old in EULAs.Where(k => k.UniqueEULAID == item.UniqueEULAID).ToList()) EULAs.Remove(old);
                EULAs.Add(item);
            }
            SaveEULAs();
        }

        private static List<T> ReadCatalog<T>(string file)
        {
            if (!File.Exists(file)) throw new FileNotFoundException("The folder holds no catalog `" + file + "`.");
            using (var reader = new StreamReader(file))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
            }
        }
    }
}
