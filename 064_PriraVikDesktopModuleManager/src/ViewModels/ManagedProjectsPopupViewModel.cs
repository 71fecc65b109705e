/*
 * Backs a maximized popup that lists project files from MangedProjects, sorted by file name, and
 * lets the user add, delete or update them. The constructor stores its injected services and fills
 * Files through LoadFiles. The add and delete commands call LoadFiles again after changing
 * MangedProjects, so the list keeps matching it. The update command runs
 * MangedProjects.UpdateShellPath on a BackgroundWorker while a status dialog is shown through the
 * event aggregator, tied to the job by a new GUID and closed when the work ends. Each command is
 * built on first access and then reused.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.VisualStudioProjects;
using PriraVik.Desktop.ModuleManager.Views;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VisualStudioProjectFile = PriraVik.Client.Infrastructure.VisualStudioProjects.VisualStudioProjectFile;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    public class ManagedProjectsPopupViewModel : PopupViewModelBase, IManagedProjectsPopupViewModel
    {
        #region Declarations

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private ObservableCollection<VisualStudioProjectFile> _Files;

        #endregion

        #region Properties

        /// <summary>
        /// LoadFiles refills this same instance in place, so views see item changes through the
        /// collection's own notifications; only assigning a whole new collection raises
        /// PropertyChanged for Files.
        /// </summary>
        public ObservableCollection<VisualStudioProjectFile> Files
        {
            get { return _Files; }
            set { _Files = value; OnPropertyChanged("Files"); }
        }

        #endregion

        #region Default Constructor

        public ManagedProjectsPopupViewModel(IManagedProjectsPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Managed Projects", "Module Manager", "ManagedVisualStudioProjects", PopupWindowState.Maximized)
        {
            // Files is created before LoadFiles runs, so the list already exists when it is filled
            // and when the view first binds to it.
            Files = new ObservableCollection<VisualStudioProjectFile>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            LoadFiles();
        }

        #endregion

        #region Commands

        #region UpdateCommand

        private RelayCommand _UpdateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance; its can-execute check always returns true.
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand(param =>
                    {
                        var backgroundWorker = new System.ComponentModel.BackgroundWorker()
                        {
                            WorkerReportsProgress = true,
                            WorkerSupportsCancellation = true
                        };

                        // The same GUID goes into the open event and the later cancel event, which
                        // links the status dialog to this particular job.
                        var processID = System.Guid.NewGuid().ToString();

                        var e = new OpenStatusEvent();
                        e.AllowCancel = false;
                        e.JobGUID = processID;
                        e.Message = "Updating Projects";
                        e.Title = "Updating Projects";
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                        // DoWork runs on a thread-pool thread, so the update does not block the UI
                        // while the status dialog is shown.
                        backgroundWorker.DoWork += delegate (object s, DoWorkEventArgs args)
                        {
                            MangedProjects.UpdateShellPath();
                        };

                        // RunWorkerCompleted fires whether DoWork finished normally or threw, so
                        // the status dialog for this job is closed in both cases.
                        backgroundWorker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new Client.Infrastructure.Events.StatusCancel()
                            {
                                JobGUID = processID
                            });
                        };

                        backgroundWorker.RunWorkerAsync();

                    },
                    param => { return true; }); // End New RelayCommand
                }
                return _UpdateCommand;
            }
        }

        #endregion

        #region DeleteCommand

        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        //check if the command parameter is a VisualStudioProjectFile
                        if (param != null && param is VisualStudioProjectFile)
                        {
                            //Delete any file the user could see and have selected:
                            MangedProjects.DeleteFile((param as VisualStudioProjectFile).ProjectFilePath);
                            // Reload so the deleted entry drops out of Files and the remaining
                            // entries stay sorted by file name.
                            LoadFiles();
                        }
                    },
                    param => { return true; }); // End New RelayCommand
                }
                return _DeleteCommand;
            }
        }

        #endregion

        #region AddCommand

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {
                        string path = "";

                        // Folder the open-file dialog starts in.
                        string target = @"C:\ELBETIA MODULES\";

                        var openFile = new OpenFile();
                        openFile.Title = "Select CS Project File";
                        openFile.StartingPath = target;
                        openFile.Filter = "CS Project files (*.csproj)|*.csproj|All files (*.*)|*.*";
                        openFile.MultiSelect = false;
                        // openFile is passed by ref, and its FileSelected and SelectedFileName
                        // values are read afterward as the dialog's result.
                        _Container.Resolve<IOpenFileDialogService>().OpenFileDialog(ref openFile);

                        if (openFile.FileSelected == true)
                        {
                            if (openFile.SelectedFileName != null && openFile.SelectedFileName.Count > 0)
                            {
                                // MultiSelect is off, so only the first selected name is used.
                                path = openFile.SelectedFileName[0];
                            }
                        }

                        // Only a path that exists on disk is added, always as a Library project,
                        // and the list is then reloaded so the new entry appears in sorted order.
                        if (path != null && System.IO.File.Exists(path))
                        {
                            MangedProjects.Add(path, ProjectType.Library);
                            LoadFiles();
                        }

                    },
                   param => { return true; }); // End New RelayCommand
                }
                return _AddCommand;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Clears and refills Files in place from MangedProjects.GetProjects, ordered by FileName,
        /// so bindings to the existing collection stay valid; if the backing field is null, a new
        /// collection is made without raising PropertyChanged.
        /// </summary>
        private void LoadFiles()
        {
            if (_Files == null)
            {
                _Files = new ObservableCollection<VisualStudioProjectFile>();
            }

            _Files.Clear();

            foreach (VisualStudioProjectFile file in MangedProjects.GetProjects().OrderBy(k=> k.FileName))
            {
                _Files.Add(file);
            }
        }

        #endregion
    }
}
