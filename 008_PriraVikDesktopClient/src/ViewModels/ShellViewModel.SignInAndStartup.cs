/*
 * Runs the shell's work after sign-in and backs several menu and popup commands.
 * AuthenticationCompleted is the main path. It reports a saved module load error, records the user
 * and the settings context, then starts a background worker. That worker waits for the user
 * databases to finish loading before its completion handler loads the transaction store, help
 * menu, startup checks and default start module, and then publishes
 * AuthenticationCompletedAndDatabasesLoaded. Commands are created on first access and cached in
 * backing fields. Popups and messages are never shown directly: view models and Message objects
 * are published through the event aggregator for subscribers to display.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Controls;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public partial class ShellViewModel : BaseViewModel
    {
        /// <summary>
        /// Ignores the incoming string and runs AuthenticateCommand with a null parameter.
        /// </summary>
        public void AuthenticationRequested(string s)
        {
            AuthenticateCommand.Execute(null);
        }

        /// <summary>
        /// Resolving the wizard inside the try means a missing registration lands in the catch and
        /// shows the not-installed message. Any exception thrown later, including one from Export
        /// itself, produces that same message.
        /// </summary>
        public void ExportRequested(ExportEvent ie)
        {
            try
            {
                IExportWizard wiz = _container.Resolve<IExportWizard>();
                ExportData ed = new ExportData();
                ed.GenerateColumnList = ie.GenerateExportList;
                ed.AdditionalExportFields = ie.AdditionalExportFields;
                if (ie != null)
                {
                    // Copies the payload that matches the event's object type into ItemToExport
                    // and sets the matching ExportData type. If the export type is not one of the
                    // three cases, neither value is assigned here, yet Export is still called with
                    // the export and sub-type settings.
                    switch (ie.ExportObjectType)
                    {
                        case ExportEvent.ExportTypes.DataTable:
                            ed.ItemToExport = ie.DataTableToExport;
                            ed.ItemToExportType = ExportData.ExportTypes.DataTable;
                            break;
                        case ExportEvent.ExportTypes.Object:
                            ed.ItemToExport = ie.ItemToExport;
                            ed.ItemToExportType = ExportData.ExportTypes.Object;
                            break;
                        case ExportEvent.ExportTypes.ObjectList:
                            ed.ItemToExport = ie.ItemsToExport;
                            ed.ItemToExportType = ExportData.ExportTypes.ObjectList;
                            break;
                    }

                    ed.ExportType = ie.ExportType;
                    ed.ExportTypeSubString = ie.ExportSubType;
                    wiz.Export(ed);
                }
            }
            catch (Exception ex)
            {
                Message msg = new Message();
                msg.Title = "Error";
                msg.MessageContents = "Unable to find a registered export wizard.  Please verify that the export wizard has been downloaded and installed.";
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// Rebuilds HelpMenus from every registered IHelpFile, sorted by module name. Clearing
        /// first means repeated calls do not duplicate entries. Any exception stops the build
        /// silently and leaves only the items added so far.
        /// </summary>
        private void LoadHelpMenu()
        {
            if (HelpMenus == null)
                HelpMenus = new ObservableCollection<MenuItemViewModel>();
            HelpMenus.Clear();
            try
            {
                var ss = _container.ResolveAll<IHelpFile>();
                if (ss != null)
                {
                    foreach (var c in ss.OrderBy(k => k.ModuleName))
                    {
                        MenuItemViewModel mivm = new MenuItemViewModel(null);
                        mivm.Description = c.ModuleName;
                        mivm.CommandParameter = c.HelpFileID;
                        mivm.MenuType = MenuType.HelpFile;
                        mivm.Name = c.ModuleName;
                        mivm.OpenCommand = HelpMenuCommand;
                        // Entries with an empty name are skipped, and so is the entry named "Data
                        // Translation Wizard". Every other entry carries its HelpFileID as the
                        // command parameter consumed by HelpMenuCommand.
                        if (!string.IsNullOrEmpty(mivm.Name) && mivm.Name != "Data Translation Wizard")
                            HelpMenus.Add(mivm);
                    };
                }
            }
            catch (Exception ex) { }
        }
        public ICommand HelpMenuCommand
        {
            get
            {
                if (_HelpMenuCommand == null)
                {
                    // The parameter is the HelpFileID set in LoadHelpMenu. Each click loads a
                    // fresh HelpFileCatalog. When Open returns false, a message is published
                    // instead of throwing, and a null parameter does nothing.
                    _HelpMenuCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            HelpFileCatalog hc = new HelpFileCatalog();
                            hc.Load();
                            if (!hc.Open((string)param))
                            {
                                Message msg = new Message();
                                msg.Title = "Help Error";
                                msg.MessageContents = "Help for the module is currently not downloaded.  Please try again later.";
                                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        }
                    }, param => true);
                }
                return _HelpMenuCommand;
            }
        }

        /// <summary>
        /// Adds a single Control Panel item bound to ControlPanelCommand. ConfigureMenuItems is not
        /// cleared here, so each call appends another item.
        /// </summary>
        private void LoadMenus()
        {
            #region Configuration

            MenuItemViewModel cp = new MenuItemViewModel(null);
            cp.Description = "Control Panel";
            cp.MenuType = MenuType.AutomationSettings;

            cp.Name = "Control Panel";
            cp.OpenCommand = ControlPanelCommand;
            cp.SecurityKey = "ControlPanel-DBDF-40FB-85FE-07574E30A4A7";

            #endregion


            ConfigureMenuItems.Add(cp);
        }

        /// <summary>
        /// Raises the change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool ProductCodesNeededShowMenu
        {
            get
            {
                return _ProductCodesNeededShowMenu;
            }
            set
            {
                _ProductCodesNeededShowMenu = value;
                OnPropertyChanged("ProductCodesNeededShowMenu");
            }
        }

        public ICommand DatabaseSetupMenuCommand
        {
            get
            {
                if (_DatabaseSetupMenuCommand == null)
                {
                    // Resolves a new database setup popup view model on each execution and
                    // publishes it. Subscribers of OpenPopupWindow open the window.
                    _DatabaseSetupMenuCommand = new RelayCommand(param =>
                    {
                        ClientDatabaseSetupPopupViewModel cp = _container.Resolve<ClientDatabaseSetupPopupViewModel>();
                        _eventAggregator.GetEvent<OpenPopupWindow>().Publish(cp);

                    }, param => true);
                }
                return _DatabaseSetupMenuCommand;
            }
        }

        public ICommand ProductCodesCommand
        {
            get
            {
                if (_ProductCodesCommand == null)
                {
                    // Works like the database setup command, but resolves a
                    // ProductCodePopupViewModel on each execution.
                    _ProductCodesCommand = new RelayCommand(param =>
                    {
                        ProductCodePopupViewModel cp = _container.Resolve<ProductCodePopupViewModel>();
                        _eventAggregator.GetEvent<OpenPopupWindow>().Publish(cp);

                    }, param => true);
                }
                return _ProductCodesCommand;
            }
        }

        private void AuthenticationCompleted(User u)
        {
            // When the file at Paths.ErrorLoadPath exists, its text is shown as a module load
            // error. Example: text containing "The underlying provider failed on open" matches
            // after lowercasing, so the connection advice, two line breaks and then the original
            // text form the message. The file is not removed here.
            if (File.Exists(Paths.ErrorLoadPath))
            {

                string message = File.ReadAllText(Paths.ErrorLoadPath);
                if (message.ToLower().Contains("the underlying provider failed on open"))
                {
                    string newMsg = ("Error connecting to the Toolbox core database.  Please verify that the database exists and/or you have permissions to access the database. The database connection can be modified in the Application Configuration -> Database Connection");
                    message = newMsg + Environment.NewLine + Environment.NewLine + message;
                }
                Message msg = new Message();
                msg.Title = "Module Load Error";
                msg.MessageContents = message;
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }

            // The .NET 4.8 check only runs when the resolve returns an instance.
            ICheckNETVersion checkVersion = Container.Resolve<ICheckNETVersion>();

            if (checkVersion != null)
            {
                checkVersion.CheckNETVersionFor48(Models.Constants.DownloadNET48SuggestionMessage);
            }

            LoadIntegrations();

            // AuthenticatedUser must be set before UpdatesSettingsContext, which reads its
            // UserName. Reversing these steps would store an empty user name in the settings
            // context.
            AuthenticatedUser = u;
            UserLoggedInName = u.FullName;
            FormatToday();
            LoadUserPermissions();


            UpdatesSettingsContext();

            LoadUsersDatabase();

            // DoWork polls _loadingUserDatabases every 40 ms. The completion handler therefore
            // runs only after that flag is cleared by the database loading started on the line
            // above. If the flag stays true, none of the later startup steps run.
            BackgroundWorker bwdup = new BackgroundWorker();
            bwdup.WorkerReportsProgress = true;
            bwdup.WorkerSupportsCancellation = false;
            bwdup.DoWork += (s, args) =>
            {

                while (_loadingUserDatabases == true) System.Threading.Thread.Sleep(40);
            };
            bwdup.RunWorkerCompleted += (s, args) =>
            {
                // An empty argument makes LoadTransactionStore read the saved store from settings
                // rather than reuse the cached one.
                LoadTransactionStore("");
                IPrinterSettings ps = _container.Resolve<IPrinterSettings>();
                ps.Reload();



                // Tells the quick links subscribers that the open is caused by login.
                _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.QuickLinksOpen>().Publish("login");

                LoadHelpMenu();

                CheckLauncherVersion();

                // On a machine where PELVAVIOInstalled is true, the product code, update, licence
                // and repository checks wait until Paths.NewInstallCompletePELVAVIO is also true.
                // A failure to resolve ITNTInstalled leaves skipCheck false.
                bool skipCheck = false;
                try
                {
                    if (_container.Resolve<ITNTInstalled>().PELVAVIOInstalled)
                    {
                        if (!Paths.NewInstallCompletePELVAVIO)
                        {
                            skipCheck = true;
                        }
                    }
                }
                catch (Exception x) { }

                // Product codes, automatic updates, the EULA and the repository path are checked
                // only when Paths.NewInstallComplete is true and skipCheck was not set above.
                if (Paths.NewInstallComplete && !skipCheck)
                {
                    //Check and update product codes        
                    CheckProductCodes();

                    //Start automated updates
                    StartAutoUpdate();
                    CheckEULA();
                    CheckModuleRepositoryPath();
                }



                var ssa = _container.Resolve<ISavedScriptsAndTranslationService>();

                // Published on every sign-in with the payload "shell", whether or not the checks
                // above ran.
                _eventAggregator.GetEvent<NewInstallEvent>().Publish("shell");

                ILocaleService ils = Container.Resolve<ILocaleService>();
                ils.Reload();

                // Profile defaults load before the startup menus, and both load before the default
                // start module task below.
                LoadProfileDefaults();
                LoadStartupMenus();

                // The task waits 500 ms and then sets the meter on the title. If
                // _defaultStartModuleType names a type that GetTypes can resolve, it opens that
                // view. Any exception inside the task is swallowed, so a bad module type name only
                // means no view opens.
                Task t = new Task(() => {

                    try
                    {
                        System.Threading.Thread.Sleep(500);
                        SetMeterOnTitle();
                        if (!string.IsNullOrEmpty(_defaultStartModuleType))
                        {
                            IApplicationCommands iac = _container.Resolve<IApplicationCommands>();
                            Type ty = GetTypes.ReturnType(_defaultStartModuleType);
                            // It opens beside the start-up popups, which stay until answered.
                            if (ty != null)
                                ((Services.ApplicationCommands)iac).OpenView("", ty, false);
                        }
                    }
                    catch (Exception x)
                    {
                        
                    }
                });

                t.Start();

                // Published right after the task is started, not after it finishes. Subscribers
                // can run before the default start module has opened.
                _eventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Publish("AuthCompleted.");
            };
            bwdup.RunWorkerAsync();
        }

        /// <summary>
        /// Loads the global module catalog settings and publishes an "Update Required" message when
        /// the default repository's module path equals one fixed address. Errors while loading or
        /// comparing are ignored.
        /// </summary>
        private void CheckModuleRepositoryPath()
        {
            // Returns without checking while the system clock is earlier than a fixed cut-off
            // date.
            if (DateTime.Now < new DateTime(2015, 8, 24)) return; // the first time the repository can be updated

            try
            {
                ModuleCatalogSettings mc = new ModuleCatalogSettings(null, _container);
                mc.Load(SettingsImplementationLevel.Global, "");

                PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem rsi = mc.DefaultRepository;
                if (rsi.ModulePath == "https://modules-test.example/alpha/")
                {
                    string msg = "It appears that you are running an Alpha version of PriraVik Toolbox.  Please contact your PriraVik automation professional to upgrade to the beta version.  Updates are no longer being supplied for the Alpha version of Toolbox.";
                    Message m = new Message();
                    m.Title = "Update Required";
                    m.MessageContents = msg;
                    _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }

            }
            catch (Exception x) { }
        }

        /// <summary>
        /// A missing ICheckEULA registration, or a failure in the check, is swallowed so startup
        /// continues.
        /// </summary>
        private void CheckEULA()
        {
            try
            {
                ICheckEULA c = _container.Resolve<ICheckEULA>();
                c.CheckEULAStatus();
            }
            catch (Exception x)
            { }

        }

        /// <summary>
        /// Only constructs a ShellLaunchConfiguration, and any exception from its constructor is
        /// ignored.
        /// </summary>
        private void CheckLauncherVersion()
        {
            try
            {
                ShellLaunchConfiguration slc = new ShellLaunchConfiguration();
            }
            catch (Exception x)
            {

            }
        }

        /// <summary>
        /// Opens the transaction broker popup in custom mode, preloaded with the payload's GUID and
        /// store. A null payload does nothing.
        /// </summary>
        private void EditCustomTransactionStore(TransactionStoreSavePayload p)
        {
            if (p != null)
            {
                TransactionBrokerPopupViewModel vm = Container.Resolve<TransactionBrokerPopupViewModel>();
                vm.Custom = true;
                vm.CustomID = p.GUID;
                vm.CustomStore = p.Store;
                _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }
        }

        /// <summary>
        /// Rebuilds the MappedTransactions of the shared ITransactionStore. It first finds and
        /// caches the saved TransacationStore setting file in _LoadedStore, unless asked to reuse
        /// the cache. It then copies the cached mappings into the store and overlays the current
        /// sender's mappings. Any exception is handed to LogItem with high priority.
        /// </summary>
        private void LoadTransactionStore(string s = "")
        {

            try
            {
                ITransactionStore store = _container.Resolve<ITransactionStore>();
                int count = 0;
                ISettingsContext sc = _container.Resolve<ISettingsContext>();
                ISettingsCollection i = _container.Resolve<ISettingsCollection>("TransactionBroker");
                SettingFileType sft = SettingFileType.Global;
                SettingsImplementationLevel level = SettingsImplementationLevel.Global;
                string name = "";

                // The settings read is skipped only when a store is already cached and s is
                // "sender" in any letter case. Example: s = "Sender" with _LoadedStore set gives
                // "SENDER", so the condition is false and only the copy and sender overlay run.
                // With s = "" the condition is true and the settings are read.
                if (!(_LoadedStore != null && s != null && s.ToUpper() == "SENDER"))
                {
                    if (sc == null)
                    {
                        level = SettingsImplementationLevel.Machine;
                        name = "JUNK";
                    }
                    else
                    {
                        level = sc.ImplementationLevel;
                        if (sc.ImplementationLevel == SettingsImplementationLevel.Machine)
                            name = sc.MachineName;
                        else if (sc.ImplementationLevel == SettingsImplementationLevel.User)
                            name = sc.UserName;
                    }


                    #region Single

                    // Picks the scope used to load the TransactionBroker settings collection from
                    // the settings context. Machine scope uses the context's machine name, user
                    // scope uses its user name, and global scope keeps an empty name. If no
                    // context resolves, the scope is the machine with Environment.MachineName.
                    SettingsImplementationLevel level1 = SettingsImplementationLevel.Global;
                    string name1 = "";
                    if (sc == null)
                    {
                        level1 = SettingsImplementationLevel.Machine;
                        name1 = Environment.MachineName;
                    }
                    else
                    {
                        level1 = sc.ImplementationLevel;
                        if (sc.ImplementationLevel == SettingsImplementationLevel.Machine)
                            name1 = sc.MachineName;
                        else if (sc.ImplementationLevel == SettingsImplementationLevel.User)
                            name1 = sc.UserName;
                    }

                    if (i != null)
                    {
                        i.Load(level1, name1);
                        // The setting with this fixed key holds a SettingFileType name. If several
                        // items match, the last one wins. A failed TryParse sets sft to the enum's
                        // default value rather than keeping Global.
                        foreach (SettingItem si in i.Values)
                        {
                            if (si.Key == "3A037175-22C7-4654-81A3-B58C33D17678")
                            {
                                string t = si.Value;
                                Enum.TryParse<SettingFileType>(si.Value, out sft);
                            }
                        }
                    }

                    bool isClientDatabase = false;
                    IUser user = _container.Resolve<IUser>();

                    int? databaseID = null;
                    SettingsLoadLevel lvl = SettingsLoadLevel.Any;

                    // Turns the file type into a load query. Global searches the client database
                    // at global level. Group searches at group level with the user's parent group
                    // id. Machine searches at global level outside the client database. User
                    // searches at user level with the user id. databaseID stays null when the user
                    // or group is absent.
                    switch (sft)
                    {
                        case SettingFileType.Global:
                            lvl = SettingsLoadLevel.Global;
                            isClientDatabase = true;
                            break;
                        case SettingFileType.Group:
                            isClientDatabase = false;
                            lvl = SettingsLoadLevel.Group;
                            if (user != null && user.ParentGroup != null)
                                databaseID = user.ParentGroup.GroupId;
                            break;
                        case SettingFileType.Machine:
                            isClientDatabase = false;
                            lvl = SettingsLoadLevel.Global;
                            break;
                        case SettingFileType.User:
                            isClientDatabase = false;
                            lvl = SettingsLoadLevel.User;
                            if (user != null) databaseID = user.UserId;
                            break;
                    }


                    List<SettingFile> files = (GetSettingsFile.GetFiles(_container, typeof(TransacationStore), null, false, isClientDatabase, databaseID, lvl));
                    SettingFile sett = null;
                    int? id = null;
                    ILocalSettingsPath localSetting = _container.Resolve<ILocalSettingsPath>();

                    if (files != null && files.Count > 0)
                    {

                        id = null;

                        // Keeps the last file whose save level matches the file type. Machine and
                        // User both need a user-level file, owned respectively by this machine's
                        // name or by the signed-in user's name.
                        foreach (SettingFile ff in files)
                        {
                            switch (sft)
                            {
                                case SettingFileType.Global:
                                    if (ff.UserLevel == SettingFile.SaveLevel.Client)
                                    {
                                        sett = ff;
                                        id = ff.DatabaseID;
                                    }
                                    break;
                                case SettingFileType.Group:
                                    if (ff.UserLevel == SettingFile.SaveLevel.Group)
                                    {
                                        sett = ff;
                                        id = ff.DatabaseID;
                                    }
                                    break;
                                case SettingFileType.Machine:
                                    if (ff.UserLevel == SettingFile.SaveLevel.User && ff.Owner == Environment.MachineName)
                                    {
                                        sett = ff;
                                        id = ff.DatabaseID;
                                    }
                                    break;
                                case SettingFileType.User:
                                    if (ff.UserLevel == SettingFile.SaveLevel.User && ff.Owner == user.UserName)
                                    {
                                        sett = ff;
                                        id = ff.DatabaseID;
                                    }
                                    break;
                            }
                        }
                        // When no file matches, the store is cleared but _LoadedStore keeps any
                        // earlier value. That earlier store is still copied in below.
                        if (!id.HasValue || sett == null)
                        {
                            store.MappedTransactions.Clear();
                        }
                        else
                        {
                            ISettingsFileStore sfs = _container.Resolve<ISettingsFileStore>();
                            // A null result from the file store leaves the previously cached
                            // _LoadedStore in place.
                            object o = sfs.Get<TransacationStore>(sett, null);
                            if (o != null)
                            {
                                _LoadedStore = (TransacationStore)o;
                            }
                        }
                    }
                }
                #endregion
                // Clearing before the copy keeps repeated calls from duplicating mappings.
                store.MappedTransactions.Clear();

                // GloablStoreMappings receives the loaded list itself, while MappedTransactions
                // gets new TransactionStoreMapping instances built from each entry.
                if (_LoadedStore != null && _LoadedStore.Mappings != null)
                store.GloablStoreMappings = _LoadedStore.Mappings;
                
                if (_LoadedStore != null && _LoadedStore.Mappings != null && _LoadedStore.Mappings.Count > 0)
                {
                    foreach (TransactionStoreMapping add in _LoadedStore.Mappings)
                    {
                        store.MappedTransactions.Add(new TransactionStoreMapping(add.TransactionInterfaceTypeName, add.TypeName, add.DescriptiveName));
                    }
                }


                count = store.MappedTransactions.Count;

                // The current sender's store overrides mappings by interface type name. Example:
                // the store holds IA→X, and the sender holds IA→Y and IB→Z. IA→X is removed, then
                // IA→Y and IB→Z are added, giving IA→Y and IB→Z.
                ICurrentSender ics = _container.Resolve<ICurrentSender>();
                if (ics.CurrentSender != null && ics.CurrentSender.SenderAdditionalInformation != null)
                {
                    if (ics.CurrentSender.SenderAdditionalInformation is TransacationStore)
                    {
                        TransacationStore tstore = (TransacationStore)ics.CurrentSender.SenderAdditionalInformation;
                        foreach (TransactionStoreMapping sm in tstore.Mappings)
                        {
                        if (store.MappedTransactions.Count(k => k.TransactionInterfaceTypeName == sm.TransactionInterfaceTypeName) > 0)
                        {
                            foreach (TransactionStoreMapping wtm in store.MappedTransactions.Where(k => k.TransactionInterfaceTypeName == sm.TransactionInterfaceTypeName).ToList())
                                    store.MappedTransactions.Remove(wtm);
                            }                            
                        store.MappedTransactions.Add(new TransactionStoreMapping(sm.TransactionInterfaceTypeName, sm.TypeName, sm.DescriptiveName));
                        }
                    }
                }
                count = store.MappedTransactions.Count;

            }
            catch (Exception x)
            {
                LogItem("Error loading transaction store: " + x.Message, Priority.High, 1, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Writes the signed-in user's name, or an empty string, and this machine's name into the
        /// shared ISettingsContext. LoadTransactionStore later reads this context to pick its
        /// settings level and name. Exceptions are caught and not rethrown.
        /// </summary>
        private void UpdatesSettingsContext()
        {
            try
            {
                ISettingsContext context = _container.Resolve<ISettingsContext>();
                if (AuthenticatedUser != null && AuthenticatedUser.UserName != null)
                    context.UserName = AuthenticatedUser.UserName;
                else
                    context.UserName = "";
                context.MachineName = Environment.MachineName;
            }
            catch (Exception x)
            {
                string s = x.Message.ToString() ?? "";
            }
        }

        private void LogItem(string msg, Priority priority = Priority.Low, int id = 0, TraceEventType type = TraceEventType.Information)
        {
            if (_logger != null)
            {
                if (_logger.LoggingEnabled())
                {
                }
            }
        }

        /// <summary>
        /// Opens a status dialog tied to a new job GUID, then runs Update on every registered
        /// ICodeFirstMigrateable in a background worker. The same GUID closes the dialog on
        /// completion. The collected errors are shown in one dialog only if at least one update
        /// failed.
        /// </summary>
        private void UpdateDatabaseSchema()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent openStatusWindowData = new OpenStatusEvent();
            openStatusWindowData.AllowCancel = false;
            openStatusWindowData.JobGUID = processID;
            openStatusWindowData.Message = "Updating Database Schema";
            openStatusWindowData.Title = "Updating Database";

            EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
            string err = "";
            // Each migration runs in its own try, so one failure does not stop the rest. Before
            // each update, the dialog is told the name of the assembly being updated.
            bw.DoWork += (s, args) =>
                {
                    var classList = _container.ResolveAll<ICodeFirstMigrateable>();
                    foreach(var c in classList)
                    {
                        string tn = c.GetType().Assembly.FullName;
                        try
                        {
                            // Post a message to the status dialog
                            EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { Message = "Updating: " + tn, JobGUID = openStatusWindowData.JobGUID });
                            
                            // Run the update
                            c.Update();
                        }
                        catch(Exception x)
                        {
                            // Builds one line per failure. Example: assembly A failing with "m"
                            // and inner exception "i" adds "Error updating A: m; i" followed by a
                            // newline.
                            err +=  "Error updating " + tn + ": " + x.Message;
                            if (x.InnerException != null)
                                err += "; " + x.InnerException.Message;
                            err += "\n";
                        }
                    }  
                };

            // err is written only in DoWork and read here, after the work has finished. The dialog
            // is closed by publishing StatusDialogCanceled with the same job GUID before any error
            // is shown.
            bw.RunWorkerCompleted += (s, args) =>
            {
                EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                if (err.Length > 0)
                {
                    _eventAggregator.GetEvent<DisplayErrorEvent>().Publish(new DisplayErrorPayload() { ErrorTitle = "Database Errror", DisplayDetail = true, GUID = Guid.NewGuid().ToString(), Message = err, Method = "UpdateDatabaseSchema", ModuleName = "Shell" });
                }

            };
            bw.RunWorkerAsync();
        }
    }
}
