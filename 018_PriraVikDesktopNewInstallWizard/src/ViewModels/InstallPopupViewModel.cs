/*
 * Drives the welcome page of the new-install wizard. The user ticks features and a database
 * option, and on install the ticked features become a list of package-group IDs published as
 * DownloadModulesEvent. Progress markers are kept as named flags through Constants.FlagExists and
 * Constants.WriteUpdateFile, and the popup closes when WindowState is set to Minimized. Turning
 * DemoMode on starts a chain of two dialogs, each shown on a BackgroundWorker: first a password
 * box, then a yes/no warning. Passing both ticks every feature and runs InstallCommand, while
 * failing either sets DemoMode back to false. ChangeSelectedScreenCommand moves between the
 * welcome and database-type pages and shows or hides the Prev and Next buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Desktop.NewInstallWizard.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    public class InstallPopupViewModel : PopupViewModelBase, IInstallPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Constructor / ComponentLoader
        /// <summary>
        /// Initializes a new instance of the InstallPopupViewModel class.
        /// </summary>
        public InstallPopupViewModel(IInstallPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                   IUserSecurityPermissions securityRegistry)
            : base(view, container, "Welcome to PriraVik Toolbox - Download Features", "New Install Wizard", "WelcomeToPriraVikToolbox",
                   PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Starts on the welcome page, where only Next is shown.
            PrevVisible = false;
            NextVisible = true;
            IsSelectedWelcome = true;

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("newinstall");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Second step of enabling demo mode, reached only after the password box in WriteDemoFlag
        /// succeeds.
        /// </summary>
        private void YesNoDemoFlag()
        {
            string ErrorMessage = "Demo mode should only be enabled on devices operated by PriraVik personnel.  Implementation of demo mode to bypass product codes on customer devices is considered falsification of company documents.  In addition web service test accounts are not available 100% of the time.  If you wish to track, rate or ship you may need to create a production account. \n\nDo you wish to enable demo mode?";
            DialogBox myMsgBox =
              new DialogBox { Title = "Demo Mode?", Message = ErrorMessage };
            myMsgBox.Buttons.Yes = true;
            myMsgBox.Buttons.No = true;
            // Cancel is the starting value, so if showing the dialog throws in DoWork, the
            // completion handler takes the branch that turns demo mode back off.
            DialogBoxStatus result = DialogBoxStatus.Cancel;
            BackgroundWorker loadThread = new BackgroundWorker();
            loadThread.WorkerReportsProgress = true;
            loadThread.WorkerSupportsCancellation = false;
            loadThread.DoWork += (s, args) =>
            {
                // The dialog service is resolved and shown inside DoWork, so the completion
                // handler below runs only after the dialog has returned.
                DialogBoxService mySVC = _Container.Resolve<DialogBoxService>();
                result = mySVC.Show(myMsgBox);

            };
            loadThread.RunWorkerCompleted += (s, args) =>
            {
                if (result == DialogBoxStatus.OK)
                {
                    if (!Constants.FlagExists("DemoMode-0b55af7d480a"))
                        Constants.WriteUpdateFile("DemoMode-0b55af7d480a");
                    // Every feature is ticked except UAT, and Reporting is left as it was.
                    // DownloadDatabase then collects 9 IDs: 3 for Rating and 1 each for Pickups,
                    // Shipping, Tracking, Locator, AddressChecker and PTD. HistoryManager adds
                    // none.
                    AddressChecker = true;
                    Tracking = true;
                    Rating = true;
                    Shipping = true;
                    HistoryManager = true;
                    Pickups = true;
                    PTD = true;
                    PriraVikLocator = true;
                    
                    // Takes the same path as the Install button: download, completion flag, then
                    // the window minimizes.
                    InstallCommand.Execute(null);
                }
                else
                {
                    // The field is written directly because the DemoMode setter would call
                    // WriteDemoFlag again. Change notification is raised by hand so the bound
                    // control shows false.
                    _DemoMode = false;
                    this.OnPropertyChanged("DemoMode");
                }
            };
            loadThread.RunWorkerAsync();

        }

        /// <summary>
        /// Runs from the DemoMode setter on every assignment. Clearing DemoMode returns here at
        /// once and undoes nothing, such as a flag already written.
        /// </summary>
        private void WriteDemoFlag()
        {
            if (!DemoMode)
                return;
            BackgroundWorker loadThread = new BackgroundWorker();
            loadThread.WorkerReportsProgress = true;
            loadThread.WorkerSupportsCancellation = false;
            bool loginStatus = false;
            // The service is resolved on the calling thread, but its Show call runs on the worker
            // thread.
            ICICPasswordBoxService portalSvc = _Container.Resolve<ICICPasswordBoxService>();
            loadThread.DoWork += (s, args) =>
            {

                loginStatus = portalSvc.Show();

            };
            loadThread.RunWorkerCompleted += (s, args) =>
            {
                // Only a true result goes on to the demo-mode warning; a false result unticks
                // DemoMode without asking anything more.
                if (loginStatus)
                {
                    YesNoDemoFlag();
                }
                else
                {
                    _DemoMode = false;
                    this.OnPropertyChanged("DemoMode");
                }
            };
            loadThread.RunWorkerAsync();
        }
        #endregion

        #region Properties

        #region Commands

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel writes the same completion flag as InstallCommand, so the flag is
                        // set even when nothing was downloaded.
                        if (!Constants.FlagExists("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD"))
                            Constants.WriteUpdateFile("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD");
                        WindowState = PopupWindowState.Minimized;
                    },
                    param => true);
                }
                return _CancelCommand;
            }
        }
        private RelayCommand _CancelCommand;


        public ICommand InstallCommand
        {
            get
            {
                if (_InstallCommand == null)
                {
                    _InstallCommand = new RelayCommand(param =>
                    {
                        // DownloadDatabase writes the completion flag before it publishes, so the
                        // check after it finds the flag in place.
                        DownloadDatabase();
                        if (!Constants.FlagExists("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD"))
                            Constants.WriteUpdateFile("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD");
                        WindowState = PopupWindowState.Minimized;
                    },
                    param => true);
                }
                return _InstallCommand;
            }
        }
        private RelayCommand _InstallCommand;

        #endregion



        #region Database

        /// <summary>
        /// Setting true starts the password-then-confirm chain. The value is stored and announced
        /// before the dialogs run, so the view shows true until a failed step resets it.
        /// </summary>
        public bool DemoMode
        {
            get { return _DemoMode; }
            set
            {
                _DemoMode = value;
                this.OnPropertyChanged("DemoMode");
                WriteDemoFlag();
            }
        }
        private bool _DemoMode;


        /// <summary>
        /// Only delegates to WriteProductCodes.
        /// </summary>
        private void WriteDemo()
        {
            WriteProductCodes();
        }

        /// <summary>
        /// Inserts one demo row per module, eight in all, each pairing a module name with its
        /// solution ID.
        /// </summary>
        private void WriteProductCodes()
        {
            //Shell
            InsertProductCode("Desktop Shell", "ATF");
            //Shipping
            InsertProductCode("Shipping", "AAB");
            //PTD
            InsertProductCode("PTD", "4CX");
            //Address Checker
            InsertProductCode("Address Checker", "AAZ");
            //Tracking
            InsertProductCode("Tracking", "AAD");
            //Rating
            InsertProductCode("Rating", "AAG");
            //Locator
            InsertProductCode("Locator", "AAF");
            //Pickups
            InsertProductCode("Pickups", "AUT");
        }

        private void InsertProductCode(string ModuleName, string ID)
        {
            // The provider is resolved on each insert. Each row gets the same fixed account
            // number, employee ID and product code, with CreateDate set to local time.
            IProductCodeProvider Repo = _Container.Resolve<IProductCodeProvider>();
            string AcctNum = "123456789";
            string EMPL = "012345";
            Repo.Insert(new ProductCodes()
            {
                AccountNumber = AcctNum,
                EmployeeID = EMPL,
                CreateDate = DateTime.Now,
                ProductCode = "DemoProductCode",
                SolutionID = ID,
                ModuleName = ModuleName
            });
        }

        #endregion

        #region Install
        /// <summary>
        /// Returns true only when the registry key exists and one of its subkeys is named exactly
        /// "12.0". For example, subkeys {"11.0", "13.0"} give false.
        /// </summary>
        private static bool LocalDBVersion12Exist()
        {
            try
            {
                var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server Local DB\\Installed Versions");
                if (key != null)
                {
                    string[] versionKeys = key.GetSubKeyNames();
                    if (versionKeys.Length != 0)
                    {
                        return versionKeys.Contains("12.0");
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any error while reading the registry, including denied access, is reported as
                // LocalDB 12 not being installed.
                return false;
            }

        }

        public bool DatabaseAlreadyConfigured
        {
            get { return _DatabaseAlreadyConfigured; }
            set
            {
                _DatabaseAlreadyConfigured = value;
                this.OnPropertyChanged("DatabaseAlreadyConfigured");
            }
        }
        /// <summary>
        /// Starts true, so an already configured database is assumed until something clears it;
        /// SetUAT does so.
        /// </summary>
        private bool _DatabaseAlreadyConfigured = true;

        public bool InstallDatabaseSQLServer
        {
            get { return _InstallDatabaseSQLServer; }
            set
            {
                _InstallDatabaseSQLServer = value;
                this.OnPropertyChanged("InstallDatabaseSQLServer");
            }
        }
        private bool _InstallDatabaseSQLServer;

        public bool InstallDatabaseSQLLocalDB
        {
            get { return _InstallDatabaseSQLLocalDB; }
            set
            {
                _InstallDatabaseSQLLocalDB = value;
                this.OnPropertyChanged("InstallDatabaseSQLLocalDB");
            }
        }
        private bool _InstallDatabaseSQLLocalDB;

        public bool InstallDatabaseSQLCompact
        {
            get { return _InstallDatabaseSQLCompact; }
            set
            {
                _InstallDatabaseSQLCompact = value;
                this.OnPropertyChanged("InstallDatabaseSQLCompact");
            }
        }
        private bool _InstallDatabaseSQLCompact;

        public bool DatabaseTypeSQLServer
        {
            get { return _SQLServer; }
            set
            {
                _SQLServer = value;
                this.OnPropertyChanged("DatabaseTypeSQLServer");
            }
        }
        private bool _SQLServer;

        public bool DatabaseTypeSQlLocalDB
        {
            get { return _DatabaseTypeSQlLocalDB; }
            set
            {
                _DatabaseTypeSQlLocalDB = value;
                this.OnPropertyChanged("DatabaseTypeSQlLocalDB");
                // Only selecting LocalDB changes the install flag. Clearing it leaves
                // InstallDatabaseSQLLocalDB as it was, and SQL Compact follows the same rule
                // below.
                if (value)
                {
                    InstallDatabaseSQLLocalDB = true;
                }
            }
        }
        private bool _DatabaseTypeSQlLocalDB;

        public bool DatabaseTypeSQLCompact
        {
            get { return _DatabaseTypeSQLCompact; }
            set
            {
                _DatabaseTypeSQLCompact = value;
                this.OnPropertyChanged("DatabaseTypeSQLCompact");
                if (value)
                {
                    InstallDatabaseSQLCompact = true;
                }
            }
        }
        private bool _DatabaseTypeSQLCompact;


        public bool IsSelectedDatabaseType
        {
            get { return _IsSelectedDatabaseType; }
            set
            {
                _IsSelectedDatabaseType = value;
                this.OnPropertyChanged("IsSelectedDatabaseType");
            }
        }
        private bool _IsSelectedDatabaseType;

        public bool IsSelectedWelcome
        {
            get { return _IsSelectedWelcome; }
            set
            {
                _IsSelectedWelcome = value;
                this.OnPropertyChanged("IsSelectedWelcome");
            }
        }
        private bool _IsSelectedWelcome;


        public bool NextVisible
        {
            get { return _NextVisible; }
            set
            {
                _NextVisible = value;
                this.OnPropertyChanged("NextVisible");
            }
        }
        private bool _NextVisible;

        public bool PrevVisible
        {
            get { return _PrevVisible; }
            set
            {
                _PrevVisible = value;
                this.OnPropertyChanged("PrevVisible");
            }
        }
        private bool _PrevVisible;
        #endregion

        public bool IsSelectedFXRSServer
        {
            get { return _IsSelectedFXRSServer; }
            set
            {
                _IsSelectedFXRSServer = value;
            }
        }
        private bool _IsSelectedFXRSServer;

        public bool IsSelectedAddAccount
        {
            get { return _IsSelectedAddAccount; }
            set
            {
                _IsSelectedAddAccount = value;
                this.OnPropertyChanged("IsSelectedAddAccount");
            }
        }
        private bool _IsSelectedAddAccount;

        public bool IsSelectedDownloadFeatures
        {
            get { return _IsSelectedDownloadFeatures; }
            set
            {
                _IsSelectedDownloadFeatures = value;
                this.OnPropertyChanged("IsSelectedDownloadFeatures");
            }
        }
        private bool _IsSelectedDownloadFeatures;

        public bool IsSelectedEnterProductCodes
        {
            get { return _IsSelectedEnterProductCodes; }
            set
            {
                _IsSelectedEnterProductCodes = value;
                this.OnPropertyChanged("IsSelectedEnterProductCodes");
            }
        }
        private bool _IsSelectedEnterProductCodes;

        public bool Rating
        {
            get { return _Rating; }
            set
            {
                _Rating = value;
                this.OnPropertyChanged("Rating");
            }
        }
        private bool _Rating;

        public bool AddressChecker
        {
            get { return _AddressChecker; }
            set
            {
                _AddressChecker = value;
                this.OnPropertyChanged("AddressChecker");
            }
        }
        private bool _AddressChecker;

        public bool PriraVikLocator
        {
            get { return _PriraVikLocator; }
            set
            {
                _PriraVikLocator = value;
                this.OnPropertyChanged("PriraVikLocator");
            }
        }
        private bool _PriraVikLocator;

        public bool Shipping
        {
            get { return _Shipping; }
            set
            {
                _Shipping = value;
                this.OnPropertyChanged("Shipping");
            }
        }
        private bool _Shipping;

        public bool Tracking
        {
            get { return _Tracking; }
            set
            {
                _Tracking = value;
                this.OnPropertyChanged("Tracking");
            }
        }
        private bool _Tracking;

        public bool PTD
        {
            get { return _PTD; }
            set
            {
                _PTD = value;
                this.OnPropertyChanged("PTD");
            }
        }
        private bool _PTD;

        public bool UAT
        {
            get { return _UAT; }
            set
            {
                _UAT = value;
                this.OnPropertyChanged("UAT");
                // Runs on every assignment, but SetUAT only acts when the new value is true.
                SetUAT();
            }
        }
        private bool _UAT;

        private void SetUAT()
        {
            // Turning UAT off does not restore the database choices made while it was on.
            if(UAT)
            {
                DatabaseAlreadyConfigured=false;
                // This setter already sets InstallDatabaseSQLLocalDB to true, so the next line
                // only raises its notification a second time.
                DatabaseTypeSQlLocalDB = true;
                InstallDatabaseSQLLocalDB = true;
            }
        }

        public bool HistoryManager
        {
            get { return _HistoryManager; }
            set
            {
                _HistoryManager = value;
                this.OnPropertyChanged("HistoryManager");
            }
        }
        private bool _HistoryManager;

        public bool Pickups
        {
            get { return _Pickups; }
            set
            {
                _Pickups = value;
                this.OnPropertyChanged("Pickups");
            }
        }
        private bool _Pickups;

        public bool Reporting
        {
            get { return _Reporting; }
            set
            {
                _Reporting = value;
                this.OnPropertyChanged("Reporting");
            }
        }
        private bool _Reporting;


        /// <summary>
        /// Writes the completion flag, then publishes one DownloadModulesEvent holding the IDs of
        /// every ticked feature.
        /// </summary>
        private void DownloadDatabase()
        {
            if (!Constants.FlagExists("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD"))
                Constants.WriteUpdateFile("DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD");
            
            //write PackageGroupId
            List<string> ModuleIDs = new List<string>();
            //Rating
            if (Rating)
            {
                ModuleIDs.Add("4e18fdaf-faff-4d56-bc04-02a6cf091bc0");
                ModuleIDs.Add("5df87b8f-80e0-4ce5-a782-60de938520f0");
                ModuleIDs.Add("3d2d1f35-3a09-4b49-b161-9e88e1cb2c1a");
            }
            if (Pickups)
            {
                ModuleIDs.Add("8ab438bb-7f5c-4938-b376-b82723701db0");
            }
            if (Shipping)
            {
                ModuleIDs.Add("991f4989-1f53-4655-94f6-59f2d5669407");
                // Unlike the completion flag, this one is written on every download that includes
                // Shipping, without checking whether it already exists.
                Constants.WriteUpdateFile("ShippingInstalled");
            }
            if (Tracking)
            {
                ModuleIDs.Add("377335df-c109-4fd8-92a2-4cb308610c41");
            }
            if (PriraVikLocator)
            {
                ModuleIDs.Add("483bd047-4651-4ac0-b7ca-b14cd9eafc76");
            }
            if (AddressChecker)
            {
                ModuleIDs.Add("c78b65b6-33a3-4e19-8c4f-6afeac4cae94");
            }
            if (PTD)
            {
                ModuleIDs.Add("428e80a1-a98b-41dc-9042-c665f0c46a43");
            }
            if (UAT)
            {
                ModuleIDs.Add("2a335b8a-acac-4507-b103-0e4007c9269d");
                ModuleIDs.Add("16a85d8a-30e1-458b-8648-0b55af7d480a");
                ModuleIDs.Add("428e80a1-a98b-41dc-9042-c665f0c46a43");
            }
            // Published even when the list is empty. HistoryManager and Reporting never add an ID.
            DownloadPackages(ModuleIDs);
        }


        /// <summary>
        /// Publishes a single package group through DownloadModuleEvent, unlike DownloadPackages,
        /// which sends the whole list in one event.
        /// </summary>
        private void DownloadPackage(string id)
        {            
            DownloadModulePayload Module = new DownloadModulePayload();
            Module.Description="Download Packages";
            Module.PackageGroupID = id;
            Module.Title="Download Packages";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DownloadModuleEvent>().Publish(Module);
        }

        private void DownloadPackages(List<string> IDs)
        {
            DownloadModulesPayload Modules = new DownloadModulesPayload();
            Modules.ModuleGroups = IDs;
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DownloadModulesEvent>().Publish(Modules);
        }
        
        #region Command

        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                {
                    _ChangeSelectedScreenCommand = new RelayCommand(param =>
                    {
                        // A null or non-string parameter does nothing, and both buttons keep their
                        // current visibility.
                        if (param != null)
                        {
                            if (param is String)
                            {
                                // Trimming and upper-casing make the match forgiving: " next "
                                // becomes "NEXT".
                                string ParameterWanted = param.ToString().ToUpper().Trim();

                                // Both buttons are hidden first, so a request that matches no
                                // branch below leaves them hidden; for example, Back while the
                                // welcome page is selected.
                                PrevVisible = false;
                                NextVisible = false;

                                if (ParameterWanted == "NEXT")
                                {

                                    // Welcome is checked before the database-type page, so while
                                    // it is selected, Next goes to the database-type page.
                                    if (IsSelectedWelcome)
                                    {
                                        SetPrevNext(true, true);
                                        this.IsSelectedDatabaseType = true;
                                    }
                                    else if (IsSelectedDatabaseType)
                                    {
                                        // Next on the database-type page stays on that page and
                                        // starts the download. Unlike InstallCommand, it does not
                                        // minimize the window.
                                        SetPrevNext(true, true);
                                        this.IsSelectedDatabaseType = true;
                                        DownloadDatabase();
                                    }
                                }
                                else
                                {
                                    // Any string other than "NEXT" is treated as going back.
                                    if (IsSelectedDatabaseType)
                                    {
                                        // The arguments are (next, prev), so this shows Next and
                                        // hides Prev, as on the first page.
                                        SetPrevNext(true, false);
                                        this.IsSelectedWelcome = true;
                                    }
                                }
                            }
                        }

                    },
                    param => true);
                }
                return _ChangeSelectedScreenCommand;
            }
        }
        private RelayCommand _ChangeSelectedScreenCommand;


        #endregion


        /// <summary>
        /// The first argument controls Next and the second controls Prev, the reverse of the method
        /// name.
        /// </summary>
        private void SetPrevNext(bool next, bool prev)
        {
            PrevVisible = prev;
            NextVisible = next;
        }
        #endregion
    }
}
