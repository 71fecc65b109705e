/*
 * Backs a testing screen whose commands run diagnostic actions through services resolved from the
 * Unity container, and whose bound properties hold inputs and results. Long-running checks (timed
 * country loading and repeated hold-file inserts) run on pool threads, and their results are sent
 * back to the UI thread through the dispatcher or the event aggregator. Other commands run a SQL
 * script line by line, open a UK address finder popup and switch the culture of the running
 * thread. The constructor must run first, because it stores the container, aggregator and logger
 * that every command uses, and it subscribes to the address-selected event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using System.Windows;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using System.Data;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.IO;

using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Views;
using PELVAVIO.Shipping.GUI.Events;
using System.Threading.Tasks;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// View model for the testing view; every command here uses a can-execute predicate that
    /// returns true, so buttons are never disabled by the command itself.
    /// </summary>
    public class TestingViewModel : ViewModelBase, ITestingViewModel 
    {
        #region Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _TestXPSCommand;
        private int? _NumberOfTimes;
        private bool _Delete;
        private string _InsertID;
        private RelayCommand _TestMergeableCommand;
        private RelayCommand _UKPostalCodeCommand;
        /// <summary>
        /// Starting value shown in the UKPostal box until the user edits it.
        /// </summary>
        private string _UKPostal = "SE1 7PB";
        private string _CultureToSet;
        private List<string> _Cultures;
        private RelayCommand _TestLocationProviderCommand;
        private DataTable _LocationTests;
        private RelayCommand _RunSQLCommand;
        private string forceUplaod ="test ";
        private RelayCommand _SetCultureCommand;
        private RelayCommand _KillDatabaseCommand;
        #endregion
        #region Commands
        /// <summary>
        /// Each time it is executed, the command resolves a fresh IXPSTesting from the container
        /// and calls its Test method; the command object itself is created once and cached.
        /// </summary>
        public ICommand TestXPSCommand
        {
            get
            {
                if (_TestXPSCommand == null)
                {
                    _TestXPSCommand = new RelayCommand(param => {
                        var holdFileProvider = _Container.Resolve<IXPSTesting>();
                        holdFileProvider.Test();
                    }, param => (true));
                }
                return _TestXPSCommand;
            }
        }
        private void Test() { } // place holder
        #endregion
        #region Properties
        public int? NumberOfTimes
        {
            get { return _NumberOfTimes; }
            set
            {
                _NumberOfTimes = value;
                OnPropertyChanged("NumberOfTimes");
            }
        }
        public bool Delete
        {
            get { return _Delete; }
            set
            {
                _Delete = value;
                OnPropertyChanged("Delete");
            }
        }
        /// <summary>
        /// The bound status text is stored in _InsertID; UpdateStatus writes it from background
        /// work during the database test.
        /// </summary>
        public string Status
        {
            get { return _InsertID; }
            set
            {
                _InsertID = value;
                OnPropertyChanged("Status");
            }
        }
        public string UKPostal
        {
            get { return _UKPostal; }
            set
            {
                _UKPostal = value;
                OnPropertyChanged("UKPostal");
            }
        }
        /// <summary>
        /// Resolves every registered ITemplateMergeable and fetches each object listed by
        /// GetObjectList through GetObject with its DatabaseID, which exercises the fetch path of
        /// every template.
        /// </summary>
        public ICommand TestMergeableCommand
        {
            get
            {
                if (_TestMergeableCommand == null)
                {
                    _TestMergeableCommand = new RelayCommand(param => {

                        int counter = 1;
                        var templates = _Container.ResolveAll<ITemplateMergeable>();

                        foreach (var template in templates)
                        {
                            foreach (var item in template.GetObjectList)
                            {
                                var obj = template.GetObject(item.DatabaseID);
                            }
                            
                        }
                    }, param => (true));
                }
                return _TestMergeableCommand;
            }
        }
        /// <summary>
        /// Resolves the popup view model and publishes it through OpenPopupWindow; the chosen
        /// address comes back through UKAddressSelectedEvent to AddressFound.
        /// </summary>
        public ICommand UKPostalCodeCommand
        {
            get 
            {
                if (_UKPostalCodeCommand == null)
                {
                    _UKPostalCodeCommand = new RelayCommand(param => {
                        UKAddressFinderPopupViewModel vm = this._Container.Resolve<UKAddressFinderPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }, param => (true));
                }
                return _UKPostalCodeCommand;
            }
        }
        /// <summary>
        /// BeginInvoke queues the assignment on the UI thread without waiting, so the pool thread
        /// running the insert loop can set a bound property and keep going.
        /// </summary>
        private void UpdateStatus(string s)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Status = s;
            })); 
        }
        /// <summary>
        /// Handler for UKAddressSelectedEvent, subscribed in the constructor; a null payload is
        /// ignored and no box is shown.
        /// </summary>
        private void AddressFound(UKAddress td)
        {
            if (td != null) MessageBox.Show(td.Address1);
        }
        /// <summary>
        /// Reads the culture of the thread that reads the property, normally the UI thread through
        /// binding, and also writes its name to the console on each read.
        /// </summary>
        public string CurrentCulture
        {
            get {
                CultureInfo ci = CultureInfo.CurrentCulture;
                Console.WriteLine("The current culture is {0}",
                ci.Name);
                return ci.Name;                  
            }
        }
        public string CultureToSet
        {
            get { return _CultureToSet; }
            set
            {
                _CultureToSet = value;
                OnPropertyChanged("CultureToSet");
            }
        }
        public List<string> Cultures
        {
            get { return _Cultures; }
            set
            {
                _Cultures = value;
                OnPropertyChanged("Cultures");
            }
        }
        public ICommand TestLocationProviderCommand
        {
            get
            {
                if (_TestLocationProviderCommand == null)
                {
                    _TestLocationProviderCommand = new RelayCommand(param => {
                        TestLoadLocationProvider();
                        

                    }, param => (true));
                }
                return _TestLocationProviderCommand;
            }
        }
        public DataTable LocationTests 
        {
             get { return _LocationTests; }
            set
            {
                _LocationTests = value;
                OnPropertyChanged("LocationTests");
            }        
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the injected services before anything else so that the commands and handlers can
        /// use them, and sets NumberOfTimes to 1000 as the default insert count.
        /// </summary>
        public TestingViewModel(ITestingView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger,IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIO Shipping") {
                _EventAggregator = eventaggregator;
                _Container = container;
                _Logger = logger;
                _SecurityRegistry = securityRegistry;

                NumberOfTimes = 1000;

                Cultures = new List<string>();
                Cultures.Add("en-US");
                Cultures.Add("en-GB");
                Cultures.Add("fr-FR");

                Cultures.Add("de-DE");
                Cultures.Add("it-IT");
                Cultures.Add("es-ES");

                Cultures.Add("fr-FR");
                Cultures.Add("nl-NL");
                Cultures.Add("pl-PL");
                Cultures.Add("pt-PT");
                Cultures.Add("zh-CN");

                PELVAVIO.Shipping.BusinessObjects.Shipment shipment = new PELVAVIO.Shipping.BusinessObjects.Shipment();


                // Resolves IApplicationCommands and sends a text to the notification area while
                // the view model is being built.
                IApplicationCommands cmds = _Container.Resolve<IApplicationCommands>();
                cmds.NotificationAreaMessage("OriginAlphaCode");

                // The subscription keeps AddressFound alive for the life of the aggregator's
                // reference, so every address selected in the popup reaches this view model.
                _EventAggregator.GetEvent<UKAddressSelectedEvent>().Subscribe(AddressFound);


        }
        #endregion

        #region Location Provider Test
        /// <summary>
        /// Builds a four-column result table, opens a status dialog and fills the table on a pool
        /// thread, with one baseline row and then one row per country code. Each row records memory
        /// after the step and the elapsed seconds, for example "DE", "157.29mb", "0.0012s", "". The
        /// continuation closes the dialog, publishes the table on the UI thread and logs any
        /// failure.
        /// </summary>
        private void TestLoadLocationProvider()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Country");
            dt.Columns.Add("Active Memory Size");
            dt.Columns.Add("Load Time");
            dt.Columns.Add("Error");

            IApplicationCommands cmds = _Container.Resolve<IApplicationCommands>();

            // The dialog opened here is closed only in the continuation below, so it stays up for
            // the whole background run.
            var registryID = cmds.StatusDialogOpen("Loading Countries", "Loading Countries");

            // Captured by the continuation; it receives the base exception of a faulted task.
            Exception exOutput = null;

            Task.Run(() =>
            {
                var countryProvider = _Container.Resolve<IEUCountries>();
                List<string> countryCodes = new List<string>();
                // Codes come from the resolved IEUCountries provider, in its order, before the two
                // extra codes are appended.
                foreach (var ct in countryProvider.Countries) countryCodes.Add(ct.Code);
                // add now not in provider
                countryCodes.Add("US");
                countryCodes.Add("CA");

                // just take start BEFORE do anything!
                dt.Rows.Add("start", MemoryUsage.ToString() + "mb", "", "base memory");

                foreach (string country in countryCodes)
                {
                    DateTime t1 = DateTime.Now;
                    string error = "";
                    try
                    {
                        // A failure in the status update or the code normalisation is caught per
                        // country, so one bad code adds a row with text in the Error column and
                        // the loop goes on.
                        cmds.StatusDialogUpdate("Loading: " + country + " ~ current memory: " + MemoryUsage.ToString());
                        var loc = new string[] { country.Trim().ToUpper() };
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        // The error text joins the outer and inner messages with a colon, for
                        // example "Load failed:Timeout".
                        if (ex.InnerException != null) error += ":" + ex.InnerException.Message; 
                    }
                    // Elapsed time uses wall-clock DateTime.Now, measured from just before the
                    // status update.
                    TimeSpan ts = DateTime.Now.Subtract(t1);
                    dt.Rows.Add(country, MemoryUsage.ToString() + "mb", ts.TotalSeconds.ToString() + "s",error);
                }
            }).ContinueWith(antecedent =>
            {
                // The dialog is put away whether the run finished or failed; a failure is logged
                // below.
                cmds.StatusDialogClose();
                exOutput = antecedent.Exception?.GetBaseException();
                // The table is published on the UI thread even when the task faulted, so any rows
                // added before the failure are still shown.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new PriraVik.Client.Infrastructure.Events.DisplayDataTablePayload()
                    {
                        Table = dt,
                        TableName = "Results"
                    });           
                }));
                if (exOutput != null)
                {
                    string msg = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(msg + Environment.NewLine + exOutput.Message,
                        "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                }
            });
            
        }
        /// <summary>
        /// Private bytes of this process in decimal megabytes rounded to two places, for example
        /// 157,286,400 bytes / 1,000,000 = 157.29; the Process object is disposed on each read.
        /// </summary>
        private double MemoryUsage
        {
            get
            {
                double memorySize = 0;
                System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
                memorySize = Math.Round(proc.PrivateMemorySize64 / (1000.0 * 1000.0), 2);
                proc.Dispose();
                return memorySize;
            }
        }
        #endregion
        #region SQL
        public ICommand RunSQLCommand
        {
            get 
            {
                if (_RunSQLCommand == null)
                {
                    _RunSQLCommand = new RelayCommand(param =>
                    {
                        RunSQL();
                    }, param => (true));
                }
                return _RunSQLCommand; 
            }
        }
        /// <summary>
        /// Asks for a single .sql file and sends each of its lines to RunNonQuery as a separate
        /// statement, so a statement must fit on one line. A failing line is recorded and the
        /// following lines still run. The results are always published, and with no file chosen the
        /// text is just the heading "Results".
        /// </summary>
        private void RunSQL()
        {
            string results = "";
            var db = _Container.Resolve<IDatabaseSQLProvider>();
            var dialog = _Container.Resolve<IOpenFileDialogService>();
            OpenFile openfile = new OpenFile();
            openfile.Filter = "Text File (*.sql)|*.sql|All files (*.*)|*.* ";
            openfile.Title = "Select SQL File";
            openfile.MultiSelect = false;
            // The dialog service fills in openfile through the ref parameter, including
            // FileSelected and SelectedFileName.
            dialog.OpenFileDialog(ref  openfile);
            if (openfile.FileSelected)
            {
                var cmds = File.ReadAllLines(openfile.SelectedFileName[0]);
                foreach (var cmd in cmds)
                {
                    // normally SQL studio would not falter at 'GO' but this is saved 
                    // in SQL as a normal file so stop at GO ....
                    if (cmd.Trim().ToUpper() != "GO" & !string.IsNullOrEmpty(cmd))
                    {
                        try
                        {
                            db.RunNonQuery(cmd);
                            // Each success or error adds one line to results, so the published
                            // text keeps the order of the script.
                            results += "Executed: " + cmd.Trim() + Environment.NewLine;
                        }
                        catch (Exception ex)
                        {
                            results += "Error: " + ex.Message + " " + cmd + Environment.NewLine;
                        }
                    }
                }
            }
            _EventAggregator.GetEvent<DisplayTextString>().Publish(new PriraVik.Client.Infrastructure.Events.ViewTextItem()
            {
                Text = "Results" + Environment.NewLine + results,
                TitleName = "SQL Status"
            });           

        }
        #endregion
        #region CultureTest
        public ICommand SetCultureCommand
        {
            get
            {
                if (_SetCultureCommand == null)
                {
                    _SetCultureCommand = new RelayCommand(param =>
                    {
                        // With no culture chosen nothing is changed. CultureInfo throws when
                        // CultureToSet is not a known culture name. Only the thread that runs the
                        // command is changed, not other threads.
                        if (string.IsNullOrEmpty(CultureToSet)) return;
                        // Throws when CultureToSet is not a culture name that .NET recognises, and
                        // nothing is changed then.
                        CultureInfo ci = new CultureInfo(CultureToSet);
                        Thread.CurrentThread.CurrentCulture = ci;
                        Thread.CurrentThread.CurrentUICulture = ci;
                        // The getter reads the thread's culture rather than a field, so raising
                        // the change makes bindings read the new value again.
                        OnPropertyChanged("CurrentCulture");
                    }, param => (true));
                }
                return _SetCultureCommand;
            }
        }
        #endregion
        #region Database Test
        /// <summary>
        /// Inserts the saved shipment into the hold file NumberOfTimes times, or 100 times when it
        /// is null, on a pool thread, and changes the contact name before each insert. With Delete
        /// set, it then calls the provider's Delete once the loop is done.
        /// </summary>
        private void TestDatabase()
        {
            int records = NumberOfTimes ?? 100;

            // Loaded on the calling thread before the task starts, so a read or deserialisation
            // error surfaces in the command and not in the task.
            var shipment = GetSavedShipment();
            var holdFile = _Container.Resolve<IHoldFileProvider>();

            Exception exOutput = null;

            Task.Run(() =>
            {
                int counter = 0;
                while (counter < records)
                {
                    try
                    {
                        // The same shipment object is reused, with only the contact name changed
                        // per pass: " Test 0", " Test 1" and so on.
                        shipment.Recipient.ContactName = " Test " + counter.ToString();
                        var status = holdFile.Insert(shipment, null, null);
                        // Status reads like "Inserted 3 of 1000 " followed by the returned ID and
                        // message; the counter starts at zero.
                        UpdateStatus("Inserted " + counter + " of " + records + " "  + status.ID + " " + status.Message);
                    }
                    catch (Exception ex)
                    {
                        // Each caught exception replaces the previous one, so only the last
                        // failure of the run is logged.
                        exOutput = ex;
                    }

                    counter++;

                }
                if (Delete)
                {
                    holdFile.Delete(null, null, true);
                }
            }).ContinueWith(antecedent =>
            {
                // Runs only when the task itself completed, which it does because insert errors
                // are caught inside the loop; it clears the status text.
                UpdateStatus("");
                if (exOutput != null)
                {
                    string msg = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(msg + Environment.NewLine + exOutput.Message,
                        "PELVAVIO Shipping", Priority.Medium, 0, TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        /// <summary>
        /// Returns a new empty Shipment when no saved file exists. Otherwise it reads the file as
        /// Base64 text, decodes it to UTF-8 XML and deserialises it as Shipment.
        /// Convert.FromBase64String throws FormatException when the text is not valid Base64.
        /// </summary>
        private PriraVik.BusinessObjects.Shipping.Shipment GetSavedShipment()
        {
            PriraVik.BusinessObjects.Shipping.Shipment savedShipment = new PriraVik.BusinessObjects.Shipping.Shipment();
            var path = SerializedShipmentFilePath;
            if (File.Exists(path))
            {           
                string decodedString = File.ReadAllText(path);
                // and decode         
                decodedString = Base64Decode(decodedString);
                using (StringReader reader = new StringReader(decodedString))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(PriraVik.BusinessObjects.Shipping.Shipment));
                    savedShipment = (PriraVik.BusinessObjects.Shipping.Shipment)serializer.Deserialize(reader);
                }
            }
            return savedShipment;
        }
        /// <summary>
        /// Reading this property creates the folder under the roaming application data path if it
        /// is missing. The regex strips every character other than ASCII letters, digits, space and
        /// hyphen from the user and machine names, so user "a.b_c" on machine "PC_01" gives
        /// Shipment_abc_PC01.fdb.
        /// </summary>
        private string SerializedShipmentFilePath
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PriraVik Client\";
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string pathSettings = Paths.SettingsPath + @"\";
                System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]");
                string usr = rex.Replace(Environment.UserName, "");
                string mchine = rex.Replace(Environment.MachineName, "");
                path = path + @"Shipment_" + usr + "_" + mchine + ".fdb";
                return path;
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes and then as Base64, the reverse of Base64Decode below.
        /// </summary>
        private static string Base64Encode(string plainText)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        private static string Base64Decode(string base64EncodedData)
        {
            byte[] base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// The command bound to this name runs TestDatabase, the repeated insert test above.
        /// </summary>
        public ICommand KillDatabaseCommand
        {
            get
            {
                if (_KillDatabaseCommand == null)
                {
                    _KillDatabaseCommand = new RelayCommand(param =>
                    {
                        TestDatabase();
                        
                    }, param => (true));
                }
                return _KillDatabaseCommand;
            }
        }
        #endregion

    
      
    }
}
