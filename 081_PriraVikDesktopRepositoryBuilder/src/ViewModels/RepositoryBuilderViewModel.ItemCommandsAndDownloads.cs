/*
 * Partial view model that gives a WPF view its commands for importing EULA and help folders,
 * choosing library and image files, editing seed items and packages, and downloading, saving and
 * reloading the repository catalogues (help, EULA, images, seeds, modules, core library and
 * shells). Each command is a RelayCommand built on the first read of its property and cached; its
 * can-execute test always returns true, and its action calls a method, many of them in other parts
 * of this class. The download methods here share one sequence: publish a status dialog tagged with
 * a new GUID, fetch the list on a BackgroundWorker, close the dialog with the same GUID, then
 * either show the error or refill the bound collection and write it to the local catalogue.
 * _SearchDirectory holds the last folder chosen for EULA or help import. _ActiveRepository is read
 * when a download command runs. Setting SelectedRepositoryItem changes VersionsVisible and resets
 * CurrentPackage.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Framework.Core;
using PriraVik.Framework.Security;
using PriraVik.Client.Infrastructure;
using Config = PriraVik.Client.Infrastructure.AppConfig;
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using Unity;
using PriraVik.Framework.XmlRequest;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.RepositoryBuilder.Models;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.Events;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.IO.Compression;
using Renci.SshNet;
using Path = System.IO.Path;
using Application = System.Windows.Application;
using Message = PriraVik.Client.Infrastructure.Message;
using PriraVik.Client.Controls.Events;
using System.ComponentModel;
using PriraVik.Client.ProgressDialog;
using PriraVik.Client.ProgressStatusControl;
using Renci.SshNet.Common;
using PriraVik.BusinessObjects;
using Newtonsoft.Json;
using PriraVik.Client.DesktopClient;
using Newtonsoft.Json.Linq;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region ScriptLibraryInfo Members

        /// <summary>
        /// Cached command instance; it stays null until ImportEULACommand is first read.
        /// </summary>
        private ICommand _ImportEULACommand;

        /// <summary>
        /// The setter does not compare old and new values, so every assignment raises
        /// PropertyChanged. A view can therefore treat each set as a fresh focus signal.
        /// </summary>
        public bool FocusHelpModule
        {
            get
            {
                return _FocusHelpModule;
            }
            set
            {
                _FocusHelpModule = value;
                OnPropertyChanged("FocusHelpModule");
            }
        }
        /// <summary>
        /// Asks for a package folder and passes it to ImportEULAs together with _EULASearchPath.
        /// The command does nothing while _EULASearchPath is null.
        /// </summary>
        public ICommand ImportEULACommand
        {
            get
            {
                if (_ImportEULACommand == null)
                {
                    _ImportEULACommand = new RelayCommand
                    (
                        (param) =>
                        {
                            try
                            {
                                // With no EULA search path no dialog opens, and the click has no
                                // visible effect.
                                if (_EULASearchPath != null)
                                {
                                    System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog();
                                    browser.ShowNewFolderButton = true;
                                    browser.RootFolder = Environment.SpecialFolder.Desktop;
                                    browser.Description = "Click Directory for Package Folder(s)";
                                    // The dialog opens on the last folder chosen in either import
                                    // command. Before any choice it opens on _OriginPath.
                                    if (_SearchDirectory != null)
                                    {
                                        browser.SelectedPath = _SearchDirectory;
                                    }
                                    else
                                    {
                                        browser.SelectedPath = _OriginPath;
                                    }
                                    // Cancel is the starting value. Only an explicit OK from the
                                    // dialog leads to an import.
                                    System.Windows.Forms.DialogResult result = DialogResult.Cancel;
                                    // Show the FolderBrowserDialog.
                                    result = browser.ShowDialog();

                                    if (result == DialogResult.OK)
                                    {
                                        // The chosen folder is stored before the import runs. If
                                        // ImportEULAs throws, the next dialog still opens on this
                                        // folder.
                                        _SearchDirectory = browser.SelectedPath;
                                        System.IO.DirectoryInfo package = new System.IO.DirectoryInfo(_SearchDirectory);
                                        ImportEULAs(package, _EULASearchPath);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from the dialog or the import are shown to the user
                                // through DisplayMessageEvent with the title "Error", rather than
                                // reaching the command invoker.
                                Message msg = new Message(ex.Message, "Error");
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _ImportEULACommand;
            }
        }

        public bool FocusEULAName
        {
            get
            {
                return _FocusEULAName;
            }
            set
            {
                _FocusEULAName = value;
                OnPropertyChanged("FocusEULAName");
            }
        }
        /// <summary>
        /// Asks for a help folder and passes it to ImportHelp. It shares _SearchDirectory with
        /// ImportEULACommand, so either dialog opens where the other last ended.
        /// </summary>
        public ICommand SelectHelpFileCommand
        {
            get
            {
                if (_SelectHelpFileCommand == null)
                {
                    _SelectHelpFileCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            // This command has no message path. Any exception from the dialog or
                            // from ImportHelp ends the command silently, unlike ImportEULACommand.
                            try
                            {
                                System.Windows.Forms.FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
                                
                                fileDialog.ShowNewFolderButton = true;
                                fileDialog.Description = "Click Directory for Help Folder";
                                fileDialog.RootFolder = Environment.SpecialFolder.Desktop;
                                if (_SearchDirectory != null)
                                {
                                    fileDialog.SelectedPath = _SearchDirectory;
                                }
                                else
                                {
                                    fileDialog.SelectedPath = _OriginPath;
                                }

                                System.Windows.Forms.DialogResult result = DialogResult.Cancel;
                                // Show the FolderBrowserDialog.
                                result = fileDialog.ShowDialog();

                                if (result == DialogResult.OK)
                                {
                                    // Updating the shared start folder here also changes where the
                                    // EULA import dialog opens next.
                                    _SearchDirectory = fileDialog.SelectedPath;
                                    System.IO.DirectoryInfo package = new System.IO.DirectoryInfo(fileDialog.SelectedPath);
                                    ImportHelp(package);
                                }
                            }
                            catch
                            {
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _SelectHelpFileCommand;
            }
        }

        public bool FocusLibraryName
        {
            get
            {
                return _FocusLibraryName;
            }
            set
            {
                _FocusLibraryName = value;
                OnPropertyChanged("FocusLibraryName");
            }
        }
        /// <summary>
        /// Lets the user pick one file and stores only its name, without the folder, in
        /// CurrentLibrary.FileName. For example, choosing C:\libs\tool.dll stores "tool.dll".
        /// CurrentLibrary must already exist.
        /// </summary>
        public ICommand SelectLibraryCommand
        {
            get
            {
                if (_SelectLibraryCommand == null)
                {
                    _SelectLibraryCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            try
                            {
                                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                                fileDialog.Title = "Select File";
                                // RestoreDirectory puts the process current directory back after
                                // the dialog closes, so relative paths used elsewhere are not
                                // moved by browsing.
                                fileDialog.RestoreDirectory = true;

                                bool? result = false;
                                fileDialog.Multiselect = false;
                                fileDialog.Filter = "All Files (*.*)|*.*";
                                fileDialog.InitialDirectory = _OriginPath;
                                

                                result = fileDialog.ShowDialog();

                                // ShowDialog returns a nullable bool. Null and false both mean no
                                // file was accepted, and the current item is left unchanged.
                                if (result != null)
                                {
                                    if (result == true)
                                    {

                                        FileInfo file = new FileInfo(fileDialog.FileName);
                                        CurrentLibrary.FileName = file.Name;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _SelectLibraryCommand;
            }
        }

        /// <summary>
        /// Picks a file for CurrentImageItem and stores only its file name, in the same way as
        /// SelectLibraryCommand.
        /// </summary>
        public ICommand SelectImageCommand
        {
            get
            {
                if (_SelectImageCommand == null)
                {
                    _SelectImageCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            try
                            {
                                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                                fileDialog.Title = "Select Image";
                                fileDialog.RestoreDirectory = true;

                                bool? result = false;
                                fileDialog.Multiselect = false;
                                fileDialog.Filter = "All Files (*.*)|*.*";
                                fileDialog.InitialDirectory = _OriginPath;
                                

                                result = fileDialog.ShowDialog();

                                if (result != null)
                                {
                                    if (result == true)
                                    {
                                        // The full chosen path is compared with _ImageCatalog,
                                        // ignoring case. If the user picks that file, the command
                                        // returns and CurrentImageItem keeps its old file name.
                                        if(fileDialog.FileName.Equals(_ImageCatalog, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return;
                                        }
                                        FileInfo file = new FileInfo(fileDialog.FileName);
                                        CurrentImageItem.FileName = file.Name;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _SelectImageCommand;
            }
        }

        public bool FocusImageDesc
        {
            get
            {
                return _FocusImageDesc;
            }
            set
            {
                _FocusImageDesc = value;
                OnPropertyChanged("FocusImageDesc");
            }
        }

        /// <summary>
        /// Each download command reads _ActiveRepository when it runs, not when the command is
        /// created. Switching repositories therefore affects the next click without rebuilding the
        /// command.
        /// </summary>
        public ICommand DownloadHelpRepositoryCommand
        {
            get
            {
                if (_DownloadHelpRepositoryCommand == null)
                {
                    _DownloadHelpRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        // The download is asynchronous. The command returns before any data
                        // arrives.
                        DownloadHelpList(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadHelpRepositoryCommand;
            }
        }
        public ICommand DownloadEULARepositoryCommand
        {
            get
            {
                if (_DownloadEULARepositoryCommand == null)
                {
                    _DownloadEULARepositoryCommand = new RelayCommand
                    (i =>
                    {
                        DownloadEULAs(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadEULARepositoryCommand;
            }
        }
        public ICommand DownloadImageRepositoryCommand
        {
            get
            {
                if (_DownloadImageRepositoryCommand == null)
                {
                    _DownloadImageRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        DownloadImageList(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadImageRepositoryCommand;
            }
        }
        /// <summary>
        /// Writes the current help list to its local catalogue through SaveHelp. No download takes
        /// place.
        /// </summary>
        public ICommand SaveHelpRepositoryCommand
        {
            get
            {
                if (_SaveHelpRepositoryCommand == null)
                {
                    _SaveHelpRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        SaveHelp();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _SaveHelpRepositoryCommand;
            }
        }
        /// <summary>
        /// Writes the current image list through SaveImages. DownloadImageList also calls
        /// SaveImages after a successful fetch.
        /// </summary>
        public ICommand SaveImageRepositoryCommand
        {
            get
            {
                if (_SaveImageRepositoryCommand == null)
                {
                    _SaveImageRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        SaveImages();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _SaveImageRepositoryCommand;
            }
        }
        /// <summary>
        /// Calls LoadHelpFile to rebuild the help list from local data, replacing any edits that
        /// were not saved.
        /// </summary>
        public ICommand ReloadHelpCommand
        {
            get
            {
                if (_ReloadHelpCommand == null)
                {
                    _ReloadHelpCommand = new RelayCommand
                    (i =>
                    {
                        LoadHelpFile();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _ReloadHelpCommand;
            }
        }

        /// <summary>
        /// Calls LoadImageFile. DownloadImageList uses the same method when a download fails.
        /// </summary>
        public ICommand ReloadImageCommand
        {
            get
            {
                if (_ReloadImageCommand == null)
                {
                    _ReloadImageCommand = new RelayCommand
                    (i =>
                    {
                        LoadImageFile();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _ReloadImageCommand;
            }
        }
        /// <summary>
        /// Delegates to ClearHelpFile to reset the help item being edited.
        /// </summary>
        public ICommand ClearHelpFileCommand
        {
            get
            {
                if (_ClearHelpFileCommand == null)
                {
                    _ClearHelpFileCommand = new RelayCommand
                    (i =>
                    {
                        ClearHelpFile();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _ClearHelpFileCommand;
            }
        }
        /// <summary>
        /// Assigns a new GUID to the seed being edited, creating an empty SEEDItem first if none is
        /// selected.
        /// </summary>
        public ICommand GenerateSEEDIDCommand
        {
            get
            {
                if (_GenerateSEEDIDCommand == null)
                {
                    _GenerateSEEDIDCommand = new RelayCommand
                    (i =>
                    {
                        if (CurrentSeedItem == null)
                        {
                            CurrentSeedItem = new SEEDItem();
                        }
                        // Guid.ToString() uses the default hyphenated format, 36 characters long.
                        // Each click replaces any ID the item already had.
                        CurrentSeedItem.SeedID = Guid.NewGuid().ToString();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _GenerateSEEDIDCommand;
            }
        }
        public ICommand DownloadSeedRepositoryCommand
        {
            get
            {
                if (_DownloadSeedRepositoryCommand == null)
                {
                    _DownloadSeedRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        DownloadDatabaseSeedList(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadSeedRepositoryCommand;
            }
        }
        /// <summary>
        /// Reloads the seed list through LoadSEEDs, then gives focus back to the seed file name
        /// field.
        /// </summary>
        public ICommand ReloadSEEDCommand
        {
            get
            {
                if (_ReloadSEEDCommand == null)
                {
                    _ReloadSEEDCommand = new RelayCommand
                    (i =>
                    {
                        // Setting FocusSeedFileName to false and then to true gives the view a
                        // false-to-true change even when the flag was already true, so focus is
                        // requested again after the reload.
                        FocusSeedFileName = false;
                        LoadSEEDs();
                        FocusSeedFileName = true;
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _ReloadSEEDCommand;
            }
        }
        public ICommand ClearSEEDCommand
        {
            get
            {
                if (_ClearSEEDCommand == null)
                {
                    _ClearSEEDCommand = new RelayCommand
                    (i =>
                    {
                        // ClearSeedItem replaces the seed being edited with a new empty item.
                        ClearSeedItem();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _ClearSEEDCommand;
            }
        }
        public ICommand SaveSeedRepositoryCommand
        {
            get
            {
                if (_SaveSEEDRepositoryCommand == null)
                {
                    _SaveSEEDRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        // Writes Seeds to the seed catalogue. DownloadDatabaseSeedList calls the
                        // same method after a successful fetch.
                        SaveSEEDList();
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _SaveSEEDRepositoryCommand;
            }
        }
        /// <summary>
        /// A new SEEDItem replaces the bound one rather than clearing its fields, so edits made to
        /// the old instance no longer reach the view. The focus flag is toggled in the same way as
        /// in ReloadSEEDCommand.
        /// </summary>
        private void ClearSeedItem()
        {
            FocusSeedFileName = false;
            CurrentSeedItem = new SEEDItem();
            FocusSeedFileName = true;
        }
        /// <summary>
        /// Writes Seeds as XML to _SEEDCatalogPath, replacing the whole file each time.
        /// </summary>
        private void SaveSEEDList()
        {
            // The existing catalogue is deleted before the new one is written, so the file holds
            // only the list written in this call.
            if (File.Exists(_SEEDCatalogPath))
            {
                File.Delete(_SEEDCatalogPath);
            }
            List<SeedItem> seedList = new List<SeedItem>();
            // The empty list exists only to give the serializer its type, List<SeedItem>. That
            // type matches the value Seeds.ToList() produces.
            XmlSerializer serializer = new XmlSerializer(seedList.GetType());
            using (StreamWriter writer = new StreamWriter(_SEEDCatalogPath))
            {
                serializer.Serialize(writer, Seeds.ToList());
            }
        }
        /// <summary>
        /// Reports whether a package, matched by Name, belongs to the selected module. With no
        /// module selected it returns false. For a module with no version groups it returns true
        /// for any package.
        /// </summary>
        private bool SelectedRepositoryContainsPackage(OnlinePackageRepositoryItem item)
        {
            if (SelectedRepositoryItem == null)
            {
                return false;
            }
            if (SelectedRepositoryItem.Versions.Count < 1)
            {
                // An empty Versions collection means nothing can be checked against, so every
                // package is accepted.
                return true;
            }
            foreach (OnlinePackageGroup group in SelectedRepositoryItem.Versions)
            {
                foreach (OnlinePackageRepositoryItem packageItem in group.Packages)
                {
                    // Names are compared with ordinary case-sensitive string equality. The search
                    // stops at the first match in any group.
                    if (item.Name == packageItem.Name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region properties

        /// <summary>
        /// module we are editing
        /// </summary>
        public OnlineModule SelectedRepositoryItem
        {
            get
            {
                return _SelectedRepositoryItem;
            }
            // Every change of module, including to null, shows or hides the version panel and
            // resets the package form through ClearAddPackage.
            set
            {
                _SelectedRepositoryItem = value;
                OnPropertyChanged("SelectedRepositoryItem");
                if (value != null)
                {
                    VersionsVisible = true;
                }
                else
                {
                    VersionsVisible = false;
                }
                // The package form is cleared even when the same module is assigned again, so any
                // partly entered package data is dropped.
                ClearAddPackage();
            }
        }
        /// <summary>
        /// List of repository modules
        /// </summary>
        public ObservableCollection<OnlineModule> Repository
        {
            // The list of modules shown for editing. DeletePackageCommand looks up the reselected
            // module here after a reload.
            get
            { return _repository; }
            set
            {
                _repository = value;
                OnPropertyChanged("Repository");
            }
        }
        /// <summary>
        /// Current Module we are editing
        /// </summary>
        public ParentModule ModuleEditing
        {
            get
            {
                return _ModuleEditing;
            }
            set
            {
                _ModuleEditing = value;
                OnPropertyChanged("ModuleEditing");
            }
        }

        public bool FocusName
        {
            get
            {
                return _FocusName;
            }
            set
            {
                _FocusName = value;
                OnPropertyChanged("FocusName");
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment. The value is only stored and
        /// announced here.
        /// </summary>
        public bool EditGUID
        {
            get
            {
                return _EditGUID;
            }
            set
            {
                _EditGUID = value;
                OnPropertyChanged("EditGUID");
            }
        }

        #endregion

        #region private ICommand Members

        private ICommand _BarCodeReadyCommand;

        #endregion

        #region Implementation of IModuleRepositoryViewModel

        #region ICommand Members

        /// <summary>
        /// Shows data received from the view as a message titled "Data arived". A null parameter is
        /// ignored.
        /// </summary>
        public ICommand BarCodeReadyCommand
        {
            get
            {
                if (_BarCodeReadyCommand == null)
                {
                    _BarCodeReadyCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            {
                                if (param != null)
                                {
                                    Message msg = new Message();
                                    msg.Title = "Data arived";
                                    // The parameter must be a string. Any other non-null type
                                    // fails this cast and throws.
                                    msg.MessageContents = (string)param;
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _BarCodeReadyCommand;
            }
        }

        private ICommand _AddParentCommand;

        /// <summary>
        /// Opens a popup for creating a new parent module. The popup view model is resolved from
        /// the Unity container and handed to whoever subscribes to OpenPopupWindow.
        /// </summary>
        public ICommand AddParentCommand
        {
            get
            {
                if (_AddParentCommand == null)
                {
                    _AddParentCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            PackageGroupPopupViewModel viewModel = _Container.Resolve<PackageGroupPopupViewModel>();
                            // The popup receives the same Images collection instance rather than a
                            // copy, so changes made through the popup to that collection are
                            // visible here.
                            viewModel.Images = Images;
                            viewModel.ModuleEditing = new ParentModule();
                            // CatalogPath is passed along so the popup works with the same module
                            // catalogue as this view model.
                            viewModel.CatalogPath = _CatalogPath;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _AddParentCommand;
            }
        }
        public bool FocusShellVersion
        {
            get
            {
                return _FocusShellVersion;
            }
            set
            {
                _FocusShellVersion = value;
                OnPropertyChanged("FocusShellVersion");
            }
        }

        public bool FocusShellFile
        {
            get
            {
                return _FocusShellFile;
            }
            set
            {
                _FocusShellFile = value;
                OnPropertyChanged("FocusShellFile");
            }
        }

        public bool FocusFileVersion
        {
            get
            {
                return _FocusFileVersion;
            }
            set
            {
                _FocusFileVersion = value;
                OnPropertyChanged("FocusFileVersion");
            }
        }


        /// <summary>
        /// Resets the package entry form to a new Package stamped with the current local time. The
        /// focus flag is toggled around the reset to return focus to the shell file field.
        /// </summary>
        private void ClearAddPackage()
        {
            FocusShellFile = false;
            CurrentPackage = new Package();
            // PublishDate defaults to the moment the form is cleared, not the moment the package
            // is saved.
            CurrentPackage.PublishDate = DateTime.Now;
            FocusShellFile = true;
        }
        public bool VersionsVisible
        {
            get
            {
                return _VersionsVisible;
            }
            set
            {
                _VersionsVisible = value;
                OnPropertyChanged("VersionsVisible");
            }
        }

        /// <summary>
        /// The package being entered for the selected module. ClearAddPackage replaces it each time
        /// the selection changes.
        /// </summary>
        public Package CurrentPackage
        {
            get
            {
                return _CurrentPackage;
            }
            set
            {
                _CurrentPackage = value;
                OnPropertyChanged("CurrentPackage");
            }
        }

        /// <summary>
        /// The seed item bound to the seed editor. It may be null until GenerateSEEDIDCommand or
        /// ClearSeedItem creates one.
        /// </summary>
        public SEEDItem CurrentSeedItem
        {
            get
            {
                return _CurrentSeedItem;
            }
            set
            {
                _CurrentSeedItem = value;
                OnPropertyChanged("CurrentSeedItem");
            }
        }

        public PackageItem CurrentImportPackage
        {
            get
            {
                return _CurrentImportPackage;
            }
            set
            {
                _CurrentImportPackage = value;
                OnPropertyChanged("CurrentImportPackage");
            }
        }

        private ICommand _DeletePackageCommand;

        /// <summary>
        /// Deletes a version group from the selected module, saves the repository and reloads it,
        /// then reselects the same module. SelectedRepositoryItem must be set.
        /// </summary>
        public ICommand DeletePackageCommand
        {
            get
            {
                if (_DeletePackageCommand == null)
                {
                    _DeletePackageCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            // Only an OnlinePackageGroup parameter is acted on. Any other
                            // parameter, including null, leaves everything unchanged.
                            if(param is OnlinePackageGroup)
                            {
                                SelectedRepositoryItem.Versions.Remove((OnlinePackageGroup)param);
                                // The module is held in a local before the reload, because
                                // LoadRepository may replace Repository and its items. After that,
                                // only ModuleID can identify it.
                                OnlineModule editingModule = SelectedRepositoryItem;
                                SaveRepository();
                                // Saving first means the reload reads back the list without the
                                // removed group.
                                LoadRepository();
                                // If the module is found again by ModuleID, the matching item in
                                // the reloaded list becomes selected, which also resets the
                                // package form. If no match is found, the selection stays as
                                // LoadRepository left it.
                                if(Repository.Count(k => k.ModuleID == editingModule.ModuleID) > 0)
                                {
                                    SelectedRepositoryItem = Repository.First(k => k.ModuleID == editingModule.ModuleID);
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _DeletePackageCommand;
            }
        }
        private ICommand _ClearPackageCommand;

        public ICommand ClearPackageCommand
        {
            get
            {
                if (_ClearPackageCommand == null)
                {
                    _ClearPackageCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            ClearAddPackage();
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return _ClearPackageCommand;
            }
        }
        private ICommand _DownloadCurrentRepositoryCommand;

        /// <summary>
        /// Runs DownloadModuleList against the active repository.
        /// </summary>
        public ICommand DownloadCurrentRepositoryCommand
        {
            get
            {
                if (_DownloadCurrentRepositoryCommand == null)
                {
                    _DownloadCurrentRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        DownloadModuleList(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadCurrentRepositoryCommand;
            }
        }
        private ICommand _DownloadCurrentPackageRepositoryCommand;

        /// <summary>
        /// Performs the same download as DownloadCurrentRepositoryCommand. Both commands call
        /// DownloadModuleList with _ActiveRepository.
        /// </summary>
        public ICommand DownloadCurrentPackageRepositoryCommand
        {
            get
            {
                if (_DownloadCurrentPackageRepositoryCommand == null)
                {
                    _DownloadCurrentPackageRepositoryCommand = new RelayCommand
                    (i =>
                    {
                        DownloadModuleList(_ActiveRepository);
                    },
                       i =>
                       {
                           return true;
                       }
                    );
                }

                return _DownloadCurrentPackageRepositoryCommand;
            }
        }

        /// <summary>
        /// Downloads the seed list, replaces Seeds with it and writes the seed catalogue. The
        /// status dialog stays open until the worker finishes, whether it succeeds or fails.
        /// </summary>
        private void DownloadDatabaseSeedList(IWebRepository repository)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // This GUID ties the open and close events together. The completion handler closes the
            // dialog by publishing the same JobGUID.
            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent osc = new OpenStatusEvent();
            // The dialog offers no cancel button, and no cancellation path is handled in this
            // method.
            osc.AllowCancel = false;
            osc.JobGUID = processID;
            osc.Message = "Downloading Database Seed Repository";
            osc.Title = "Downloading Database Seed Repository";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(osc);

            List<SeedItem> seedItems = new List<SeedItem>();

            // DoWork runs on a thread-pool thread and only reassigns the captured local list. An
            // exception reaches the completion handler in args.Error, which shows it and leaves
            // Seeds and the local catalogue as they were.
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                seedItems = repository.GetSeedList().OrderBy(k => k.PublishDate).ToList();
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // The dialog is closed before the error check, so it closes on both the failure
                // path and the success path.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processID
                }
                );
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                    return;
                }
                // Seeds is created here if missing and then refilled in place rather than
                // replaced, so views already bound to the collection see the new items.
                if (Seeds == null)
                {
                    Seeds = new ObservableCollection<SeedItem>();
                }
                Seeds.Clear();
                foreach (SeedItem item in seedItems)
                {
                    Seeds.Add(item);
                }
                // The catalogue file is rewritten only after a successful download, with the list
                // just loaded.
                SaveSEEDList();
            };

            bw.RunWorkerAsync();
        }
        private ObservableCollection<OnlineCoreLibraryItem> _CoreLibrary;
        /// <summary>
        /// Core library items downloaded from the repository. Setting the property raises
        /// PropertyChanged so bindings follow a replaced collection.
        /// </summary>
        public ObservableCollection<OnlineCoreLibraryItem> CoreLibrary
        {
            get
            {
                return _CoreLibrary;
            }
            set
            {
                _CoreLibrary = value;
                OnPropertyChanged("CoreLibrary");
            }

        }
        /// <summary>
        /// Downloads the core library list, sorts it by FileName, refills CoreLibrary and saves it
        /// through SaveCoreRepository. It follows the same status-dialog sequence as the seed
        /// download.
        /// </summary>
        private void DownloadCoreLibraryList(IWebRepository repository)
        {
            if (CoreLibrary == null)
            {
                CoreLibrary = new ObservableCollection<OnlineCoreLibraryItem>();
            }
            // The collection is emptied before the worker starts, so the view shows no items while
            // the download runs. After a failure it stays empty.
            CoreLibrary.Clear();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent osc = new OpenStatusEvent();
            osc.AllowCancel = false;
            osc.JobGUID = processID;
            osc.Message = "Downloading Repository";
            osc.Title = "Downloading Core Library Repository";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(osc);

            List<OnlineCoreLibraryItem> helpItems = new List<OnlineCoreLibraryItem>();

            // No catch here. An exception ends up in args.Error, which the completion handler
            // shows; the local catalogue is then not rewritten.
            bw.DoWork += delegate (object s, DoWorkEventArgs args)
           {
               helpItems = repository.GetCoreLibraryList();
           };

            bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
           {
               _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
               {
                   JobGUID = processID
               }
               );
               if (args.Error != null)
               {
                   _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                   return;
               }
               CoreLibrary.Clear();
               // Items are added in ascending FileName order. For example, "b.dll" and then
               // "a.dll" from the server appear as "a.dll", "b.dll".
               foreach (OnlineCoreLibraryItem item in helpItems.OrderBy(k => k.FileName))
               {
                   CoreLibrary.Add(item);
               }
               // Saving happens only on this success path, after CoreLibrary holds the new list.
               SaveCoreRepository();
           };

            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Downloads the image list, refills Images in FileName order and saves it through
        /// SaveImages. On failure it reloads from the local file.
        /// </summary>
        private void DownloadImageList(IWebRepository repository)
        {
            if (Images == null)
            {
                Images = new ObservableCollection<OnlineImageItem>();
            }
            // Images is cleared before the download starts, so the image list is empty while the
            // worker runs.
            Images.Clear();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent osc = new OpenStatusEvent();
            osc.AllowCancel = false;
            osc.JobGUID = processID;
            osc.Message = "Downloading Repository";
            osc.Title = "Downloading Image Repository";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(osc);

            List<OnlineImageItem> helpItems = new List<OnlineImageItem>();

            bw.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                helpItems = repository.GetImageList();
            };

            bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processID
                }
                );
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                    // After showing the error, LoadImageFile is called, as ReloadImageCommand
                    // does, rather than leaving the list as it was cleared.
                    LoadImageFile();
                    return;
                }
                // The list is cleared again because another change to Images while the worker ran
                // would otherwise leave extra items in it.
                Images.Clear();
                foreach (OnlineImageItem helpItem in helpItems.OrderBy(k => k.FileName))
                {
                    Images.Add(helpItem);
                }
                SaveImages();
            };

            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Downloads the shell list, refills Shells ordered by ShellVersion and saves it through
        /// SaveShells. It uses the same GUID-tagged status dialog sequence as the other downloads.
        /// </summary>
        private void DownloadShellList(IWebRepository repository)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent osc = new OpenStatusEvent();
            osc.AllowCancel = false;
            osc.JobGUID = processID;
            osc.Message = "Downloading Shell Repository";
            osc.Title = "Downloading Shell Repository";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(osc);

            List<ShellRepositoryItem> shellItems = new List<ShellRepositoryItem>();

            bw.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                shellItems = repository.GetShellList();
            };



            bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processID
                }
                );
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                    return;
                }
                // Shells is created only when missing. An existing collection is refilled in place
                // so existing bindings keep working.
                if (Shells == null)
                {
                    Shells = new ObservableCollection<ShellRepositoryItem>();
                }
                Shells.Clear();
                // Ordering uses the default comparer of ShellVersion's type, in ascending order.
                foreach (ShellRepositoryItem shellItem in shellItems.OrderBy(k => k.ShellVersion))
                {
                    Shells.Add(shellItem);
                }
                // Saving runs only after a successful download. On error the local shell catalogue
                // is not rewritten and Shells keeps its earlier contents.
                SaveShells();
            };

            bw.RunWorkerAsync();
        }
        #endregion
        #endregion
    }
}
