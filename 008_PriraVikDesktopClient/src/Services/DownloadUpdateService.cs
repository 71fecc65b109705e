/*
 * Points the module catalog at one chosen HTTP update repository and starts a download of its
 * updates. It can also run the application's auto-update on a background thread. DownloadUpdates
 * is the core path: it loads the catalog settings and replaces their repository list with the
 * selected item. It then saves them, announces the save, writes the forced auto-update flags,
 * trims the local image catalog, deletes cached online catalog XML files and finally opens an
 * update popup. The beta and production entry points only pick a repository from
 * HTTPRepositoryList by exact URL match before calling it. Deletions go through TryDelete, which
 * swallows errors.
 */
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Client.Services
{
    public class DownloadUpdateService : IDownloadUpdates
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IDispatcher _Dispatcher;
        IApplicationCommands _Commands;

        /// <summary>
        /// Resolves every collaborator from the container during construction, so the container
        /// must already hold registrations for these interfaces or construction fails.
        /// </summary>
        public DownloadUpdateService(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<ILogger>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
        }

        public List<HTTPRepositoryItem> Repositories { get { return HTTPRepositoryList.Items; } }
        /// <summary>
        /// Exact, case-sensitive URL match; when no item carries this URL the property yields null,
        /// and DownloadUpdates then throws its empty-URL exception.
        /// </summary>
        public HTTPRepositoryItem BetaRepository { get { return HTTPRepositoryList.Items.FirstOrDefault(k => k.URL == "https://beta.updates.example/modules/"); } }
        public HTTPRepositoryItem ProductionRepository { get { return HTTPRepositoryList.Items.FirstOrDefault(k => k.URL == "https://updates.example/modules/"); } }

        /// <summary>
        /// Writes the forced auto-update flags, then runs IAutoUpdate.Update on a BackgroundWorker
        /// and returns at once. Any exception during setup is swallowed. An exception inside Update
        /// lands in the completed event's Error, which the empty handler ignores, so the caller
        /// gets no failure signal either way.
        /// </summary>
        public void ForceApplicationUpdateCheck()
        {
            try
            {
                AdjustSettingsBeforeStart.WriteForcedAutoUpdateFlags();
                var auto = _Container.Resolve<IAutoUpdate>();
                if (auto == null)
                {
                    throw new Exception("Auto-Update provider missing from framework.");
                }
                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    auto.Update();
                };
                bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                };
                bw.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }

        public void DownloadBetaUpdates()
        {
            DownloadUpdates(BetaRepository);
        }

        public void DownloadProductionUpdates()
        {
            DownloadUpdates(ProductionRepository);
        }

        /// <summary>
        /// A null item, or one without a URL, is rejected before any settings are touched. The
        /// steps run in a fixed order: the settings are saved and OnlineCatalogListSavedEvent is
        /// published first, then the forced flags are written, the image catalog is trimmed, cached
        /// catalog XML is deleted and the popup opens last.
        /// </summary>
        public void DownloadUpdates(HTTPRepositoryItem Selected)
        {
            if (Selected == null || String.IsNullOrEmpty(Selected.URL)) throw new Exception("Toolbox repository URL is empty.  Please select another repository.");
            var settings = new ModuleCatalogSettings(null, _Container);
            settings.Load(SettingsImplementationLevel.Default, "");
            string desc = Selected.Name;
            string it = Selected.URL;
            Type t = typeof(HTTPRepository);
            // The item is built with HTTPRepository as its provider type, and its UniqueID becomes
            // both default provider keys below.
            var RepositoryItem = new ModuleRepositorySettingItem(_EventAggregator, _Container, t);
            RepositoryItem.Description = desc;
            RepositoryItem.ModulePath = it;
            //load settings again, or else the module loader get wigged out
            settings.Load(SettingsImplementationLevel.Default, "");
            settings.UpdateWithoutPrompt = true;
            settings.DoNotInstallUpdates = false;
            settings.DefaultProviderKey = RepositoryItem.UniqueID;
            settings.DefaultShellProviderKey = RepositoryItem.UniqueID;
            // The saved repository list holds only this one entry, replacing any repositories
            // configured before.
            List<ModuleRepositorySettingItem> newmri = new List<ModuleRepositorySettingItem>();
            newmri.Add(RepositoryItem.GetItem());
            settings.Repositories = newmri;
            settings.Save(SettingsImplementationLevel.Default, "");
            _EventAggregator.GetEvent<OnlineCatalogListSavedEvent>().Publish("Saved online catalogs");
            AdjustSettingsBeforeStart.WriteForcedAutoUpdateFlags();
            MakeItDownloadSomethingSmall();
            CleanFolder(Paths.OnlineCatalogPath);
            // The popup view model is found by its full type name and resolved through the
            // container. If the item's Name is Beta, the caption reads "Downloading updates from:
            // Beta".
            string modelType = "PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel";
            Type t2 = GetTypes.ReturnType(modelType);
            var model = (PopupViewModelBase)_Container.Resolve(t2);
            model.Caption = "Downloading updates from: " + desc;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
        }

        /// <summary>
        /// Deletes files whose names end in .xml in any letter case, so catalog.Xml is removed and
        /// catalog.json stays; subfolders are not visited. If the path names an existing file
        /// rather than a folder, nothing is done.
        /// </summary>
        void CleanFolder(string folder)
        {
            if (System.IO.File.Exists(folder)) { return; }
            foreach (var v in System.IO.Directory.GetFiles(folder))
            {
                if (v.ToUpper().EndsWith(".XML"))
                    TryDelete(v);
            }
        }

        /// <summary>
        /// Loads the image catalog list from Images\ImageCatalog.xml under the settings path, drops
        /// every entry whose FileName is exactly Import.jpg, and writes the list back. When the
        /// file is absent, only the Images folder is created. If reading fails, the list stays
        /// empty and an empty list is written back; write failures are ignored.
        /// </summary>
        void MakeItDownloadSomethingSmall()
        {
            string folder = Paths.SettingsPath + "\\Images\\";
            if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
            string path = folder + "ImageCatalog.xml";
            List<OnlineImageItem> oici = new List<OnlineImageItem>();
            if (System.IO.File.Exists(path))
            {
                try
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
                    {
                        XmlSerializer xs = new XmlSerializer(oici.GetType());
                        oici = (List<OnlineImageItem>)xs.Deserialize(sr);
                    }
                }
                catch (Exception)
                {
                }

                if (oici.Count(k => k.FileName == "Import.jpg") > 0)
                {
                    oici.RemoveAll(k => k.FileName == "Import.jpg");
                }

                try
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path))
                    {
                        XmlSerializer xs = new XmlSerializer(oici.GetType());
                        xs.Serialize(sw, oici);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Best-effort delete: a missing file is skipped and any IO or permission error is
        /// swallowed, so CleanFolder goes on to the next file.
        /// </summary>
        void TryDelete(string file)
        {
            try
            {
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes the saved online catalog provider settings file if it is present; any error is
        /// swallowed by TryDelete.
        /// </summary>
        public void PlaceInProduction()
        {
            string path = Paths.SettingsPath + "Settings_OnlineCatalogProvider.XML";
            TryDelete(path);
        }
    }
}
