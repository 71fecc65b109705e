/*
 * Holds the bindable state of one module repository and turns its online module list into display
 * items. Load rereads the settings and, if asked, the online module list on a BackgroundWorker. On
 * completion it makes each OnlineModule a ModuleItem, works out its installed state from the local
 * ModuleCatalog and the other configured repositories, renames it for grouping, filters it by
 * CoreFeatures and publishes the sorted list. UI-facing changes go through the application
 * dispatcher, and DefaultRepository and TotalRepositoryCount, set by the caller, steer the
 * installed-state rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Modules;
using System.ComponentModel;
using System.Windows;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class RepositoryModules : BaseModel
    {
        #region INotifyPropertyChanged Implementation
        private double _VerticalPosition = 0;
        public double VerticalPosition
        {
            get { return _VerticalPosition; }
            // Each setter raises the change for its own property by taking the running accessor's
            // name, for example set_VerticalPosition, and dropping its first four characters, the
            // set_ prefix. This pattern only gives the property name when used inside a setter.
            set { _VerticalPosition = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        private DateTime _OnlineLastLoadDate;
        public DateTime OnlineLastLoadDate
        {
            get { return _OnlineLastLoadDate; }
            set { _OnlineLastLoadDate = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        private List<ModuleItem> _FeaturesModules;
        public List<ModuleItem> FeaturesModules
        {
            get { return _FeaturesModules; }
            set 
            { 
                _FeaturesModules = value;
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
                // FeaturesModules drives DisplayWait, so every assignment, including the null set
                // at the start of Load, also tells bindings to reread DisplayWait.
                UpdateDisplayWait();
            }
        }


        public bool DisplayWait
        {
            // True while the feature list is null or empty, which covers both a load in progress
            // and a repository that yielded no matching modules.
            get { if (this._FeaturesModules == null || this._FeaturesModules.Count < 1) { return true; } return false; }
        }

        private void UpdateDisplayWait()
        {
            OnPropertyChanged("DisplayWait");
        }

        private bool _CoreFeatures = false;
        public bool CoreFeatures
        {
            get { return _CoreFeatures; }
            set { _CoreFeatures = value; 
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        private int _TotalRepositoryCount;
        public int TotalRepositoryCount
        {
            get { return _TotalRepositoryCount; }
            set { _TotalRepositoryCount = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        private bool _Loaded = false;
        public bool Loaded
        {
            get { return _Loaded; }
            set { _Loaded = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));}
        }

        private ModuleRepositorySettingItem _Settings;
        public ModuleRepositorySettingItem Settings
        {
            private set { _Settings = value;}
            get { return _Settings; }
        }

        private IWebRepository _Repository;
        public IWebRepository Repository
        {
            get { return _Repository; }
            private set { _Repository = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));}
        }

        private List<OnlineModule> _Modules;
        /// <summary>
        /// These are the raw online modules. Load replaces them only when downloading; otherwise it
        /// re-sorts and reuses what an earlier load left, or the empty list set in the constructor.
        /// </summary>
        public List<OnlineModule> Modules
        {
            get { return _Modules; }
            set { _Modules = value; OnPropertyChanged("Modules"); }
        }


        private bool _DefaultRepository = false;
        public bool DefaultRepository
        {
            get { return _DefaultRepository; }
            set { _DefaultRepository = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));}
        }

        private bool _LoadingInProgress = false;
        public bool LoadingInProgress
        {
            get { return _LoadingInProgress; }
            set { _LoadingInProgress = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));}
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));}
        }


        /// <summary>
        /// Returns the literal BAD when the settings entry or the repository service is missing,
        /// and otherwise the settings' UniqueID. RepositoryPath follows the same rule, and
        /// OnlineRepositories compares RepositoryPath when dropping duplicates and choosing the
        /// default.
        /// </summary>
        public string RepositoryID
        {
            get
            {
                if (_Settings == null || _Repository == null)
                {
                    return "BAD";
                }
                else
                {
                    return _Settings.UniqueID;
                }
            }
        }

        public string RepositoryPath
        {
            get
            {
                if (_Settings == null || _Repository == null)
                {
                    return "BAD";
                }
                else
                {
                    return _Settings.ShellPath;
                }
            }
        }

        public string RepositoryType
        {
            get
            {
                if (_Repository == null)
                {
                    return "BAD";
                }
                else
                {
                    return Repository.RepositoryName;
                }
            }
        }
        #endregion


        #region constructor and private properties
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        /// <summary>
        /// Settings and repository are stored straight into their fields, while the other values go
        /// through their setters and raise change notifications. Name falls back to Unknown when
        /// the repository, the settings or a non-blank description is missing. DefaultRepository
        /// and TotalRepositoryCount keep their initial values until the caller sets them.
        /// </summary>
        public RepositoryModules(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, ModuleRepositorySettingItem settings, IWebRepository repository, bool coreFeatures)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;

            // set what we can
            _Settings = settings;
            _Repository = repository;

            Message = "";

            Modules = new List<OnlineModule>();
            VerticalPosition = 0;
            CoreFeatures = coreFeatures;
            // This fixed initial date stays until OnlineRepositories.Get copies the service's
            // LastUpdate; Load prints it in its status message.
            OnlineLastLoadDate = new DateTime(1900, 1, 1);

            // build the module list
            FeaturesModules = new List<ModuleItem>();

            // title
            Loaded = false;
            if (_Repository == null || _Settings == null  
                || _Settings.Description == null || _Settings.Description.Trim() == "")
            {
                Name = "Unknown";
            }
            else
            {
                Name = _Settings.Description;
            }
        }

        /// <summary>
        /// True for null, empty or whitespace-only text; used to test the repository ID recorded
        /// with an installed module.
        /// </summary>
        private bool EmptyOrNull(string s)
        {
            if (s == null) { return true; }
            if (s.Trim() == "") { return true; }
            return false;
        }
        #endregion


        #region MODULE IMAGES
        /// <summary>
        /// Points each feature at a downloaded image whose GUID equals the feature's ImageID,
        /// joining Paths.ImagePath and the saved file name, then raises FeaturesModules so bindings
        /// refresh. Features without a matching saved image keep their current ImagePath.
        /// </summary>
        public void UpdateModuleImages()
        {
            if (FeaturesModules == null) { return; }


            try
            {

                // The work is queued on the UI dispatcher. The surrounding try covers only reading
                // Application.Current and queuing, so anything thrown inside the queued action
                // happens later on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // see if there are any new images.
                    //  first check for any images that have been downloaded 

                    List<OnlineImageItem> images = CatalogImages.GetSavedImages();
                    foreach (ModuleItem module in FeaturesModules)
                    {

                        if (images.Count(k => k.ImageGUID == module.ImageID) > 0)
                        {
                            OnlineImageItem image = images.First(k => k.ImageGUID == module.ImageID);
                            module.ImagePath = Paths.ImagePath + image.FileName;
                        }
                    }

                    OnPropertyChanged("FeaturesModules");

                }), null);
            }
            catch (Exception) { }
        }
        #endregion

        private void SetLoading(bool value)
        {

            // LoadingInProgress is bound to the UI, so the change is queued on the dispatcher and
            // takes effect after work already queued ahead of it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
               {
                   this.LoadingInProgress = value;
               }), null);
        }

        #region Load
        /// <summary>
        /// The download flag chooses whether the module list is fetched again from the repository.
        /// The hidden flag, used only when downloading, resets every fetched module's Hidden flag
        /// to false. The method returns as soon as the worker starts, and results arrive through
        /// the completion handler.
        /// </summary>
        public void Load(bool download, bool hidden)
        {
            
            
            try
            {
                // before we display in the UI
                UpdateDisplayWait();


                if (_Repository == null)
                {
                    // Thrown here so the catch below shows the message and clears the loading
                    // state instead of starting the worker.
                    throw new Exception("Module repository is null and items can not be downloaded.");
                }

                OnPropertyChanged("Name");

                SetLoading(true);




                Message = "";
                Loaded = false;
                if(Modules == null){ Modules = new List<OnlineModule>(); }
                // Clearing the list makes DisplayWait true, so the wait indicator shows until the
                // completion handler assigns the new list.
                FeaturesModules = null;


                // DoWork fills these locals and the completion handler reads them. The
                // BackgroundWorker runs the handler only after DoWork finishes, so the handler
                // sees the loaded settings and catalog.
                List<ModuleItem> features = new List<ModuleItem>();
                List<ModuleRepositorySettingItem> repositories = new List<ModuleRepositorySettingItem>();
                ModuleRepositorySettingItem defaultRepository = new ModuleRepositorySettingItem();
                ModuleCatalog installedModules = new ModuleCatalog();

                BackgroundWorker bw = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };
                bw.DoWork += (object s, System.ComponentModel.DoWorkEventArgs args) =>
                {
                    // retrieve all teh repositories
                    ModuleCatalogSettings settings = new ModuleCatalogSettings(null, _Container);
                    settings.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Clients);
                    repositories = settings.Repositories;
                    defaultRepository = settings.DefaultRepository;

                    // Without download, the module list from an earlier load is reused; only the
                    // settings and the installed catalog are read again.
                    if (download)
                    {
                        List<OnlineModule> modules = _Repository.GetModuleList();

                        // clear the hidden state
                        if (hidden)
                        {
                            foreach (var module in modules)
                            {
                                module.Hidden = false;
                            }
                        }

                        Modules = modules;
                    }
                   
                    // The completion handler compares each online module against this local
                    // catalog of installed modules.
                    installedModules.Load();

                    // set the order of the versions
                    foreach (OnlineModule module in Modules)
                    {
                        // Newest version first, so index zero of Versions holds the highest
                        // version.
                        module.Versions = module.Versions.OrderByDescending(k => k.Version).ToList<OnlinePackageGroup>();
                    }

                };

                bw.RunWorkerCompleted += delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
                {
                    // An exception thrown in DoWork arrives here as args.Error. The feature list
                    // is left null, so DisplayWait stays true, and the message shows the error
                    // text.
                    if (args.Error != null)
                    {
                        this.Loaded = false;
                        SetLoading(false);
                        this.Message = "Error: " + args.Error.Message;
                        return;
                    }
                    

                    // Modules are processed in name order and each becomes a ModuleItem whose name
                    // may get a prefix. Matching uses the upper-cased name, so case does not
                    // matter. The checks below run in sequence on the name as already changed.
                    foreach (OnlineModule module in Modules.OrderBy(k => k.ModuleName))
                    {
                        ModuleItem feature = new ModuleItem(module);

                        // rename the features so they sort correctly
                        switch (feature.ModuleName.ToUpper())
                        {
                            case "ADDRESS CHECKER":
                            case "LOCATOR":
                            case "PRIRAVIK LOCATOR":
                            case "TRACKING":
                            case "RATES AND TRANSIT TIMES":
                                feature.ModuleName = "AAA: " + feature.ModuleName;
                                break;
                            case "SHIPPING":
                            case "PICKUPS":
                            case "PICK TICKET DESIGNER":
                            case "BATCH ADDRESS CHECKER":
                            case "HISTORY MANAGER":
                            case "INBOUND RECEIVING":
                            case "INBOUND":
                            case "INSIGHT RATER":
                            case "INSIGHT":
                            case "BULK TRACKING":
                                feature.ModuleName = "AB: " + feature.ModuleName;
                                break;
                            case "DATABASE COPY":
                            case "TOOLBOX MASS INSTALLER":
                                feature.ModuleName = "AC: " + feature.ModuleName;
                                break;
                            case "SQLLOCALDBX86":
                            case "SQLLOCALDBX64":
                            case "SQL LOCAL DB DATABASE":
                            case "SQL COMPACT DATABASE":
                                feature.ModuleName = "Installer: " + feature.ModuleName;
                                break;
                        }

                        // Example: Provider Sql becomes AE: Database Provider Sql here. The next
                        // check then fails because the name now starts with AE. After sorting, the
                        // AE prefix is dropped and a colon added, giving Database Provider: Sql.
                        if (feature.ModuleName.ToUpper().StartsWith("PROVIDER"))
                        { feature.ModuleName = "AE: Database " + feature.ModuleName; }

                        if (feature.ModuleName.ToUpper().StartsWith("DATABASE PROVIDER"))
                        { feature.ModuleName = "AE: " + feature.ModuleName; }

                        if (feature.ModuleName.ToUpper().Contains("REDISTRIBUTABLE"))
                        { feature.ModuleName = "Installer: " + feature.ModuleName; }

                        // Example: SQL LocalDB Start Stop Utility becomes AC: SQL LocalDB Start
                        // Stop, shown after sorting as Utility: SQL LocalDB Start Stop. Replace is
                        // case-sensitive, so only the exact word Utility is removed.
                        if (feature.ModuleName.ToUpper().Contains("SQL LOCALDB START STOP UTILITY"))
                        { feature.ModuleName = "AC: " + feature.ModuleName.Replace("Utility", "").Trim(); }

                        // Names starting with Scale: get ACS, which the later rename turns into a
                        // leading Utility, so Scale: Foo is shown as Utility Scale: Foo.
                        if (feature.ModuleName.ToUpper().StartsWith("SCALE:"))
                        { feature.ModuleName = "ACS: " + feature.ModuleName; }

                        // needed for downloading of latest version
                        feature.RepositoryIDUsedToDownloadModule = _Repository.RepositoryID;

                        // now see what version is installed and check it off if it is
                        if (installedModules.InstalledPackageGroups.Count(k => k.ModuleID == module.ModuleID) > 0)
                        {
                            // The Count check above guarantees a match, so installed is not null
                            // here.
                            InstalledModule installed = installedModules.InstalledPackageGroups.FirstOrDefault(k => k.ModuleID == module.ModuleID);

                            // if there is only one repository available, or this is the 
                            // default repository AND there is not value for the installed repo, mark as installed.
                            if (_TotalRepositoryCount < 2
                                || (EmptyOrNull(installed.RepositoryID) && _DefaultRepository == true))
                            {
                                if (installed.Version < module.LatestVersionNumber)
                                {
                                    feature.UpdateRequired = true;
                                }

                                feature.InstalledVersion = installed.Version.ToString();
                                feature.InstallDate = installed.InstallDate;
                                feature.PublishDate = installed.PublishDate;
                                feature.Installed = true;
                                feature.AutoUpdate = installed.AutoUpdate;
                                feature.RepositoryInstalledID = "";
                                feature.RepositoryInstalledName = "";
                            }
                            else // more then one repository, and this is not default
                            {
                                // With several repositories, the feature is marked installed only
                                // when the recorded repository is this one. Otherwise
                                // RepositoryInstalledID and RepositoryInstalledName point to the
                                // repository that holds the install.
                                feature.Installed = false;

                                // if we have an ID, see if we have a repository that matches
                                if (!EmptyOrNull(installed.RepositoryID)
                                    && repositories.Count(k => k.UniqueID == installed.RepositoryID) > 0
                                    )
                                {
                                    // if we are on the correct repository, display as installed
                                    if (installed.RepositoryID == _Repository.RepositoryID)
                                    {
                                        if (installed.Version < module.LatestVersionNumber)
                                        {
                                            feature.UpdateRequired = true;
                                        }

                                        feature.InstalledVersion = installed.Version.ToString();
                                        feature.InstallDate = installed.InstallDate;
                                        feature.PublishDate = installed.PublishDate;
                                        feature.Installed = true;
                                        feature.AutoUpdate = installed.AutoUpdate;
                                        feature.RepositoryInstalledID = installed.RepositoryID;
                                        feature.RepositoryInstalledName = "";

                                    }
                                    else // list the repository name that it is installed on
                                    {
                                        // First cannot fail here, because the Count check above
                                        // found a configured repository with this UniqueID.
                                        ModuleRepositorySettingItem item = repositories.First(k => k.UniqueID == installed.RepositoryID);
                                        feature.RepositoryInstalledID = item.UniqueID;
                                        feature.RepositoryInstalledName = "Installed using `" + item.Description + "` module repository";

                                    }
                                }
                                else // mark as not installed, but do show that it is installed on the default repo
                                {
                                    // Reached when a non-default repository sees an install with
                                    // no recorded repository ID, or when any repository sees a
                                    // recorded ID that matches no configured repository. The
                                    // install is then credited to the default repository from the
                                    // settings.
                                    feature.RepositoryInstalledID = defaultRepository.UniqueID;
                                    feature.RepositoryInstalledName = "Installed using `" + defaultRepository.Description + "` module repository";
                                }
                            }
                        }


                        // only show modules that match the core feature setting
                        if (CoreFeatures == feature.CoreModule)
                        {
                            features.Add(feature);
                        }
                    }

                    // sort by name and load
                    features = features.OrderBy(k => k.ModuleName).ToList<ModuleItem>();

                    // rename the features so they sort correctly
                    foreach(ModuleItem feature in features){
                        // Example: AC: Database Copy becomes Utility: Database Copy. The chain is
                        // else-if, so each name gets at most one replacement. ACS names fail the
                        // AC test because their third character is S.
                        if (feature.ModuleName.StartsWith("AAA:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("AAA:", "Basic: ").Trim();
                        }
                        else if (feature.ModuleName.StartsWith("AB:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("AB:", "Advanced: ").Trim();
                        }
                        else if (feature.ModuleName.StartsWith("AC:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("AC:", "Utility:").Trim();
                        }
                        else if (feature.ModuleName.StartsWith("AD:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("AD:", "").Trim();
                        }
                        else if (feature.ModuleName.StartsWith("AE:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("AE:", "").Trim();
                        }
                        else if (feature.ModuleName.StartsWith("ACS:"))
                        {
                            feature.ModuleName = feature.ModuleName.Replace("ACS:", "Utility").Trim();
                        }

                        // Runs after the AE prefix is removed, so Database Provider Sql gains its
                        // colon here.
                        if (feature.ModuleName.StartsWith("Database Provider"))
                        { feature.ModuleName = feature.ModuleName.Replace("Database Provider", "Database Provider:").Trim(); }
                    }

                    // The message, the new list and the image refresh are queued to the UI thread
                    // together. Assigning a non-empty FeaturesModules makes DisplayWait false.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Message = "Feature list last updated: " + System.DateTime.Now.ToString("MM.dd.yyyy HH:mm") + " Online updates posted: " + this.OnlineLastLoadDate.ToString("MM.dd.yyyy");
                        this.FeaturesModules = features;
                        UpdateModuleImages();

                    }), null);

                    
                    // Loaded is set directly, while LoadingInProgress goes through the dispatcher,
                    // so Loaded can change before the queued list assignment runs.
                    this.Loaded = true;
                    SetLoading(false);
                };


             
                // go
                bw.RunWorkerAsync();
               


            }
            catch (Exception ex)
            {
                // Only errors raised before the worker starts reach here; exceptions thrown inside
                // DoWork end up in the completion arguments, which the completion handler checks.
                this.Loaded = false;
                SetLoading(false);
                this.Message = "Error: " + ex.Message;
            }


        }
        #endregion
    }
}
