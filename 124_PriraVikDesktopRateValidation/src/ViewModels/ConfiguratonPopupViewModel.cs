/*
 * Backs a configuration popup. It stores a production/test flag plus master meter and account
 * values in RVA.TXT under the settings path, and keeps a factor ID in a separate custom file.
 * Sender and FSMS server lists are loaded on a background worker whenever a DatabaseUpdateEvent
 * arrives, and the DoWork results are assigned to the bound properties in the completion handler.
 * RunCommand maps string parameters to actions that view, import, add, edit or purge database
 * entries. SaveCommand writes both files. The constructor fixes the order: default values first,
 * then the file path, then the file read that may overwrite those defaults.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.RateValidation.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Input;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.Models;

using FSMSServer = PriraVik.BusinessObjects.FSMSServer;
namespace PriraVik.Desktop.RateValidation.ViewModels
{
    public class ConfiguratonPopupViewModel : PopupViewModelBase, IConfiguratonPopupViewModel
    {
        #region Constructors

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        /// <summary>
        /// Full path of RVA.TXT; it is assigned in the constructor before GetRVASettings reads it,
        /// and SaveRVASettings reuses it.
        /// </summary>
        private string _SettingsFileSpec;

        ////Initializes a new instance of the ConfiguratonPopupViewModel class.
        public ConfiguratonPopupViewModel(IConfiguratonPopupView view,
                                    IEventAggregator eventaggregator,
                                    IUnityContainer container,
                                    ILogger logger,
                                    IUserSecurityPermissions securityRegistry) : base(view, container, "Configuration", "Rate Health Check", "Configuration", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Commands = _Container.Resolve<IApplicationCommands>();
            // Subscribing here means every later DatabaseUpdateEvent reloads both lists through
            // the same method as the initial load.
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(LoadDatabases);
            // LoadDatabases ignores its payload, so an empty payload is enough to start the first
            // load.
            LoadDatabases(new DatabaseUpdatePayload());
            // Default only; setting it also sets IsTest to false, and GetRVASettings replaces it
            // when the file holds exactly three fields.
            IsProduction = true;
            DownloadType = RateValidation.DownloadType.NONE;
            // Must run before GetRVASettings, because that method reads from this path.
            _SettingsFileSpec = PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\RVA.TXT";
            GetRVASettings();
            // Reads the custom factor file once; it yields an empty string when that file does not
            // exist.
            FactorID = LoadFactorID;


        }

        #endregion Constructors

        #region Properties

        private bool _IsProduction;
        public bool IsProduction
        {
            get { return _IsProduction; }
            // Keeps IsTest the inverse of IsProduction. The IsTest setter does not update
            // IsProduction in return, so only this setter keeps the pair consistent.
            set { 
                _IsProduction = value;
                IsTest = !value;
                OnPropertyChanged("IsProduction"); 
            }
        }

        private bool _IsTest;
        public bool IsTest
        {
            get { return _IsTest; }
            set { _IsTest = value;
                  OnPropertyChanged("IsTest");
            }
        }

        private string _FactorID;
        public string FactorID
        {
            get { return _FactorID; }
            set { _FactorID = value; 
                  OnPropertyChanged("FactorID"); }
        }

        private string LoadFactorID
        {
            get {
                // Removes CR and LF characters anywhere in the text and trims the ends, so a file
                // holding "ABC\r\n" yields "ABC".
                if(UploadStatusToFactor.CustomFactorFileExists)
                {
                    return File.ReadAllText(UploadStatusToFactor.FactorCustomIDPath).Replace("\n", "").Replace("\r", "").Trim();
                }
                else
                { return ""; }
            }
        }

        private void SaveFactorID()
        {
            // Deletes any existing file before writing, and writes only a non-empty FactorID, so
            // clearing the field removes the file. A failure is reported in the notification area
            // instead of being thrown.
            try
            {
                if (UploadStatusToFactor.CustomFactorFileExists)
                {
                    File.Delete(UploadStatusToFactor.FactorCustomIDPath);

                }
                if (!string.IsNullOrEmpty(FactorID))
                {
                    File.WriteAllText(UploadStatusToFactor.FactorCustomIDPath, FactorID);
                }
            }
            catch(Exception e)
            {
                _Commands.NotificationAreaMessage("Failed to save factor ID: " + e.Message);
            }
        }

        private string _MasterMeter;
        public string MasterMeter
        {
            get { return _MasterMeter; }
            set { _MasterMeter = value; 
                OnPropertyChanged("MasterMeter"); }
        }

        private string _MasterAccountNo;
        public string MasterAccountNo
        {
            get { return _MasterAccountNo; }
            set { _MasterAccountNo = value; 
                  OnPropertyChanged("MasterAccountNo"); }
        }

        private void SaveRVASettings()
        {
            try
            {
                // Saves the factor ID first; an error there is handled inside SaveFactorID and
                // does not stop the RVA.TXT write.
                SaveFactorID();
                if (File.Exists(_SettingsFileSpec))
                {
                    File.Delete(_SettingsFileSpec);
                }
                // Builds one comma-separated line. For example, IsProduction true, MasterMeter
                // "M1" and MasterAccountNo "A1" give "Production,M1,A1", which is the three-field
                // layout GetRVASettings expects.
                string filedata = (IsProduction ? "Production" : "Test");
                filedata += "," + MasterMeter;
                filedata += "," + MasterAccountNo;
                using (StreamWriter rva = new StreamWriter(_SettingsFileSpec))
                {
                    rva.WriteLine(filedata);
                }
            }
            catch(Exception e)
            {
                // Write errors are captured here and not reported to the user.
                string test = e.Message;
            }
        }


        private RelayCommand _TestFactorPostCommand;
        public ICommand TestFactorPostCommand
        {
            get
            {
                if (_TestFactorPostCommand == null)
                {
                    // Created lazily on first access and always executable.
                    _TestFactorPostCommand = new RelayCommand(param => TestFactor(), param => true);
                }

                return _TestFactorPostCommand;
            }
        }

        /// <summary>
        /// Because the method is async void, exceptions are caught here so that a failed send is
        /// shown in a message box.
        /// </summary>
        private async void TestFactor()
        {
            try
            {
                
                _Commands.NotificationAreaMessage("Testing Factor.  If you don't get a reply in 15s something went wrong!");
                PriraVik.Desktop.RateValidation.Services.IUploadStatusToFactor testFactor = _Container.Resolve<PriraVik.Desktop.RateValidation.Services.IUploadStatusToFactor>();
                // The test text carries the current time and machine name, so a test post can be
                // told apart from others on the dashboard.
                await testFactor.SendNotificationToFactor("Toolbox Testing: " + DateTime.Now.ToString() + " " + Environment.MachineName, "11", "");
                _Commands.DisplayMessage("Complete", "Factor Upload Complete");
                _Commands.NotificationAreaMessage("Check Factor Dashboard.");
            }
            catch (Exception e)
            {
                _Commands.DisplayMessage("Factor Error", e.Message);
            }
        }


        private void GetRVASettings()
        {
            try
            {
                // With no file, the fields reset to Production with empty meter and account.
                if (!File.Exists(_SettingsFileSpec))
                {
                    IsProduction = true;
                    MasterMeter = "";
                    MasterAccountNo = "";
                    return;
                }

                string[] rec = { };
                using (StreamReader rva = new StreamReader(_SettingsFileSpec))
                {
                    // Only the first line is read. On an empty file ReadLine returns null, and the
                    // resulting exception is swallowed below, which leaves the defaults in place.
                    rec = rva.ReadLine().Split(',');
                }
                // Any line that does not split into exactly three fields is ignored, so the
                // current values stay unchanged.
                if (rec.Length == 3)
                {
                    // Matching is case-insensitive after trimming: " production " sets
                    // IsProduction true, while "Test" or any other text sets it false.
                    IsProduction = (rec[0].Trim().ToUpper() == "PRODUCTION" ? true : false);
                    MasterMeter = rec[1].Trim();
                    MasterAccountNo = rec[2].Trim();
                }
            }
            catch (Exception e)
            {
                string test = e.Message;
            }

        }
        #endregion Properties



        #region +++ Commands ++++

        RelayCommand _RunCommand;
        /// <summary>
        /// Returns a command that runs the requested configuration action
        /// </summary>
        public ICommand RunCommand
        {
            get
            {
                if (_RunCommand == null)
                {
                    _RunCommand = new RelayCommand(param => {
                        if (param != null)
                        {


                            // The parameter is cast to string, then lowercased and trimmed, so "
                            // Import " runs ImportFSMSMeters. A non-string parameter throws at the
                            // cast, and unknown names do nothing.
                            switch (((string)param).ToLower().Trim())
                            {
                                case "view":
                                    ViewFSMSMeterDatabase();
                                    break;
                                case "import":
                                    ImportFSMSMeters();
                                    break;
                                case "edit_fsms":
                                    EditFSMS();
                                    break;
                                case "add_sender":
                                    Add_Senders();
                                    break;
                                case "legacy_sender":
                                    EditLegacySenders();
                                    break;
                                case "purge_senders":
                                    DeleteAllSenders();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }, param => true);
                }

                return _RunCommand;
            }
        }

        RelayCommand _SaveCommand;
        /// <summary>
        /// Returns a command that saves the settings
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Saves both the factor file and RVA.TXT through SaveRVASettings.
                    _SaveCommand = new RelayCommand(param => {
                        SaveRVASettings();
                    }, param => true);
                }

                return _SaveCommand;
            }
        }


        private void DeleteAllSenders()
        {
            ISenderProvider sendDB = _Container.Resolve<ISenderProvider>();
            DialogBox db = new DialogBox() { Title = "Delete All Senders", Message = "Are you sure you want to delete all Senders?" };
            db.Buttons.Yes = true;
            db.Buttons.No = true;
            DialogBoxStatus status = DialogBoxStatus.None;

            // The confirmation dialog is shown inside DoWork, and its answer is passed to the
            // completion handler through the captured status variable.
            BackgroundWorker loadDBBW = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            loadDBBW.DoWork += (s, args) =>
            {
                DialogBoxService service = _Container.Resolve<DialogBoxService>();
                status = service.Show(db);

            };

            loadDBBW.RunWorkerCompleted += (s, args) =>
            {

                // Only an explicit Yes deletes all senders. The lists are then reloaded so the
                // view drops the removed entries.
                if (status == DialogBoxStatus.Yes)
                {
                    sendDB.Delete(null, null, true);
                    LoadDatabases(new DatabaseUpdatePayload());
                }

            };
            loadDBBW.RunWorkerAsync();
        }

        #endregion ++++ Commands ++++


        #region Downloads
        private List<Sender> _Senders;
        /// <summary>
        /// Replaced as a whole list by LoadDatabases; changes made inside the list raise no
        /// notification.
        /// </summary>
        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }

        private List<FSMSServer> _FSMSServers;
        public List<FSMSServer> FSMSServers
        {
            get { return _FSMSServers; }
            set
            {
                _FSMSServers = value;
                OnPropertyChanged("FSMSServers");
            }
        }

        private DownloadType _DownloadType;
        public DownloadType DownloadType
        {
            get { return _DownloadType; }
            set
            {
                _DownloadType = value;
                OnPropertyChanged("DownloadType");
            }
        }

        /// <summary>
        /// Downloads only the single DownloadType that is currently selected. The constructor sets
        /// this to NONE. If Download throws, its error message is shown.
        /// </summary>
        private void DownloadRatez(Sender sender)
        {
            // Written in DoWork and read in the completion handler, which shows either this status
            // text or the worker's exception message.
            string status = "";
            IDownloadRates getRates = _Container.Resolve<IDownloadRates>();


            BackgroundWorker getrates = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            getrates.DoWork += (s, args) =>
            {
                List<DownloadType> types = new List<DownloadType>();
                // The list passed to Download contains only the currently selected type.
                types.Add(this.DownloadType);
                status = getRates.Download(sender, types);

            };
            getrates.RunWorkerCompleted += (s, args) =>
            {
                _Commands.DisplayMessage("Download Status", args.Error != null ? args.Error.Message : status);

            };
            getrates.RunWorkerAsync();
        }


        /// <summary>
        /// The payload is unused. Both lists start empty, and the completion handler does not check
        /// args.Error, so if either Get throws, the properties are assigned whatever lists are held
        /// at that point, empty ones included.
        /// </summary>
        private void LoadDatabases(DatabaseUpdatePayload p)
        {
            IFSMSServerProvider fsmsDB = _Container.Resolve<IFSMSServerProvider>();
            ISenderProvider sendDB = _Container.Resolve<ISenderProvider>();
            List<Sender> sd = new List<Sender>();
            List<FSMSServer> fx = new List<FSMSServer>();

            BackgroundWorker loadDBBW = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            loadDBBW.DoWork += (s, args) =>
            {
                fx = fsmsDB.Get(null, new List<int>(), true);
                sd = sendDB.Get(null, new List<int>(), true);
            };

            loadDBBW.RunWorkerCompleted += (s, args) =>
            {
                // Assigning here, after DoWork has finished, raises the property change
                // notifications for both lists.
                FSMSServers = fx;
                Senders = sd;

            };
            loadDBBW.RunWorkerAsync();
        }


        RelayCommand _DownloadRatesCommand;
        public ICommand DownloadRatesCommand
        {

            get
            {
                if (_DownloadRatesCommand == null)
                {
                    _DownloadRatesCommand = new RelayCommand(param =>
                    {

                        // Null parameters and parameters that are not a Sender are ignored.
                        if (param != null)
                        {
                            if (param is Sender)
                            {
                                DownloadRatez((Sender)param);
                            }
                        }

                    }, param => true);
                }
                return _DownloadRatesCommand;
            }
        }

        #endregion  Downlowads


        #region Database Installs - Add / Edit

        private void Add_Senders()
        {
            IAddAccountDatabaseItem addAccount = _Container.Resolve<IAddAccountDatabaseItem>();
            addAccount.ShowAddAccountScreen();
        }

        private void EditLegacySenders()
        {
            // The popup is opened by the view model's type name, so this string has to match that
            // type's full name.
            string viewModel = "PriraVik.Desktop.Databases.ViewModels.SenderViewModel";
            _Commands.OpenPopupView(viewModel);
        }

        private void EditFSMS()
        {
            // Opens the add screen supplied by the IAddFSMSDatabaseItem registration.
            IAddFSMSDatabaseItem addAccount = _Container.Resolve<IAddFSMSDatabaseItem>();
            addAccount.ShowAddAccountScreen();
        }

        #endregion Database Installs - Add / Edit


        private void ViewFSMSMeterDatabase()
        {
            try
            {
                IGetFSMSAccounts fsms = _Container.Resolve<IGetFSMSAccounts>();
                List<Sender> senders = fsms.GetAccounts();
                // Copies the senders into a List<object> for ObjectsToTable, which receives the
                // Sender type separately to build the table columns.
                List<object> sendersr = new List<object>();
                foreach (Sender send in senders)
                {
                    sendersr.Add(send);
                }

                DataTable tbl = ObjectToDataTable.ObjectsToTable(sendersr, typeof(Sender));
                // The table is not shown here; it is published on DisplayDataTableEvent for a
                // subscriber to display.
                _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload { Table = tbl, TableName = "FSMS Meter Database" });
            }
            catch(Exception e)
            {
                _Commands.DisplayMessage("Error", e.Message);
            }
        }


        private void ImportFSMSMeters()
        {
            string results;
            IGetFSMSAccounts fsms;
            // This try covers only resolving the service and starting the worker. An exception
            // inside AddFSMSAccounts goes to the worker's args.Error, which is not checked, so an
            // empty results string is published.
            try
            {
                fsms = _Container.Resolve<IGetFSMSAccounts>();
                results = "";
                BackgroundWorker loadDBBW = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                loadDBBW.DoWork += (s, args) =>
                {
                    results = fsms.AddFSMSAccounts();
                };

                loadDBBW.RunWorkerCompleted += (s, args) =>
                {
                    _EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem { Text = results, TitleName = "FSMS Meter Import Status" });
                };
                loadDBBW.RunWorkerAsync();
            }
            catch(Exception e)
            {
                _Commands.DisplayMessage("Error", e.Message);
            }
        }

    }
}
