/*
 * Runs a diagnostic against the selected module repository from a popup. The command starts a
 * BackgroundWorker whose DoWork calls Test. Test first writes and deletes a marker file in each
 * local install path, then downloads a series of catalog files to temp files and reports their
 * sizes. Every step reports through AppendMessage, which prepends to DownloadMessage on the UI
 * dispatcher, so the newest line shows first. Each step catches its own failures and turns them
 * into text, so one bad path or download doesn't stop the rest.
 */
using ICSharpCode.SharpZipLib.Zip;
using PriraVik.Client.Adapters.ModuleService;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Globals;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Window_Components.GenericMessagePopup;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    public class TestOnlineCatalogPopupViewModel : PopupViewModelBase, ITestOnlineCatalogPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Inside a setter, GetCurrentMethod().Name is "set_DownloadMessage"; Substring(4) strips
        /// "set_" and leaves the property name for the change notification.
        /// </summary>
        public string DownloadMessage { get { return _DownloadMessage; } set { _DownloadMessage = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        private string _DownloadMessage;

        public RepositoryModules Repository { get { return _Repository; } set { _Repository = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        private RepositoryModules _Repository;

        /// <summary>
        /// Also raises ResetVisible, so bindings on that name refresh whenever the repository list
        /// is replaced.
        /// </summary>
        public List<RepositoryModules> Repositories { get { return _Repositories; } set { _Repositories = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("ResetVisible"); } }
        private List<RepositoryModules> _Repositories;

        public TestOnlineCatalogPopupViewModel(ITestOnlineCatalogPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Test Module Download", "Module Manager", "TestModuleDownload", PopupWindowState.Restored)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadModuleRepositories();
        }

        private void LoadModuleRepositories()
        {
            List<RepositoryModules> Repos = OnlineRepositories.Get(_EventAggregator, Container, _Logger, false);
            Repositories = Repos;
            // Preselects the first repository so Test has a target. With an empty list, Repository
            // stays null and Test does nothing.
            if (Repos.Count > 0) Repository = Repos[0];
        }

        public bool TestingInProgress { get { return _TestingInProgress; } set { _TestingInProgress = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }
        private bool _TestingInProgress;

        private RelayCommand _TestDownloadCommand;
        public ICommand TestDownloadCommand
        {
            get
            {
                if (_TestDownloadCommand == null)
                {
                    // The command is built once and cached, and its can-execute always returns
                    // true, so pressing it again starts a second worker alongside the first.
                    _TestDownloadCommand = new RelayCommand((param) =>
                    {
                        // Assigning DownloadMessage directly clears the previous run's log before
                        // any background messages are queued.
                        DownloadMessage = "Starting download." + Environment.NewLine;
                        TestingInProgress = true;

                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        bw.DoWork += (s, args) =>
                        {
                            try
                            {
                                // An exception escaping Test is logged as text here, so
                                // RunWorkerCompleted still fires and clears TestingInProgress.
                                Test();
                            }
                            catch (Exception ex)
                            {

                                string err = "Error:";
                                FormatException(ex, ref err);
                                AppendMessage(err);
                            }
                        };
                        // RunWorkerCompleted is raised on the thread that called RunWorkerAsync,
                        // here the UI thread, so UI state can be set directly.
                        bw.RunWorkerCompleted += (s, args) =>
                        {
                            TestingInProgress = false;
                            Message MSG = new Message();
                            MSG.Title = "Test Complete";
                            MSG.MessageContents = "Test Complete";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(MSG);
                        };

                        bw.RunWorkerAsync();
                    }, (param) => { return true; });
                }
                return _TestDownloadCommand;
            }
        }

        private void Test()
        {
            if (Repository != null)
            {
                // The repository is looked up by the selected ID, not the active one, so any
                // listed repository can be tested.
                IWebRepository OnlineRepository = ActiveModuleRepository.GetRepository(_Container, Repository.RepositoryID);

                // Write checks run before any download, so their results sit below the download
                // results in the log, which shows newest lines first.
                AttemptWrite();

                string downloadMessage = Environment.NewLine + "Resolving Module Repository..." + Environment.NewLine;
                // Each download is built from the repository's base URL plus a relative catalog
                // path, so RepositoryURL must end with a path separator.
                string downloadURL = OnlineRepository.RepositoryURL + "Help/HelpFileCatalog.XML";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);

                downloadMessage = Environment.NewLine + "Attempting Download… Please wait!  Module Catalog" + Environment.NewLine;
                downloadURL = OnlineRepository.RepositoryURL + "Modules/ModuleCatalog.ZIP";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);

                downloadMessage = Environment.NewLine + "Attempting Download… Please wait!  Image Catalog" + Environment.NewLine;
                downloadURL = OnlineRepository.RepositoryURL + "Images/ImageCatalog.XML";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);

                downloadMessage = Environment.NewLine + "Attempting Download… Please wait!  Shell Catalog" + Environment.NewLine;
                downloadURL = OnlineRepository.RepositoryURL + "Shells/Catalog.XML";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);

                downloadMessage = Environment.NewLine + "Attempting Download… Please wait!  Core Library Catalog" + Environment.NewLine;
                downloadURL = OnlineRepository.RepositoryURL + "CoreLibrary/CoreLibraryCatalog.XML";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);

                downloadMessage = Environment.NewLine + "Attempting Download… Please wait!  Help File Catalog" + Environment.NewLine;
                downloadURL = OnlineRepository.RepositoryURL + "Help/HelpFileCatalog.XML";
                AttemptDownload(downloadURL, OnlineRepository, downloadMessage);
            }
        }

        private void AttemptDownload(string downloadURL, IWebRepository OnlineRepository, string msg)
        {

            // Output for one download is gathered locally and appended as a single block, so lines
            // from different steps don't interleave.
            string downloadMessage = "";
            downloadMessage += msg;
            // GetTempFileName creates an empty file. Because of that, File.Exists below is true
            // even when nothing was written, and the size check is what shows whether data
            // arrived.
            string tempFileName = Path.GetTempFileName();
            try
            {
                var info = OnlineRepository.GetType().GetTypeInfo();

                // Finds DownloadFile methods declared on the repository's concrete type by
                // reflection, then invokes each overload whose first two parameters are strings,
                // passing the URL and the temp path.
                var methods = info.GetDeclaredMethods("DownloadFile");
                foreach (var method in methods)
                {
                    var parameters = method.GetParameters();
                    if (parameters.Length > 1 && parameters[0].ParameterType == typeof(string) && parameters[1].ParameterType == typeof(string))
                    {
                        downloadMessage += "Attempting download: " + downloadURL + Environment.NewLine + "   saving to: " + tempFileName + Environment.NewLine;
                        method.Invoke(OnlineRepository, new object[] { downloadURL, tempFileName });
                        if (File.Exists(tempFileName))
                        {
                            downloadMessage += "item catalog downloaded to: " + tempFileName + Environment.NewLine;
                            FileInfo fi = new FileInfo(tempFileName);
                            // Integer division by 1024 truncates. A file of 500 bytes gives size 0
                            // and is reported as "500b"; 2048 bytes gives "2kb"; 150 bytes falls
                            // to the "too small" branch.
                            var size = fi.Length / 1024;
                            if (size == 0 && fi.Length > 200)
                            {
                                downloadMessage += "catalog is " + fi.Length + "b" + Environment.NewLine;
                            }
                            else if (size > 0)
                            {
                                downloadMessage += "catalog is " + size + "kb" + Environment.NewLine;
                            }
                            else
                            {
                                downloadMessage += "Error: catalog is too small." + Environment.NewLine;
                            }

                        }
                        else
                        {
                            downloadMessage += "Error: catalog not downloaded." + Environment.NewLine;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Invoke wraps the download's own failure in an inner exception, and
                // FormatException adds each inner message on its own line.
                downloadMessage += "Error: Module catalog not downloaded." + Environment.NewLine;
                string err = "";
                FormatException(ex, ref err);
                downloadMessage += err + Environment.NewLine;
            }
            // The temp file is removed after success or failure, so repeated tests don't leave
            // catalogs behind.
            TryDeleteFile(tempFileName);
            AppendMessage(downloadMessage);
        }

        private void AttemptWrite()
        {
            // The timestamp in the name keeps each run's marker file distinct from earlier runs.
            string testZip = "Test" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + ".xml";

            AppendMessage("** Testing Module Path **");
            // The Paths values are concatenated directly with the file name, so each must already
            // end with a separator.
            string testFile = Paths.ModulePath + testZip;
            TryWrite(testFile);

            AppendMessage("** Testing Core Library Path **");
            testFile = Paths.CoreLibraryPath + testZip;
            TryWrite(testFile);

            AppendMessage("** Testing Database Path **");
            testFile = Paths.DatabasePath + testZip;
            TryWrite(testFile);

            AppendMessage("** Testing Download Path **");
            testFile = Paths.DownloadPath + testZip;
            TryWrite(testFile);

            AppendMessage("** Testing Shell Path **");
            testFile = Paths.ShellPath + testZip;
            TryWrite(testFile);

        }

        private void TryWrite(string file)
        {
            try
            {
                AppendMessage("Testing write of file: " + file);
                File.WriteAllText(file, "PriraVik Test");
                // Deleting right after writing proves the folder is writable and leaves nothing
                // behind. Success is reported only if both the write and the delete call return.
                TryDeleteFile(file);
                AppendMessage("   Successful attempt at writing to folder: " + Path.GetDirectoryName(file));
            }
            catch (Exception ex)
            {

                string err = "Failure writing file: " + file;
                FormatException(ex, ref err);
                AppendMessage(err);
            }
        }

        /// <summary>
        /// Delete errors are swallowed, and the "Deleting temp file" line is logged whether or not
        /// a file existed or was removed.
        /// </summary>
        private void TryDeleteFile(string s)
        {
            try
            {
                if (File.Exists(s))
                {
                    File.Delete(s);
                }
            }
            catch (Exception)
            {
            }
            AppendMessage("Deleting temp file: " + s);

        }

        /// <summary>
        /// Appends the message of the exception and each inner exception, one per line, outermost
        /// first.
        /// </summary>
        private void FormatException(Exception ex, ref string output)
        {
            if (ex != null)
            {
                output += ex.Message + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    FormatException(ex.InnerException, ref output);
                }
            }
        }

        private void AppendMessage(string m)
        {
            // BeginInvoke queues the update on the UI thread without waiting, so the background
            // worker can call this freely. Messages are applied in the order they are queued.
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                DownloadMessage = m + Environment.NewLine + DownloadMessage;
            }), null);

        }

    }
}
