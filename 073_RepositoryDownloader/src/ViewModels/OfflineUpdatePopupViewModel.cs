/*
 * Lets the user point the application at a local folder holding a repository copy and switch
 * updates to it. SelectFolderCommand accepts a folder only when Modules\ModuleCatalog.zip exists
 * under it, and that in turn enables DownloadCommand. Download rewrites the saved module catalog
 * settings so the folder is the sole, primary and default repository, announces the change, and
 * deletes cached update state. It then opens the module update popup, resolving both the event and
 * the popup by full type name. On ExitApplicationNotification, the saved online catalog provider
 * settings file is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Unity;

using RepositoryDownloader.Views;

namespace RepositoryDownloader.ViewModels
{
    public class OfflineUpdatePopupViewModel : PopupViewModelBase, IOfflineUpdatePopupViewModel
    {
        #region private properties

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IDispatcher _Dispatcher;

        /// <summary>
        /// Used to show the invalid-folder message from SelectFolderCommand.
        /// </summary>
        private IApplicationCommands _Commands;

        #endregion private properties

        #region constructors and destructors

        public OfflineUpdatePopupViewModel(IOfflineUpdatePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Offline Update", "Repository Downloader", "ForceOfflineUpdate", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // PlaceInProd runs when the application announces that it is exiting.
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(PlaceInProd);
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
        }

        #endregion constructors and destructors

        #region public commands

        private ICommand _SelectFolderCommand;
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(param =>
                    {
                        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                        var modalResult = folderBrowserDialog.ShowDialog();
                        if (modalResult == System.Windows.Forms.DialogResult.OK)
                        {
                            string Path = folderBrowserDialog.SelectedPath;
                            // An empty selection is ignored. Otherwise the folder must contain the
                            // catalog zip: choosing D:\Catalog requires
                            // D:\Catalog\Modules\ModuleCatalog.zip to exist.
                            if (String.IsNullOrEmpty(Path)) return;
                            string catalogParent = Path + @"\Modules\ModuleCatalog.zip";
                            if (File.Exists(catalogParent))
                            {
                                FolderPath = Path;
                            }
                            else
                            {
                                _Commands.DisplayMessage("Error", "Invalid Toolbox Catalog.  Can not find ModuleCatalog.zip at " + catalogParent);
                            }
                        }
                    },
                    param => true);
                }
                return _SelectFolderCommand;
            }
        }

        /// <summary>
        /// Builds a new setting item on every read, typed to FolderRepository, pointing at the
        /// current FolderPath and marked primary. Download reads it once and uses its UniqueID for
        /// both default keys.
        /// </summary>
        private PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem ModuleSettingItem
        {
            get 
            {
                var mp = FolderPath;
                var pk = typeof(FolderRepository);
                var moduleSettingItem = new PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem(_EventAggregator, _Container, pk)
                {
                    ModulePath = mp,
                    Primary = true
                };
                return moduleSettingItem; 
            }
        }

        private ICommand _DownloadCommand;
        /// <summary>
        /// Makes the selected folder the only repository and opens the update screen on it (Download).
        /// </summary>
        public ICommand DownloadCommand
        {
            get
            {
                // CanExecute depends only on FolderPath being non-empty; SelectFolderCommand sets
                // FolderPath only after finding the catalog zip.
                return _DownloadCommand ?? (_DownloadCommand = new RelayCommand(param => Download(), param => !String.IsNullOrEmpty(FolderPath)));
            }
        }

        public string FolderPath
        {
            get { return _FolderPath; }
            set
            {
                _FolderPath = value;
                OnPropertyChanged("FolderPath");
            }
        }

        string _FolderPath;

        private void Download()
        {
            var moduleSettingItem = new FolderRepository();
            string catalogParent = FolderPath + @"\Modules\ModuleCatalog.zip";
            // Checks the zip again because FolderPath is public and may have changed since
            // selection. An invalid folder throws rather than showing a message.
            if (!File.Exists(catalogParent))
            {
                throw new Exception("Invalid Toolbox repository folder `" + FolderPath + "`");
            }
            PriraVik.Client.Infrastructure.Settings.ModuleCatalogSettings d = new ModuleCatalogSettings(null, _Container);
            d.Load();

            var setting = ModuleSettingItem;

            d.Load();
            d.UpdateWithoutPrompt = true;
            d.DoNotInstallUpdates = false;
            // Module and shell lookups both default to the new folder item. The repository list is
            // replaced with just that item, so previously configured repositories are dropped from
            // the saved settings.
            d.DefaultProviderKey = setting.UniqueID;
            d.DefaultShellProviderKey = setting.UniqueID;
            var lst = new List<PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem>();
            lst.Add(setting.GetItem());
            d.Repositories = lst;
            d.Save();
            // The shell (008) owns OnlineCatalogListSavedEvent and a module cannot reference the shell,
            // so the event type is found by its name, as the update popup below is.
            var savedEvent = typeof(IEventAggregator).GetMethod("GetEvent").MakeGenericMethod(GetTypes.ReturnType("PriraVik.Desktop.Client.Events.OnlineCatalogListSavedEvent")).Invoke(_EventAggregator, null);
            ((dynamic)savedEvent).Publish("Saved online catalogs");
            //this will cause a full download of the catalog each startup which is not what you want... but you do 
            //on this screen.
            var fname = Paths.SettingsPath + "LastAutoUpdateTime.ini";
            TryDelete(fname);
            MakeItDownloadSomethingSmall();
            // Deletes only the top-level .XML files in the online catalog folder; other files and
            // subfolders stay.
            CleanFolder(Paths.OnlineCatalogPath);
            // The update popup type is found by full name through GetTypes, resolved from the
            // container, captioned with the folder and opened through OpenPopupWindow.
            var vm = "PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel";
            var tv = GetTypes.ReturnType(vm);
            var popup = (PopupViewModelBase)_Container.Resolve(tv);
            popup.Caption = "Downloading updates from: " + FolderPath;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
        }

        /// <summary>
        /// A missing folder is a no-op. The extension test ignores case through ToUpper, and
        /// subfolders are not visited.
        /// </summary>
        private void CleanFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            string[] files = Directory.GetFiles(folder);
            foreach (var file in files)
            {
                if (file.ToUpper().EndsWith(".XML")) TryDelete(file);
            }
        }
        /// <summary>
        /// Edits the local image index under the settings path, and does nothing when
        /// ImageCatalog.xml is absent. Otherwise it reads the index, removes every entry named
        /// Import.jpg and writes the list back. If reading fails, the list stays empty and an empty
        /// index is written; write failures are ignored.
        /// </summary>
        private void MakeItDownloadSomethingSmall()
        {
            string imagefolder = PriraVik.Client.Infrastructure.Paths.SettingsPath + @"\Images\";
            if (!Directory.Exists(imagefolder)) Directory.CreateDirectory(imagefolder);
            string indexFile = imagefolder + "ImageCatalog.xml";
            List<OnlineImageItem> lst = new List<OnlineImageItem>();
            if (File.Exists(indexFile))
            {
                try
                {
                    using (StreamReader fs = new StreamReader(indexFile))
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(lst.GetType());
                        lst = (List<OnlineImageItem>)serializer.Deserialize(fs);
                    }
                }
                catch (Exception exx)
                {
                }
                if (lst.Count(k => k.FileName == "Import.jpg") > 0)
                {
                    lst.RemoveAll(k => k.FileName == "Import.jpg");
                }
                try
                {
                    using (StreamWriter writer = new StreamWriter(indexFile))
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(lst.GetType());
                        serializer.Serialize(writer, lst);
                    }

                }
                catch (Exception exx)
                {
                }

            }
        }

        /// <summary>
        /// Deletes a file if it is present and ignores any failure, so callers need no checks of
        /// their own.
        /// </summary>
        private void TryDelete(string file)
        {
            try { if (File.Exists(file)) File.Delete(file); }
            catch (Exception exx) { }
        }

        /// <summary>
        /// Runs on exit and removes the saved online catalog provider settings file.
        /// </summary>
        private void PlaceInProd(string s)
        {
            var fname = Paths.SettingsPath + "Settings_OnlineCatalogProvider.XML";
            TryDelete(fname);
        }

        #endregion public commands
    }
}
