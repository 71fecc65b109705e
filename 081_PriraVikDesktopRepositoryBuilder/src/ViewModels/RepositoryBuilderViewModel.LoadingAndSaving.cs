/*
 * Loads the repository's XML catalogs (modules, packages, shells, seeds, help files, images) from
 * the chosen folder into observable collections for binding. It also exposes commands that edit,
 * remove or retire catalog entries, and writes each catalog back to disk. Every load method
 * replaces its collection with a new one rather than clearing the old one. Every remove command
 * saves its catalog in the same step, so the file on disk matches the collection. Packages are
 * added to the current group either at once or after a Yes/No confirmation. A zipped package
 * archive is unpacked to a temporary folder and read into a PackageItem, and EULA files are copied
 * into the EULA library.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.RepositoryBuilder.Views;
using PriraVik.Desktop.RepositoryBuilder.Models;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using System.ComponentModel;
using System.Windows.Input;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Models;
using System.IO.Compression;
using System.Reflection;
using Renci.SshNet;
using EulaItem = PriraVik.Client.Infrastructure.ModuleRepository.EulaItem;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {



        #region private methods

        /// <summary>
        /// Asks the resolved folder-dialog service for a folder and returns its path. If the user
        /// cancels, it returns an empty string, never null, so callers must treat "" as "nothing
        /// chosen".
        /// </summary>
        private string SetPath(string title = "Select Repository Folder")
        {
            string infoFile = "";

            var openFolderDialog = new OpenFolder { Title = title, CreateFolderAllowed = true, RootFolder = Environment.SpecialFolder.MyComputer };
            var dialog = _Container.Resolve<IOpenFolderDialogService>();
            // The service fills in the same OpenFolder instance passed by ref, and FolderSelected
            // and SelectedFolder are read from it afterwards.
            dialog.GetSelectedFolder(ref openFolderDialog);

            if (openFolderDialog.FolderSelected)
            {
                infoFile = openFolderDialog.SelectedFolder;
            }

            return infoFile;

        }

        /// <summary>
        /// Rebuilds Repository from the module catalog under _Path and selects its first module so
        /// the editor has something to show.
        /// </summary>
        private void LoadRepository()
        {
            var r = CatalogHelper.LoadRepository(_Path);
            // A new collection is assigned instead of clearing the old one, so bindings see a
            // single property change rather than one event per removed item.
            Repository = new ObservableCollection<OnlineModule>();
            foreach (var m in r)
            {
                Repository.Add(m);
            }
            // With an empty catalog, SelectedRepositoryItem is not touched and keeps whatever
            // value it had before the reload.
            if (Repository.Count > 0)
            {
                SelectedRepositoryItem = Repository[0];
            }

        }

        /// <summary>
        /// Rebuilds Packages from the package catalog under _Path; unlike LoadRepository it sets no
        /// selection.
        /// </summary>
        private void LoadPackages()
        {
            var r = CatalogHelper.LoadPackages(_Path);
            Packages = new ObservableCollection<OnlinePackageRepositoryItem>();
            foreach (var m in r)
            {
                Packages.Add(m);
            }

        }

        /// <summary>
        /// Replaces Shells with the entries of the shell catalog, ordered by ShellVersion. Any
        /// exception is swallowed, so a missing or unreadable file leaves an empty collection
        /// rather than stopping the load.
        /// </summary>
        void LoadShells()
        {
            try
            {


                Shells = new ObservableCollection<ShellRepositoryItem>();

                if (System.IO.File.Exists(_ShellCatalogPath))
                {
                    var mc = new List<ShellRepositoryItem>();
                    // mc exists only to supply the List<ShellRepositoryItem> type to
                    // XmlSerializer; the deserialized list comes back as a separate object.
                    var sr = new XmlSerializer(mc.GetType());

                    using (var reader = new StreamReader(_ShellCatalogPath))
                    {
                        var Unsorted = (List<ShellRepositoryItem>)sr.Deserialize(reader);
                        // OrderBy is lazy, so the sort runs inside the foreach, while the reader
                        // is still open and within the try.
                        var sorted = Unsorted.OrderBy(k => k.ShellVersion);
                        foreach (var s in sorted)
                            Shells.Add(s);
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }

        /// <summary>
        /// Same pattern as LoadShells for the seed catalog, ordered by PublishDate. Errors are
        /// swallowed and leave Seeds empty or partly filled.
        /// </summary>
        void LoadSEEDs()
        {
            try
            {



                Seeds = new ObservableCollection<SeedItem>();

                if (System.IO.File.Exists(_SEEDCatalogPath))
                {
                    var mc = new List<SeedItem>();
                    var sr = new XmlSerializer(mc.GetType());

                    using (var reader = new StreamReader(_SEEDCatalogPath))
                    {
                        mc = (List<SeedItem>)sr.Deserialize(reader);
                        var sorted = mc.OrderBy(k => k.PublishDate);
                        foreach (var s in sorted)
                            Seeds.Add(s);

                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }


        /// <summary>
        /// Replaces Help with the help catalog entries, ordered by Version. Only deserialization
        /// and sorting are inside the try; an exception thrown while opening the StreamReader is
        /// not caught here and reaches the caller.
        /// </summary>
        void LoadHelpFile()
        {

            Help = new ObservableCollection<OnlineHelpItem>();

            if (System.IO.File.Exists(_HelpFileCatalogPath))
            {
                var mc = new List<OnlineHelpItem>();
                var sr = new XmlSerializer(mc.GetType());

                using (var reader = new StreamReader(_HelpFileCatalogPath))
                {
                    try
                    {
                        var Unsorted = (List<OnlineHelpItem>)sr.Deserialize(reader);
                        var sorted = Unsorted.OrderBy(k => k.Version);
                        foreach (var s in sorted)
                            Help.Add(s);
                    }
                    catch (Exception e)
                    {
                        //ignore for now..  expected to crash between updates when XML element changes.
                    }
                }
            }
        }

        /// <summary>
        /// Replaces Images with the image catalog entries, ordered by FileName. As in LoadHelpFile,
        /// only the deserialize-and-add step is guarded.
        /// </summary>
        void LoadImageFile()
        {

            Images = new ObservableCollection<OnlineImageItem>();

            if (System.IO.File.Exists(_ImageFileCatalogPath))
            {
                var mc = new List<OnlineImageItem>();
                var sr = new XmlSerializer(mc.GetType());

                using (var reader = new StreamReader(_ImageFileCatalogPath))
                {
                    try
                    {
                        var Unsorted = (List<OnlineImageItem>)sr.Deserialize(reader);
                        var sorted = Unsorted.OrderBy(k => k.FileName);
                        foreach (var img in sorted)
                        {
                            // Entries with a null, empty or whitespace-only Description are
                            // dropped. For example, a Description of "  " trims to "" and the
                            // image is not listed.
                            if (img.Description != null && img.Description.Trim() != "")
                                Images.Add(img);
                        }
                    }                        
                    catch (Exception e)
                    {

                    }
                }

            }


        }
        #endregion

        #region commands

        /// <summary>
        /// Copies the selected catalog image into a new ImageItem that the editor binds to through
        /// CurrentImageItem, then asks the view to focus the image path field. The catalog entry
        /// itself is not changed until the edited item is saved elsewhere.
        /// </summary>
        public ICommand EditImageFileCommand
        {
            get
            {
                if (_EditImageFileCommand == null)
                {
                    _EditImageFileCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is OnlineImageItem)
                        {
                            var k = (OnlineImageItem)param;
                            //move the attributes to the editor..



                            var p = new ImageItem();
                            p.FileName = k.FileName;
                            p.ImageGUID = k.ImageGUID;
                            // PublishDate is not copied from the catalog entry; the edited item is
                            // stamped with the current time.
                            p.PublishDate = DateTime.Now;
                            p.Description = k.Description;
                            CurrentImageItem = p;
                            FocusImagePath = true;

                        }
                    },
                        (param) => { return true; }
                        );
                }


                return _EditImageFileCommand;
            }
        }


        /// <summary>
        /// Deletes the image file, removes the entry from Images and rewrites the image catalog, in
        /// that order. A missing file is skipped, so the entry can still be removed.
        /// </summary>
        public ICommand RemoveImageFileCommand
        {
            get
            {
                if (_RemoveImageFileCommand == null)
                {
                    _RemoveImageFileCommand = new RelayCommand((param) =>
                        {
                            if (param != null && param is OnlineImageItem)
                            {
                                var k = (OnlineImageItem)param;
                                // The path is built by plain concatenation, so _ImageFilePath must
                                // already end with a separator. For example, "C:\Repo\Images\" +
                                // "logo.png" gives "C:\Repo\Images\logo.png".
                                var file = _ImageFilePath + k.FileName;
                                if (File.Exists(file))
                                {
                                    File.Delete(file);
                                }
                                Images.Remove(k);
                                SaveImages();

                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }

                return _RemoveImageFileCommand;
            }
        }

        /// <summary>
        /// Unlike the image and help removals, this one removes the entry and saves the core
        /// library catalog first, then deletes the file. If File.Delete throws, the catalog has
        /// already been rewritten without the entry.
        /// </summary>
        public ICommand RemoveCoreLibraryFileCommand
        {
            get
            {
                if (_RemoveCoreLibraryFileCommand == null)
                {
                    _RemoveCoreLibraryFileCommand = new RelayCommand((param) =>
                        {
                            if (param != null && param is OnlineCoreLibraryItem)
                            {
                                var k = (OnlineCoreLibraryItem)param;
                                CoreLibrary.Remove(k);
                                SaveCoreRepository();


                                var file = _CoreLibraryPath + k.FileName;
                                if (File.Exists(file))
                                {
                                    File.Delete(file);
                                }

                            }
                        },
            (param) => { return true; });
                }

                return _RemoveCoreLibraryFileCommand;
            }
        }

        /// <summary>
        /// Toggles Retired on a core library entry and saves the catalog. The item is removed and
        /// re-inserted at the same index so the ObservableCollection raises change events and bound
        /// lists redraw the row, even if the item raises no property change of its own.
        /// </summary>
        public ICommand RetireCoreLibraryFileCommand
        {
            get
            {
                if (_RetireCoreLibraryFileCommand == null)
                {
                    _RetireCoreLibraryFileCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is OnlineCoreLibraryItem)
                        {
                            var k = (OnlineCoreLibraryItem)param;
                            // The parameter must be an item of CoreLibrary. Otherwise IndexOf
                            // returns -1 and RemoveAt(-1) throws ArgumentOutOfRangeException.
                            var idx = CoreLibrary.IndexOf(k);
                            CoreLibrary.RemoveAt(idx);
                            k.Retired = !k.Retired;
                            CoreLibrary.Insert(idx, k);
                            SaveCoreRepository();
                        }
                    },
                        (param) => { return true; });
                }

                return _RetireCoreLibraryFileCommand;
            }
        }

        /// <summary>
        /// Loads a core library entry into a fresh CurrentLibrary editor object field by field.
        /// Version is turned into its string form because the editor holds it as text.
        /// </summary>
        public ICommand EditCoreLibraryFileCommand
        {
            get
            {
                if (_EditCoreLibraryFileCommand == null)
                {
                    _EditCoreLibraryFileCommand = new RelayCommand((param) =>
                        {
                            if (param != null && param is OnlineCoreLibraryItem)
                            {
                                // Focus is first moved off the file field and then set on the name
                                // field, so the editor ends up on LibraryName.
                                FocusLibraryFile = false;
                                var k = (OnlineCoreLibraryItem)param;

                                CurrentLibrary = new CoreLibrary();
                                CurrentLibrary.FileName = k.FileName;
                                CurrentLibrary.ItemUniqueID = k.ItemUniqueID;
                                CurrentLibrary.LibraryName = k.LibraryName;
                                CurrentLibrary.LibraryUniqueID = k.LibraryUniqueID;
                                CurrentLibrary.PublishDate = k.PublishDate;
                                CurrentLibrary.Version = k.Version.ToString();
                                CurrentLibrary.SubFolder = k.SubFolder;
                                CurrentLibrary.Retired = k.Retired;
                                FocusLibraryName = true;

                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }

                return _EditCoreLibraryFileCommand;
            }
        }

        /// <summary>
        /// Same order as image removal: delete the file if present, drop the entry, rewrite the
        /// help catalog. The 'is' test already rejects null.
        /// </summary>
        public ICommand RemoveHelpFileCommand
        {
            get
            {
                if (_RemoveHelpFileCommand == null)
                {
                    _RemoveHelpFileCommand = new RelayCommand((param) =>
                        {
                            if (param is OnlineHelpItem)
                            {
                                var k = (OnlineHelpItem)param;
                                var file = _HelpFilePath + k.FileName;
                                if (File.Exists(file))
                                {
                                    File.Delete(file);
                                }
                                Help.Remove(k);
                                SaveHelp();

                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }

                return _RemoveHelpFileCommand;
            }
        }
        #endregion

        #region save methods

        /// <summary>
        /// Writes the whole Packages collection through CatalogHelper to the folder in _Path.
        /// </summary>
        private void SavePackages()
        {
            CatalogHelper.SavePackagesRepository(Packages.ToList(), _Path);
        }

        /// <summary>
        /// Deletes the old help catalog and serializes a snapshot of Help into a new file at the
        /// same path. If serialization fails partway, the old file is already gone.
        /// </summary>
        private void SaveHelp()
        {
            if (File.Exists(_HelpFileCatalogPath))
                File.Delete(_HelpFileCatalogPath);
            var mc = new List<OnlineHelpItem>();
            // The empty list only supplies the List<OnlineHelpItem> type for the serializer; the
            // same pattern is used in every save method here.
            var sr = new XmlSerializer(mc.GetType());
            using (var writer = new StreamWriter(_HelpFileCatalogPath))
            {
                sr.Serialize(writer, Help.ToList());

            }

        }

        /// <summary>
        /// Rewrites the image catalog from the current Images collection, in the same
        /// delete-then-write order as SaveHelp.
        /// </summary>
        private void SaveImages()
        {
            if (File.Exists(_ImageFileCatalogPath))
                File.Delete(_ImageFileCatalogPath);
            var mc = new List<OnlineImageItem>();

            var sr = new XmlSerializer(mc.GetType());
            using (var writer = new StreamWriter(_ImageFileCatalogPath))
            {
                sr.Serialize(writer, Images.ToList());
            }

        }

        /// <summary>
        /// Rewrites the shell catalog from the current Shells collection, in the same
        /// delete-then-write order as SaveHelp.
        /// </summary>
        private void SaveShells()
        {
            if (File.Exists(_ShellCatalogPath))
                File.Delete(_ShellCatalogPath);
            var mc = new List<ShellRepositoryItem>();
            var sr = new XmlSerializer(mc.GetType());
            using (var writer = new StreamWriter(_ShellCatalogPath))
            {
                sr.Serialize(writer, Shells.ToList());
            }

        }
        #endregion




        #region add/delete packages

        /// <summary>
        /// Adds SelectedPackage to the package group being edited. If
        /// SelectedRepositoryContainsPackage returns true, the package is added at once. Otherwise
        /// the user must first answer Yes in a confirmation dialog, and the add happens only after
        /// the dialog closes.
        /// </summary>
        public ICommand AddPackageToVersionCommand
        {
            get
            {
                if (_AddPackageToVersionCommand == null)
                {
                    _AddPackageToVersionCommand = new RelayCommand((param) =>
                        {
                            //if there are no repositories selected, break out
                            if (SelectedRepositoryItem == null)
                                return;

                            //if there are no packages selected, break out
                            if (SelectedPackage == null)
                                return;

                            //if the selected repository already has the package(by checking the uniqueID), add it immediately without the alarmist warning...
                            if (SelectedRepositoryContainsPackage(SelectedPackage))
                            {
                                AddSelectedPackage();
                                return;
                            }

                            // canAdd is captured by both worker handlers. DoWork sets it and
                            // RunWorkerCompleted reads it, and the completed event is raised only
                            // after DoWork has finished.
                            bool canAdd = false;
                            string message =
                                "Package Group `" + SelectedRepositoryItem.ModuleName + "` does not contain a copy of `" +
                                SelectedPackage.Name + " ` file `" + SelectedPackage.FileName +
                                "` are you sure you are not making a mistake which will cripple clients on update?";
                            var status = _Container.Resolve<IDialogBoxService>();
                            // The dialog is shown from the worker's DoWork handler, off the thread
                            // that ran the command. The add itself is deferred to
                            // RunWorkerCompleted, which BackgroundWorker raises on the context
                            // that called RunWorkerAsync.
                            BackgroundWorker dialogAction = new BackgroundWorker()
                            {
                                WorkerReportsProgress = true,
                                WorkerSupportsCancellation = false
                            };
                            dialogAction.DoWork += (s, args) =>
                            {
                                DialogBoxStatus ret = status.Show(new DialogBox
                                {
                                    Buttons = new DisplayedMessageButtons
                                    {
                                        Yes = true,
                                        No = true

                                    },
                                    Message = message,
                                    Title = "Are you sure....  The world might end!"
                                });



                                if (ret == DialogBoxStatus.Yes)
                                {
                                    canAdd = true;
                                }
                            };

                            dialogAction.RunWorkerCompleted += (s, args) =>
                            {
                                // AddSelectedPackage checks its selections again, because
                                // SelectedPackage or SelectedRepositoryItem may have changed while
                                // the dialog was open.
                                if (canAdd)
                                    AddSelectedPackage();
                            };
                            dialogAction.RunWorkerAsync();

                        },
                        (param) => { return true; }
                        );
                }


                return _AddPackageToVersionCommand;
            }
        }

        /// <summary>
        /// Writes LastUpdateTime.XML with today's date as the repository's last-update marker. The
        /// XML is assembled as text, so the layout here is exactly what readers of the file
        /// receive.
        /// </summary>
        private void SaveUpdateTime()
        {
            var output = "";
            output = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine;
            output += "<LastUpdateTime xmlns:xsi =\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd =\"http://www.w3.org/2001/XMLSchema\">" + Environment.NewLine;
            // The date is written with a four-digit year, then month and day, and no time part,
            // using DateTime.Now.
            output += "<UpdateDate>" + DateTime.Now.ToString("yyyy-MM-dd") + "</UpdateDate>" + Environment.NewLine;
            output += "</LastUpdateTime>";

            // Every occurrence of "Modules" in the catalog folder path is removed. For example,
            // D:\Repo\Modules\catalog.xml gives the folder D:\Repo\Modules, which becomes
            // D:\Repo\, and then D:\Repo\\LastUpdateTime.XML.
            string path = System.IO.Path.GetDirectoryName(_CatalogPath).Replace("Modules", "") + "\\LastUpdateTime.XML";

            // Collapses the doubled backslash left by the previous step, turning
            // D:\Repo\\LastUpdateTime.XML into D:\Repo\LastUpdateTime.XML.
            path = path.Replace("\\\\", "\\").Trim();
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
            System.IO.File.WriteAllText(path, output);


        }

        /// <summary>
        /// Appends SelectedPackage to CurrentPackage.Packages; SelectedRepositoryItem is only
        /// checked for null. Afterwards the selection is cleared, so repeating the command without
        /// choosing a package again does nothing.
        /// </summary>
        private void AddSelectedPackage()
        {
            if (SelectedPackage != null && SelectedRepositoryItem != null)
            {

                CurrentPackage.Packages.Add(SelectedPackage);


                //if this is the first package added to the group, set the group version to the package version
                if (CurrentPackage.Packages.Count == 1)
                {
                    // Example: if the first package added has version 3.2.1, the group's Version
                    // becomes "3.2.1". Packages added later do not change it.
                    var name = CurrentPackage.Packages[0].Version.ToString();
                    CurrentPackage.Version = name;
                }

                // Setting the property, not the field, raises PropertyChanged so the package
                // picker clears.
                SelectedPackage = null;
            }


        }



        /// <summary>
        /// Removes a package from the group being edited. No catalog is saved here, so the change
        /// stays in memory until the repository is saved.
        /// </summary>
        public ICommand DeletePackageFromVersionCommand
        {
            get
            {
                if (_DeletePackageFromVersionCommand == null)
                {
                    _DeletePackageFromVersionCommand = new RelayCommand((param) =>
                        {

                            if (param is OnlinePackageRepositoryItem)
                            {
                                var item = (OnlinePackageRepositoryItem)param;
                                CurrentPackage.Packages.Remove(item);
                            }

                        },

                        (param) => { return true; }
                        );
                }


                return _DeletePackageFromVersionCommand;
            }
        }

        #endregion



        /// <summary>
        /// Package picked for adding to the current group; AddPackageToVersionCommand and
        /// AddSelectedPackage read it, and it is reset to null after each add.
        /// </summary>
        public OnlinePackageRepositoryItem SelectedPackage
        {
            get { return _SelectedPackage; }
            set
            {
                _SelectedPackage = value;
                OnPropertyChanged("SelectedPackage");
            }
        }
        #region save repository


        /// <summary>
        /// Writes the module catalog to the folder holding _CatalogPath, then refreshes
        /// LastUpdateTime.XML, so every repository save also moves the update date.
        /// </summary>
        private void SaveRepository()
        {
            CatalogHelper.SaveRepository(Repository.ToList(), System.IO.Path.GetDirectoryName(_CatalogPath));
            SaveUpdateTime();
        }





        /// <summary>
        /// Rewrites the core library catalog from CoreLibrary, in the same delete-then-write order
        /// as SaveHelp. The retire and remove commands call it right after changing the collection.
        /// </summary>
        private void SaveCoreRepository()
        {
            if (File.Exists(_CoreLibraryCatalogPath))
                File.Delete(_CoreLibraryCatalogPath);
            var mc = new List<OnlineCoreLibraryItem>();
            var sr = new XmlSerializer(mc.GetType());
            using (var writer = new StreamWriter(_CoreLibraryCatalogPath))
            {
                sr.Serialize(writer, CoreLibrary.ToList());

            }

        }

        #endregion

        /// <summary>
        /// Turns the EULA being edited into a catalog EulaItem, copies its source file into the
        /// EULA library, then adds the item and saves. EULAs is created on first use if it is still
        /// null.
        /// </summary>
        public ICommand AddEULACommand
        {
            get
            {
                if (_AddEULACommand == null)
                {
                    _AddEULACommand = new RelayCommand((param) =>
                        {

                            if (EULAs == null)
                                EULAs = new ObservableCollection<EulaItem>();
                            // CurrentEULA.FileName is the full source path; only its file name
                            // part is kept as DownloadFileName.
                            if (File.Exists(CurrentEULA.FileName))
                            {
                                var r = new EulaItem();

                                r.DownloadFileName = Path.GetFileName(CurrentEULA.FileName);
                                r.EULAGroupID = CurrentEULA.EulaGroupingID;
                                // FilePath is stored empty; the copied file is found by
                                // DownloadFileName inside _EULALibraryPath.
                                r.FilePath = "";
                                r.PublishDate = CurrentEULA.PublishDate;
                                r.Title = CurrentEULA.Name;
                                r.UniqueEULAID = CurrentEULA.UniqueID;
                                r.Version = new ModuleVersion(CurrentEULA.Version);
                                // The library is flat and keyed by file name, so two EULAs with
                                // the same download file name share a single target path, and
                                // the later one replaces the file.
                                var newFile = _EULALibraryPath + "\\" + r.DownloadFileName;
                                try
                                {
                                    // Overwrite is allowed. Only IOException is caught and shown
                                    // to the user, and the return leaves EULAs and the catalog
                                    // unchanged; other exceptions from File.Copy are not caught
                                    // here.
                                    File.Copy(CurrentEULA.FileName, newFile, true);
                                }
                                catch (IOException ex)
                                {
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
                                    {
                                        Title = "File Error",
                                        MessageContents = "Can't copy file: " + CurrentEULA.FileName + " " + ex.Message
                                    });
                                    return;
                                }
                                EULAs.Add(r);
                                SaveEULAs();
                            }
                            else
                            {
                                var msg = new Message(){
                                        Title = "File Error",
                                        MessageContents = "Can't find file: " + CurrentEULA.FileName
                                    };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }

                        },



                        (param) => { return true; }
                        );
                }


                return _AddEULACommand;
            }
        }


        /// <summary>
        /// Unzips file into folder and returns true, or shows the error in the notification area
        /// and returns false. The size check rejects archives under 1024 bytes; for example, an
        /// 800-byte file fails with "file size is too small. 800 bytes".
        /// </summary>
        private bool DecompressFile(string file, string folder)
        {
            try
            {
                if (System.IO.File.Exists(file) == false)
                {
                    
                    throw new Exception(file + " does not exist.");
                }

                FileInfo f = new System.IO.FileInfo(file);
                if (f.Length < 1024)
                {
                    throw new Exception(file + " file size is too small. " + f.Length.ToString() + " bytes");
                }
                if (System.IO.Directory.Exists(folder) == false)
                {
                    // The target folder is created first if it does not exist;
                    // ZipFile.ExtractToDirectory throws if a file it would write already exists.
                    System.IO.Directory.CreateDirectory(folder);
                }
                System.IO.Compression.ZipFile.ExtractToDirectory(file, folder);

                return true;
            }
            catch (Exception ex)
            {
                // Every failure, including the checks above, is turned into a notification and a
                // false result, so callers only see the bool.
                var app = _Container.Resolve<IApplicationCommands>();
                app.NotificationAreaMessage("Error decompressing `"+file+"`", ex.Message);
                return false;
            }



        }

        /// <summary>
        /// Unpacks an archive into a temporary folder and reads its metadata into a new
        /// PackageItem. A settingFile.XML in the archive takes precedence over package.config.
        /// Problems are gathered into one text and thrown as a single Exception at the end;
        /// otherwise the filled PackageItem is returned.
        /// </summary>
        public PackageItem ReadPackageItem(string file)
        {

            string errormessage = "";
            PackageItem p = new PackageItem();

            // The temporary folder sits under Paths.ModulePath, and its name carries the current
            // time down to fractions of a second, so reads run at different moments extract to
            // different folders.
            var tempPath = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");
            try
            {
                var fileDateInfo = System.IO.File.GetCreationTime(file);




                bool decompressRetval = false;
                int decompressTriesRemaining = 0;
                // The counter starts at 0 and must stay below 1, so DecompressFile is called
                // exactly once.
                while (decompressRetval == false && decompressTriesRemaining < 1)
                {
                    decompressRetval = DecompressFile(file, tempPath);
                    decompressTriesRemaining++;
                }
                if (decompressRetval == false)
                {
                    throw new Exception("Error decompressing file `" + file + "`");
                }

                var notificationarea = _Container.Resolve<IApplicationCommands>();
                // Passing an empty message clears the notification area, including any error left
                // by an earlier failed decompress.
                notificationarea.NotificationAreaMessage("");

                string packageListFile = tempPath + "\\package.config";

                string packageSettingsFile = tempPath + "\\settingFile.XML";

                //there is a special case here where the module file (ModuleName.fm0) is not archived with the contents of the module, but rather the customer database.
                if (File.Exists(packageSettingsFile))
                {
                    // The settings-file branch labels the item "Non-Module: " plus its folder. It
                    // is also the only branch that stores the archive path in FileName.
                    ModuleSettingsFile mf = new ModuleSettingsFile();
                    var sr1 = new XmlSerializer(mf.GetType());
                    using (var reader = new StreamReader(packageSettingsFile))
                    {
                        mf = (ModuleSettingsFile)sr1.Deserialize(reader);
                        p.FolderName = mf.Folder;
                        p.FileName = file;
                        p.Name = "Non-Module: " + mf.Folder;
                        p.PackageID = Guid.NewGuid().ToString();
                        p.Version = mf.Version.ToString();
                        p.PublishDate = fileDateInfo;
                    }
                }
                else if (System.IO.File.Exists(packageListFile))
                {
                    var pak = new List<PriraVik.Client.Infrastructure.Modules.InstallPackage>();
                    var sr = new XmlSerializer(pak.GetType());
                    using (var reader = new StreamReader(packageListFile))
                    {
                        pak = (List<PriraVik.Client.Infrastructure.Modules.InstallPackage>)sr.Deserialize(reader);
                    }
                    // An empty package list does not throw inside the try; it only adds text to
                    // errormessage, and the final check turns that into the exception.
                    if (pak.Count == 0 || pak == null)
                    {
                        errormessage += "Error reading:  (" + file + ") package list is empty." + "\n";
                    }
                    else
                    {

                        // Name and folder default to the first entry. The last four characters of
                        // ExtractFileName are cut off, so "Orders.zip" gives "Orders"; a name
                        // shorter than four characters makes Substring throw.
                        string modname = pak[0].ModuleName;
                        string extname = pak[0].ExtractFileName.Substring(0, pak[0].ExtractFileName.Length - 4);

                        // The version comes from HighestVersion over the whole list, not from the
                        // first entry.
                        string ver = HighestVersion(pak);

                        // Each entry is checked against the three name lists, and a later match
                        // overwrites an earlier one, so the last matching entry decides the name
                        // and folder.
                        foreach (var pk in pak)
                        {

                            string fileToCheck = pk.ExtractFileName.Substring(0, pk.ExtractFileName.Length - 4);
                            if (_PELVAVIOCore.Contains(fileToCheck))
                            {
                                modname = "PELVAVIO Shipping";
                                extname = PELVAVIOCore;
                            }
                            else if (_PELVAVIOLocation.Contains(fileToCheck))
                            {
                                modname = "PELVAVIO Location Provider";
                                extname = TNTLMF;
                            }
                            else if (_PELVAVIOMigration.Contains(fileToCheck))
                            {
                                modname = "PELVAVIO Migration";
                                extname = "PELVAVIOMigration";
                            }

                        }


                        p.FolderName = extname;
                        p.Name = modname;
                        // A new GUID is made on every read, so reading the same archive twice
                        // gives two different PackageIDs.
                        p.PackageID = Guid.NewGuid().ToString();
                        p.Version = ver;
                        p.PublishDate = fileDateInfo;


                    }


                }
                else
                {
                    // Neither settingFile.XML nor package.config was found in the extracted
                    // folder, so no metadata can be read.
                    errormessage += "Error installing:  (" + file + ") package file is missing." + "\n";
                }
            }
            catch (Exception e)
            {
                // tryDeleteFolder runs only on this exception path, and any failure while deleting
                // is ignored.
                try
                {
                    //if the update will not delete, just move on, we are done here..
                    tryDeleteFolder(tempPath);
                }
                catch (Exception)
                {
                    //ignore, we are deleting a temporary folder, not an issue here.
                }


                e.Message.ToUpper();
                string sc = "Error decompressing module for import into the client.\n" + e.Message;
                // Errors whose text contains "is denied" get a longer explanation with the steps
                // to take, with the original message added after it.
                if (e.Message.Contains("is denied"))
                {
                    sc = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed." + "\n" + e.Message.ToString();
                }
                errormessage += sc + "\n\n";

            }
            // Every error path ends here, so callers receive either a filled PackageItem or one
            // Exception carrying all collected messages.
            if (errormessage.Length > 0)
            {
                throw new Exception(errormessage);
            }
            return p;







        }





    }
}
