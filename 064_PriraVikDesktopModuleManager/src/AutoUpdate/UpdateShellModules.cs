/*
 * Runs the daily automatic update of shell modules and decides whether the user is asked, reminded
 * later or made to install. Update reads the stored last-update time and retry count and skips the
 * run if the last update was under 23 hours ago. Otherwise CheckForUpdates runs the
 * retired-library, image and help updaters in order, then fetches the module download list. When
 * items are waiting, it either prompts through RunUpdate or, after too many refusals, goes
 * straight to downloadUpdates. Each outcome writes a new time and count through
 * ResetAutoUpdateFlag, which sets when the next run happens.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Services;
using PriraVik.Desktop.ModuleManager.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using IDownloadUpdates = PriraVik.Desktop.ModuleManager.Models.IDownloadUpdates;

namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public class UpdateShellModules : IAutoUpdate
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public const string spliter = "~~||~~";
        /// <summary>
        /// Loaded from the stored update flags on each Update; once it exceeds
        /// MaxNumberOfCanceledUpdate, the prompt is skipped and the update popup opens directly.
        /// </summary>
        public int RetryTimes;
        private DateTime? _LastUpdateTime = null;
        /// <summary>
        /// The comparison is strict: a stored count of 5 still prompts, while 6 or more forces the
        /// update.
        /// </summary>
        private int MaxNumberOfCanceledUpdate = 5;

        #region constructor
        public UpdateShellModules(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Reads the module catalog settings again on every access; if loading throws, it returns
        /// true, so updates then proceed without asking.
        /// </summary>
        private bool UpdateWithoutPrompt
        {
            get
            {
                try
                {
                    ModuleCatalogSettings mcs = new ModuleCatalogSettings(null, _Container);
                    mcs.Load();
                    return mcs.UpdateWithoutPrompt;
                }
                catch (Exception) { }
                return true;
            }
        }
        #endregion


        /// <summary>
        /// A null stored time makes the comparison below false, so a machine with no recorded
        /// update always goes on to check.
        /// </summary>
        void IAutoUpdate.Update()
        {
            bool retryUpdate = true;
            var ws = _Container.Resolve<IUpdateTimeStatus>();
            var updateData = ws.GetFlags();
            _LastUpdateTime = updateData.Time;
            RetryTimes = updateData.Count;

            // Inside the 23-hour window the check is skipped, but listeners are still told that
            // the auto update finished with nothing updated.
            if (_LastUpdateTime > DateTime.Now.AddHours(-23))
            {
                retryUpdate = false;
                _EventAggregator.GetEvent<AutoUpdateCompleteEvent>().Publish(new AutoUpdateCompletePayload() { Updated = false });
            }
            else
                retryUpdate = true;


            if(retryUpdate)
                CheckForUpdates(_LastUpdateTime);
        }

        #region backup
        /// <summary>
        /// Creates the backup folder on demand, so every read of this property makes sure the
        /// folder exists.
        /// </summary>
        public static string ModuleCatalogBackupPath
        {
            get
            {
                string folder = Paths.SettingsPath + "ModuleCatalogBackups\\";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        public void ModuleCatalogBackup()
        {
            if (File.Exists(Paths.ModuleCatalogPath))
            {
                // Backup names carry the time down to the second; a second backup within the same
                // second is skipped rather than overwriting the first.
                string dest = ModuleCatalogBackupPath + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ModuleCatalogFileName;
                if (File.Exists(dest))
                {
                    return;
                }
                File.Copy(Paths.ModuleCatalogPath, dest);
            }
        }
        #endregion

        public static string ModuleCatalogFileName
        {
            get
            {
                return "ModuleCatalog.XML";
            }
        }

        public static string LastLoadDate
        {
            get
            {
                return "LastLoadDate.XML";
            }
        }

        #region support
        private void UpdateNotification(string s)
        {
            //UI needs to run on dispatcher of the UI for sure...  
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var evt = this._EventAggregator.GetEvent<NotificationAreaEvent>();
                var payload = new NotificationAreaPayload { Text = s };
                evt.Publish(payload);
            }), null);
        }

        private void DisplayMessage(string mg)
        {
            //UI needs to run on dispatcher of the UI for sure...  
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { MessageContents = mg, Title = "Auto Update" });
            }), null);
        }
        #endregion

        #region check for updates update
        private void CheckForUpdates(DateTime? LastUpdate)
        {
            try
            {
                IDownloadUpdates updateServices;
                // The online catalog folder is wiped when its last download is older than the
                // server's last update time or more than 10 days old, which forces a fresh
                // download. With no stored update time, this step is skipped.
                if (LastUpdate != null)
                {
                    var lastOnlineTime = _Container.Resolve<ILastOnlineUpdateTime>().LastOnlineUpdateDate;
                    var lastDownload = CatalogLastDownloadTime.LastDownloadTime;

                    if (lastDownload < lastOnlineTime || lastDownload < DateTime.Now.AddDays(-10))
                    {
                        CleanFolder(Paths.OnlineCatalogPath);
                    }
                }
                // need to first check the retired packages  

                IUpdateCoreRetired ui = _Container.Resolve<IUpdateCoreRetired>();
                // Each of these Update methods catches and logs its own exceptions, so a failure
                // inside one does not stop the later steps. A failure to resolve one lands in the
                // catch below.
                ui.Update();

                // see about installing any updated images
                IUpdateImages upi = _Container.Resolve<IUpdateImages>();
                upi.Update();

                // see about getting any help files
                IUpdateHelp uh = _Container.Resolve<IUpdateHelp>();
                uh.Update();

                updateServices = _Container.Resolve<IDownloadUpdates>();
                updateServices.DownloadList();

                // The download time is stamped after the list is fetched and before the user is
                // asked, so the 10-day and server-time checks above count from this moment.
                CatalogLastDownloadTime.LastDownloadTime = DateTime.Now;

                if (updateServices.ItemsToDownload != null && updateServices.ItemsToDownload.Count > 0)
                {
                    if (RetryTimes > MaxNumberOfCanceledUpdate)
                    {// force update
                        downloadUpdates();
                    }
                    else
                        RunUpdate(RetryTimes);
                    
                }
                else
                {
                    _EventAggregator.GetEvent<AutoUpdateCompleteEvent>().Publish(new AutoUpdateCompletePayload() { Updated = false });
                }
            }
            catch (Exception e)
            {
                // A failed check stores a time five days back with count 2, so the next Update
                // falls outside the 23-hour window and tries again. ResetAutoUpdateFlag skips this
                // write if the flags were set within the last four minutes.
                ResetAutoUpdateFlag(DateTime.Now.AddDays(-5), 2);

                string msg = ShellModuleUpdatePopupViewModel.CommunicationErrorMessage + Environment.NewLine + Environment.NewLine + e.Message;
                Message m = new Message() { Title = "Communication Error", MessageContents=msg};
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Deletes a folder tree depth first. The first file that cannot be deleted ends that
        /// folder's file loop, and Directory.Delete then fails on the non-empty folder; all of
        /// these errors are swallowed.
        /// </summary>
        private void CleanFolder(string folder)
        {
            try
            {
                if(Directory.Exists(folder))
                {
                    string[] files = Directory.GetFiles(folder);
                    try
                    {
                        foreach (string file in files)
                        {
                            File.Delete(file);
                        }
                    }
                    catch (Exception)
                    { }

                    string[] folders = Directory.GetDirectories(folder);
                    foreach (string f in folders)
                    {
                        CleanFolder(f);
                    }
                    Directory.Delete(folder);
                }
            }
            catch (Exception)
            { }
        }

        private void RunUpdate(int i=0)
        {

            DialogBox db = new DialogBox()
            {
                Title = "Update Now?",
                Message = "Updates are available.  Would you like to download and install now?"
            };

            db.Buttons.Yes = true;
            db.Buttons.No = true;
            DialogBoxStatus status = DialogBoxStatus.None;


            // The settings read and the prompt run on a worker thread. RunWorkerCompleted acts on
            // the status value that both lambdas capture.
            BackgroundWorker bw = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bw.DoWork += (s, args) =>
            {
                if (UpdateWithoutPrompt)
                    status = DialogBoxStatus.Yes;
                else
                {
                    var dbs = _Container.Resolve<DialogBoxService>();
                    status = dbs.Show(db);
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                if (status == DialogBoxStatus.Yes)
                {
                    i = 0;
                    downloadUpdates();
                }
                else
                {
                    // The count doubles on each refusal, and r is what the message reports as
                    // remaining. Starting from a stored count of 1: a refusal gives 2 and r 3, the
                    // next gives 4 and r 1, then 8 and r 0. A stored 8 exceeds 5, so the next
                    // check forces the update.
                    i = i + i;
                    int r = MaxNumberOfCanceledUpdate - i;
                    if (r < 0)
                        r = 0;

                    Message m = new Message() { Title = "Update Canceled", MessageContents = "You have opted to not install updates at this time.  Updates will automatically install in " + r.ToString() + " times." };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                    // A time four minutes ahead falls inside the 23-hour window, so the user is
                    // asked again only after roughly 23 hours.
                    ResetAutoUpdateFlag(DateTime.Now.AddMinutes(4), i);
                }

            };
            bw.RunWorkerAsync();
        }

        #region purging backup file list 

        /// <summary>
        /// Keeps the three newest backup files by creation time and deletes the rest; a file that
        /// cannot be deleted is skipped.
        /// </summary>
        private void PurgeModuleCatalogBackup()
        {
            try
            {
                List<KeyValuePair<string, FileInfo>> files = new List<KeyValuePair<string, FileInfo>>();
                foreach (string s in Directory.GetFiles(ModuleCatalogBackupPath))
                {
                    files.Add(new KeyValuePair<string, FileInfo>(s, new FileInfo(s)));
                }
                files = files.OrderByDescending(k => k.Value.CreationTime).ToList();

                int BackupsToKeep = 3;
                if (files.Count > BackupsToKeep)
                {
                    for (int i = BackupsToKeep; i < files.Count; i++)
                    {
                        try
                        {
                            File.Delete(files[i].Key);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        /// <summary>
        /// Backs up the catalog and trims old backups before the popup opens. On the UI dispatcher,
        /// it shows the popup and resets the flags to now with a count of 1, since 0 is raised to
        /// 1, which puts the next run about a day away.
        /// </summary>
        private void downloadUpdates()
        {

            ModuleCatalogBackup();
            PurgeModuleCatalogBackup();
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var msFM = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(msFM);
                ResetAutoUpdateFlag(null, 0);
            }), null);
        }

        /// <summary>
        /// A null time means now, and a count below 1 is raised to 1. Nothing is written while the
        /// stored LastUpdate is within the last four minutes, so of two resets in that window only
        /// the first takes effect.
        /// </summary>
        private void ResetAutoUpdateFlag(DateTime? d, int tries)
        {
            try
            {
                if (d == null)
                    d = DateTime.Now;

                if (tries < 1)
                    tries = 1;

                var ws = _Container.Resolve<IUpdateTimeStatus>();
                if (ws.LastUpdate > DateTime.Now.AddMinutes(-4))
                {
                    _Logger.Log("Not updating tries of time as we are within 4 min window.", "Module Manager", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                    return;
                }

                ws.SetFlag(d.Value, tries);
            }
            catch (Exception)
            {
                _Logger.Log("Error updating last update time. ", "Module Manager", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 35, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical);
            }
        }
        #endregion
    }
}
