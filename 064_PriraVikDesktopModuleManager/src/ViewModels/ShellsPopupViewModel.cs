/*
 * View model for a shell manager popup that lists locally installed desktop shell versions from a
 * ShellCatalog and the versions offered by an online shell repository. It lets the user download,
 * delete or activate a shell. The catalog is the shared state: LoadLocations reloads it from disk
 * into InstalledShells and AutoUpdateShell, and deleting or toggling auto-update saves it back.
 * Each prompt and the online fetch run inside a BackgroundWorker's DoWork. Their results are
 * captured in local variables and acted on in RunWorkerCompleted. Downloads are not done here;
 * they are handed to a ShellModuleUpdatePopupViewModel published through the event aggregator.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using DownloadStatus = PriraVik.Client.Infrastructure.ModuleRepository.DownloadStatus;


namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    public class ShellsPopupViewModel : PopupViewModelBase, IShellsPopupViewModel
    {
       
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        
        /// <summary>
        /// The local catalog of installed shells. It is created in the constructor before
        /// LoadLocations runs, because the AutoUpdateShell setter called from there saves through
        /// it.
        /// </summary>
        ShellCatalog _Catalog;


        /// <summary>
        /// The base constructor starts the popup Minimized, so the online list is not fetched until
        /// the window is first restored.
        /// </summary>
        public ShellsPopupViewModel(IShellsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Shell Manager", "Module Manager", "ShellVersionManager", PriraVik.Client.Infrastructure.PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            //Load the catalog
            _Catalog = new ShellCatalog();
            // LoadLocations calls Load again, so the catalog is read twice during construction;
            // the second read is what fills the bound properties.
            _Catalog.Load();
            LoadLocations();

            // The handler is attached only after LoadLocations, so the property changes raised
            // while loading do not reach it.
            this.PropertyChanged += new PropertyChangedEventHandler(ShellsPopupViewModel_PropertyChanged);


        }

        /// <summary>
        /// Triggered on loading so that we download any needed data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ShellsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to WindowState that ends in Restored starts a fetch, and every such
            // restore starts a fresh one. Minimizing or other property changes do nothing here.
            if (e.PropertyName == "WindowState" && WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Restored)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;

                // The worker only sleeps 50 ms, so its purpose is to defer DownloadShellList until
                // RunWorkerCompleted, which BackgroundWorker raises on the starting thread's
                // synchronization context.
                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    Thread.Sleep(50);
                };

                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    DownloadShellList();
                };

                bw.RunWorkerAsync();
            }
            
        }



        /// <summary>
        /// Triggers a download of a certain shell item from the repository, or of the complete update if the user prefers
        /// </summary>
        private ICommand _DownloadShellCommand;
        public ICommand DownloadShellCommand
        {
            get
            {
                if (_DownloadShellCommand == null)
                {
                    _DownloadShellCommand = new RelayCommand(
                        param =>
                        {

                            // Any parameter that is not a ShellRepositoryItem, including null,
                            // makes the command do nothing.
                            if (param is ShellRepositoryItem)
                            {
                                ShellRepositoryItem item = (ShellRepositoryItem)param;

                                DialogBox YesNoCancel = new DialogBox();
                                YesNoCancel.Title = "Upgrade?";
                                YesNoCancel.Message = "Upgrading the Desktop Shell outside of the module update process can result in an unstable application.  Would you like to perform a complete application update instead?";

                                YesNoCancel.Buttons.Yes = true;
                                YesNoCancel.Buttons.No = true;
                                YesNoCancel.Buttons.Cancel = true;

                                //BackgroundWorker for the dialogbox
                                DialogBoxStatus result = DialogBoxStatus.None;

                                // The dialog is shown from DoWork and its answer is stored in the
                                // captured result variable. The completed handler reads that
                                // variable after the worker finishes, so the branch below always
                                // sees the user's choice.
                                BackgroundWorker bwDialog = new BackgroundWorker();
                                bwDialog.WorkerReportsProgress = true;
                                bwDialog.WorkerSupportsCancellation = false;

                                bwDialog.DoWork += delegate(object s, DoWorkEventArgs args)
                                {
                                    DialogBoxService dlg = _Container.Resolve<DialogBoxService>();
                                    result = dlg.Show(YesNoCancel);
                                };

                                bwDialog.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                                {
                                    // Yes hands off to the full update popup, and No downloads
                                    // only the chosen shell. Cancel, OK and the initial None all
                                    // leave everything unchanged.
                                    switch (result)
                                    {
                                        case DialogBoxStatus.Yes:

                                            DownloadAllUpdates();
                                            break;

                                        case DialogBoxStatus.No:
                                        
                                            //Download this shell alone
                                            DownloadShellItem(item);
                                            break;

                                        case DialogBoxStatus.Cancel:
                                            break;

                                        case DialogBoxStatus.OK:
                                            break;
                                    }

                                    

                                };

                                bwDialog.RunWorkerAsync();
                                 


                               
                                
                                
                            }
                        },
                        param => true);
                }
                return _DownloadShellCommand;
            }
            
        }

        /// <summary>
        /// Goes ahead and just downloads all and updates the application
        /// </summary>
        private void DownloadAllUpdates()
        {
            //Now we hide and trigger this dialog
            WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
            // The update popup is resolved from the container and published unconfigured. This
            // differs from DownloadShellItem, which sets Update and SingleDownloadFile first.
            ShellModuleUpdatePopupViewModel smUpdateViewModel = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(smUpdateViewModel);
        }

        
        /// <summary>
        /// Creates and downloads the shell item only
        /// </summary>
        /// <param name="item"></param>
        private void DownloadShellItem(ShellRepositoryItem item)
        {
            DownloadFile f = new DownloadFile();

            f.FileType = DownloadItemType.ModuleShell;
            f.FileName = item.FileName;
            // The target name joins the download folder, "Temp", a time stamp and the repository
            // file name. The stamp is the date digits, an underscore, then minutes, seconds and
            // five fractional-second digits with no hour. For a file named shell.zip this gives
            // DownloadPath + "Temp" + date + "_" + mmssfffff + "shell.zip".
            f.DownloadPath = PriraVik.Client.Infrastructure.Paths.DownloadPath + @"Temp" + DateTime.Now.ToString("yyyyMMdd_mmssfffff") + item.FileName;
            f.Version = item.ShellVersion;
            f.Status = DownloadStatus.ready;
            f.Name = "Toolbox Shell v" + item.ShellVersion;

            //Now we hide and trigger this dialog
            WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
            ShellModuleUpdatePopupViewModel smUpdateViewModel = _Container.Resolve<ShellModuleUpdatePopupViewModel>();

            // The resolved view model is configured before it is published, so subscribers of
            // OpenPopupWindow receive it with the single file already attached.
            smUpdateViewModel.Update = true;
            smUpdateViewModel.SingleDownloadFile = f;

            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(smUpdateViewModel);
                        
        }


        /// <summary>
        /// This lists everything that can be downloaded from the online repository for shells
        /// </summary>
        private ObservableCollection<ShellRepositoryItem> _AvailableForDownload;
        /// <summary>
        /// Filled by DownloadShellList with the repository list sorted from the newest ShellVersion
        /// down. Setting a new instance raises a change notification, while the refresh only clears
        /// and refills the existing one.
        /// </summary>
        public ObservableCollection<ShellRepositoryItem> AvailableForDownload
        {
            get
            {
                return _AvailableForDownload;
            }

            set
            {
                _AvailableForDownload = value;
                OnPropertyChanged("AvailableForDownload");
            }
            
        }

        private bool _DownloadingShellList;
        /// <summary>
        /// Set to true when the online fetch starts and back to false when it completes, so the
        /// view can show a busy state.
        /// </summary>
        public bool DownloadingShellList
        {
            get
            {
                return _DownloadingShellList;
            }
            set
            {
                _DownloadingShellList = value;
                OnPropertyChanged("DownloadingShellList");
            }
        }

        /// <summary>
        /// Triggers the deletion of a certain shell
        /// </summary>

        private ICommand _DeleteShellCommand;
        public ICommand DeleteShellCommand
        {
            get
            {
                if (_DeleteShellCommand == null)
                {
                    _DeleteShellCommand = new RelayCommand(
                        param =>
                        {

                            // The parameter is cast directly, so it must be a ShellCatalogItem.
                            // Any other type throws here, unlike the type checks in the download
                            // and activate commands.
                            ShellCatalogItem item = (ShellCatalogItem)param;

                            //Send a prompt

                            DialogBox box = new DialogBox();
                            box.Title = "Do you really want to delete?";
                            box.Message = "Deleting the shell will permanently remove it from your system.\n\n Do you wish to proceed?";
                            // A new button set is assigned so only Yes and No are offered. The
                            // other dialogs set flags on the DialogBox's existing Buttons instead.
                            box.Buttons = new DisplayedMessageButtons();
                            box.Buttons.Yes = true;
                            box.Buttons.No = true;

                            // This prompt resolves the IDialogBoxService interface through the
                            // base Container, while the other prompts resolve the concrete
                            // DialogBoxService from _Container.
                            IDialogBoxService YesNo = Container.Resolve<IDialogBoxService>();

                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            DialogBoxStatus status = DialogBoxStatus.None;



                            bw.DoWork += delegate(object s, DoWorkEventArgs args)
                            {

                                status = YesNo.Show(box);

                            };



                            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                            {

                                // Only an explicit Yes deletes; No, None or any other result
                                // leaves the shell installed.
                                if (status == DialogBoxStatus.Yes)
                                {
                                    DeleteShellItem(item);
                                }

                            };

                            bw.RunWorkerAsync();

                            
                        },
                        param => true);
                }
                return _DeleteShellCommand;
            }

        }

        /// <summary>
        /// Deletes the shell
        /// </summary>
        /// <param name="item"></param>
        private void DeleteShellItem(ShellCatalogItem item)
        {
            // The catalog entry is removed and saved before the archive file is deleted. If the
            // file delete throws, the catalog has already dropped the version, but LoadLocations
            // is skipped, so InstalledShells still lists it until the next reload.
            try
            {
                
                _Catalog.ShellVersions.Remove(item);
                _Catalog.Save();

                if (File.Exists(item.ShellCompressedFile))
                {
                    File.Delete(item.ShellCompressedFile);
                }

                //Log
                string message = "Deleted version: " + item.ShellVersion + " published on: " + item.PublishDate + " file: " + item.ShellCompressedFile;
                // The deletion is logged with High priority and event id 55; LogItem writes it
                // only when logging is enabled.
                LogItem(message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, 55);

                LoadLocations();

            }
            catch (Exception ex)
            {
                // Any failure in the steps above, whether in saving the catalog or deleting the
                // file, ends here. It is reported to the user through DisplayMessageEvent rather
                // than rethrown.
                string m = "Error deleting shell.  Please verify you have permissions to delete the installation folder.\n" + ex.Message;

                Message msg = new Message();
                msg.Title = "I/O Error";
                msg.MessageContents = m;

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }
        

        private void SaveShellLocation()
        {

        }

        /// <summary>
        /// Loads the installed shells from the catalog
        /// </summary>
        private void LoadLocations()
        {
            //Setup the observable collection
            if (InstalledShells == null)
            {
                // The collection instance is created once and then cleared and refilled on each
                // reload, so bound views follow the changes through collection notifications.
                InstalledShells = new ObservableCollection<ShellCatalogItem>();
            }

            InstalledShells.Clear();

            if (_Catalog == null)
            {
                _Catalog = new ShellCatalog();
            }

            // Reloading from disk replaces any in-memory catalog state with what was last saved.
            _Catalog.Load();

            // This assignment goes through the AutoUpdateShell setter, so every reload also writes
            // the catalog back with the value it just read.
            AutoUpdateShell = _Catalog.AutoUpdateShell;
  
            ActiveShell = _Catalog.ActiveVersion; 

            // Installed shells are shown oldest version first, the opposite of the available list,
            // which is sorted newest first.
            foreach (ShellCatalogItem item in _Catalog.ShellVersions.OrderBy(k => k.ShellVersion))
            {
                InstalledShells.Add(item);
            }

        }

        
        private ICommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        param =>
                        {
                            // Closing only minimizes the popup. The view model and its catalog
                            // stay alive, and restoring the window again triggers a new online
                            // fetch.
                            WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
                        },
                        param => true);
                }
                return _CloseCommand;
            }
        }

        private ModuleVersion _ActiveShell;
        public ModuleVersion ActiveShell
        {
            get
            {
                return _ActiveShell;
            }
            set
            {
                _ActiveShell = value;
                OnPropertyChanged("ActiveShell");
            }
        }

        /// <summary>
        /// Makes the selected shell the active one
        /// </summary>
        private ICommand _MakeActiveShellCommand;
        public ICommand MakeActiveShellCommand
        {
            get
            {
                if (_MakeActiveShellCommand == null)
                {
                    _MakeActiveShellCommand = new RelayCommand(
                        param =>
                        {
                            // Anything other than a ShellCatalogItem is ignored, so a null or
                            // mismatched selection leaves the active shell unchanged.
                            if (param is ShellCatalogItem)
                            {
                                ShellCatalogItem item = (ShellCatalogItem)param;

                                //Install the selected item using the manifest download installer
                                IInstallDownloadManifest updater = _Container.Resolve<IInstallDownloadManifest>();

                                // The manifest always uses the same fixed name in the download
                                // folder. Any previous copy is removed before a new one is
                                // written.
                                string ManifestLocation = PriraVik.Client.Infrastructure.Paths.DownloadPath + "ShellManifestUpdateActive.XML";

                                //Delete if it exists
                                if (File.Exists(ManifestLocation))
                                {
                                    File.Delete(ManifestLocation);
                                }

                                //Resolve the manifest down to a list of downloaditems
                                DownloadFile f = new DownloadFile();

                                f.FileType = DownloadItemType.ModuleShell;
                                // FileName and DownloadPath both point at the already installed
                                // local archive, so the installer is fed the local file rather
                                // than a download location.
                                f.FileName = item.ShellCompressedFile;
                                f.DownloadPath = item.ShellCompressedFile;
                                f.Version = item.ShellVersion;

                                List<DownloadFile> updateItems = new List<DownloadFile>();
                                updateItems.Add(f);
                               
                                using (StreamWriter sw = new StreamWriter(ManifestLocation))
                                {
                                    // The manifest is a serialized List<DownloadFile> holding
                                    // exactly one entry. This is the format updater.Install is
                                    // given as a path.
                                    XmlSerializer xmlserialiser = new XmlSerializer(updateItems.GetType());
                                    xmlserialiser.Serialize(sw, updateItems);
                                }

                                //Fix any issues with security by adjusting the file permissions
                                FileIOSecurity.AdjustReadWriteFile(ManifestLocation);

                                // The installer runs synchronously on the command's thread before
                                // the restart prompt is shown.
                                updater.Install(ManifestLocation);

                                RestartOnInstall();
                                
                            }
                        },
                        param => true);
                }
                return _MakeActiveShellCommand;
            }
        }

        private void RestartOnInstall()
        {
            DialogBox box = new DialogBox();
            box.Title = "Restart?";
            box.Message = "The installation of new features requires a full application restart.  Do you wish to perform this restart now?";

            // This second assignment replaces the message set just above, so the user sees only
            // the notice about the new active shell.
            box.Message = "The selection of a new active desktop shell  requires a full application restart.";
            // Only an OK button is enabled on this dialog.
            box.Buttons.Ok = true;

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            DialogBoxStatus status = DialogBoxStatus.None;

            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {

                DialogBoxService dlg = _Container.Resolve<DialogBoxService>();
                status = dlg.Show(box);

            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {

                //Exit for a mandatory upate and close
                if (status == DialogBoxStatus.Yes || status == DialogBoxStatus.Close)
                {
                    _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Now");
                }
            };

            bw.RunWorkerAsync();
        }
  

        
        /// <summary>
        /// Installed shells
        /// </summary>
        private ObservableCollection<ShellCatalogItem> _InstalledShells;
        /// <summary>
        /// Rebuilt by LoadLocations from the catalog after construction and after each successful
        /// delete.
        /// </summary>
        public ObservableCollection<ShellCatalogItem> InstalledShells
        {
            get
            {
                return _InstalledShells;
            }
            set
            {
                _InstalledShells = value;
                OnPropertyChanged("InstalledShells");
            }
        }

        private bool _AutoUpdateShell;
        /// <summary>
        /// Each assignment persists immediately. It updates the catalog flag and saves the catalog
        /// to disk, as well as notifying the view.
        /// </summary>
        public bool AutoUpdateShell
        {
            get { return _AutoUpdateShell; }
            set
            {
                _AutoUpdateShell = value;
                OnPropertyChanged("AutoUpdateShell");

                // _Catalog must be non-null whenever this setter runs, which the constructor and
                // LoadLocations ensure before assigning it.
                _Catalog.AutoUpdateShell = value;
                _Catalog.Save();
            }
        }


        /// <summary>
        /// Logging
        /// </summary>

        public bool LoggingEnabled
        {
            get
            {
                // A missing logger reports logging as disabled, so LogItem never dereferences a
                // null _Logger.
                if (_Logger == null)
                {
                    return false;
                }
                else
                {
                    return _Logger.LoggingEnabled();
                }


            }
        }



        private void LogItem
            (string message, Priority p = Priority.None, 
                            TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (LoggingEnabled)
            {
                // Every entry is written under the "Shell" category, using the given priority,
                // event id and trace type.
                _Logger.Log(message, "Shell", p, id, e);
            }

        }

        //This grabs the list of shells available online
        private void DownloadShellList()
        {
            // The busy flag is raised on the calling thread before the worker starts, so the view
            // can show progress at once.
            DownloadingShellList = true;

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;

            List<ShellRepositoryItem> items = new List<ShellRepositoryItem>();
            // The repository is resolved on the calling thread; only GetShellList itself runs
            // inside DoWork.
            IWebRepository onlineCatalog = ActiveModuleRepository.GetShellRepository(_Container);
            
            //GO get the items
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                // If GetShellList throws, BackgroundWorker passes the exception to args.Error,
                // which is not read. The items list then stays at its initial empty value, and the
                // available list ends up empty.
                items = onlineCatalog.GetShellList();
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                if (AvailableForDownload == null)
                {
                    AvailableForDownload = new ObservableCollection<ShellRepositoryItem>();
                }

                // The existing collection is cleared and refilled rather than replaced, so a bound
                // list keeps the same instance across refreshes.
                AvailableForDownload.Clear();

                foreach (ShellRepositoryItem item in items.OrderByDescending(k => k.ShellVersion))
                {
                    AvailableForDownload.Add(item);
                }


                // The flag is cleared only after the list has been refilled, so the busy state
                // lasts until the new items are in place.
                DownloadingShellList = false;


            };

            bw.RunWorkerAsync();
        }
    }
}
