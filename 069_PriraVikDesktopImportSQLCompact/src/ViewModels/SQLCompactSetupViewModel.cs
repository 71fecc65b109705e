/*
 * Backs a popup that edits a SQL Compact connection, tests it, and saves it as a provider source.
 * SetProvider loads an existing source: it deserializes the stored XML into Connection and keeps
 * the source's database ID. AddCommand validates Connection, serializes it back to XML, and
 * inserts or updates a ProviderSource on a background worker. It chooses Update only when a
 * database ID was loaded. Test and save both open a status dialog through the event aggregator
 * under a fresh job GUID. When the worker finishes, they close the dialog by publishing a cancel
 * with the same GUID and report the result as a displayed message.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.SQLCompact.Models;
using PriraVik.Desktop.Import.SQLCompact.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Xml.Serialization;
using System.Text;
using System;

namespace PriraVik.Desktop.Import.SQLCompact.ViewModels
{
    public class SQLCompactSetupViewModel : PopupDataSourceViewModelBase, ISQLCompactSetupViewModel
    {
        #region Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Option lists exposed to the view, filled once in the constructor.
        /// </summary>
        private List<string> _TrueFalse;
        private List<string> _ReadMode;

        private SQLCEConnection _Connection;

        private RelayCommand _ClearCommand;
        private RelayCommand _TestCommand;

        private string _ButtonText;
        /// <summary>
        /// Null for a new source and set from the loaded source in SetProvider. It is copied into
        /// each saved record, and a value here makes the save an Update instead of an Insert.
        /// </summary>
        private int? _DatabaseID;

        private string _SourceName;

        private RelayCommand _AddCommand;

        #endregion

        #region Properties

        public List<string> TrueFalse { get { return _TrueFalse; } set { _TrueFalse = value; OnPropertyChanged("TrueFalse"); } }
        public List<string> ReadMode { get { return _ReadMode; } set { _ReadMode = value; OnPropertyChanged("ReadMode"); } }

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the popup's titles, a key name and an initial Open state to the base, then fills
        /// the option lists and starts with a blank connection.
        /// </summary>
        public SQLCompactSetupViewModel(ISQLCompactSetupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "SQL Compact Connection String Manager", "Import Provider SQL Compact", "SQLCompactConnectionStringManager", PopupWindowState.Open)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Stays "Add" until SetProvider loads a source that already has a database ID.
            ButtonText = "Add";

            // Puts a "Select" entry ahead of "True" and "False", giving three entries in that
            // order.
            TrueFalse = new List<string>();
            TrueFalse.Add("Select");
            TrueFalse.Add("True");
            TrueFalse.Add("False");

            Connection = new SQLCEConnection();

            ReadMode = new List<string>();
            // Copies the static read types into a list owned by this instance, so adding to
            // ReadMode leaves SQLCEConnection.ReadTypes untouched.
            ReadMode.AddRange(SQLCEConnection.ReadTypes);

            // Listens to the base's PropertyChanged so changes to WindowState can be handled.
            base.PropertyChanged += new PropertyChangedEventHandler(SQLCompactSetupViewModel_PropertyChanged);
        }

        void SQLCompactSetupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                // Only a change to the Skeleton state is handled; every other WindowState value
                // and every other property is ignored.
                if (WindowState == PopupWindowState.Skeleton)
                {
                    FocusStart = false;

                    // The worker only sleeps 200 ms off the calling thread, and its completion
                    // sets FocusStart back to true. Each switch to Skeleton therefore yields a
                    // false change followed by a true one after the pause. BackgroundWorker raises
                    // RunWorkerCompleted on the starting thread's synchronization context when one
                    // exists.
                    BackgroundWorker _worker = new BackgroundWorker();
                    _worker.WorkerReportsProgress = true;
                    _worker.WorkerSupportsCancellation = false;

                    _worker.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(200);
                    };

                    _worker.RunWorkerCompleted += (s, args) =>
                    {
                        FocusStart = true;
                    };

                    _worker.RunWorkerAsync();
                }
            }
        }

        #endregion

        #region Objects

        /// <summary>
        /// The connection the view edits; Clear and a successful Add put a new one in its place.
        /// </summary>
        public SQLCEConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; OnPropertyChanged("Connection"); }
        }

        #endregion

        /// <summary>
        /// Created once on first read and cached afterwards; its can-execute check always returns
        /// true.
        /// </summary>
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Lowering FocusStart before replacing Connection and raising it
                            // afterwards gives the same false-then-true change as the Skeleton
                            // handler, here with no delay. Only Connection is reset; the database
                            // ID, source name and button text keep their values.
                            FocusStart = false;

                            Connection = new SQLCEConnection();

                            FocusStart = true;
                        },
                        param => true
                        );
                }
                return _ClearCommand;
            }
        }

        public System.Windows.Input.ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                        param =>
                        {
                            // Captured by both lambdas: the test writes it on the worker thread,
                            // and the completion handler reads it after DoWork has ended.
                            string status = "";

                            BackgroundWorker _worker = new BackgroundWorker();
                            _worker.WorkerReportsProgress = true;
                            _worker.WorkerSupportsCancellation = true;
                            // A new GUID per run ties this run's status-dialog open and cancel
                            // events together.
                            string processID = Guid.NewGuid().ToString();

                            OpenStatusEvent evt = new OpenStatusEvent
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Connecting to database",
                                Title = "Testing connection",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

                            _worker.DoWork += (s, args) =>
                            {
                                // Connection is read on the worker thread when the work starts,
                                // not when the command was invoked.
                                status = TestConnection.Test(Connection.ConnectionString);
                            };

                            _worker.RunWorkerCompleted += (s, args) =>
                            {
                                // The dialog is closed before the result is shown, whether or not
                                // the test threw. An exception from the test leaves status as the
                                // empty string it started with.
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                                {
                                    JobGUID = processID
                                });

                                Message msg = new Message()
                                {
                                    Title = "Connection Status",
                                    MessageContents = status
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            };
                            _worker.RunWorkerAsync();
                        },
                        param => true
                        );
                }
                return _TestCommand;
            }
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set { _ButtonText = value; OnPropertyChanged("ButtonText"); }
        }

        /// <summary>
        /// A null source is ignored. The button turns to "Update" only when the source has a
        /// database ID; otherwise its text is left as it was. The ID, user and group are kept so
        /// the next save writes them back.
        /// </summary>
        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                if (s.DatabaseID.HasValue) { ButtonText = "Update"; }

                _DatabaseID = s.DatabaseID;
                UserID = s.UserID;
                GroupID = s.GroupID;

                // s.XML holds the XML as a char array, the same form AddCommand stores. It is
                // turned back into a string and deserialized as a SQLCEConnection that replaces
                // the current one.
                using (StringReader reader = new StringReader(new string(s.XML)))
                {
                    XmlSerializer xmls = new System.Xml.Serialization.XmlSerializer(typeof(SQLCEConnection));
                    SQLCEConnection c = (SQLCEConnection)xmls.Deserialize(reader);
                    Connection = c;
                    SourceName = s.Name;
                }
            }

        }

        public string SourceName { get { return _SourceName; } set { _SourceName = value; OnPropertyChanged("SourceName"); } }

        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            // Validate returns an error text; any non-empty result is shown as an
                            // Error message and nothing is saved.
                            string valid = Connection.Validate();

                            if (valid.Length > 0)
                            {
                                Message msg = new Message
                                {
                                    Title = "Error",
                                    MessageContents = valid,
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;
                            }



                            // The try covers serialization, resolving the provider and starting
                            // the worker. Exceptions thrown inside DoWork do not reach this catch;
                            // they arrive through args.Error in the completion handler.
                            try
                            {
                                // Serialization runs on the calling thread before the worker
                                // starts, so the saved XML reflects Connection at the moment of
                                // the command.
                                StringBuilder sb = new StringBuilder();
                                using (StringWriter writer = new StringWriter(sb))
                                {
                                    XmlSerializer xms = new XmlSerializer(typeof(SQLCEConnection));
                                    xms.Serialize(writer, Connection);
                                }

                                BackgroundWorker _worker = new BackgroundWorker();
                                _worker.WorkerReportsProgress = true;
                                _worker.WorkerSupportsCancellation = true;
                                string processID = Guid.NewGuid().ToString();

                                OpenStatusEvent evt = new OpenStatusEvent
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Saving Connection",
                                    Title = "Saving: " + SourceName,
                                };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

                                // Resolved from the container on each save.
                                IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
                                ProviderSource id = new ProviderSource();
                                id.CreateDate = DateTime.Now;
                                id.DatabaseID = _DatabaseID;
                                id.GroupID = GroupID;
                                id.Name = SourceName;
                                // Records the full name of the SQLCompactConnection type as the
                                // provider type.
                                id.ProviderType = typeof(SQLCompactConnection).FullName;
                                id.UserID = UserID;
                                // Stored as a char array; SetProvider reverses this with new
                                // string(...).
                                id.XML = sb.ToString().ToCharArray();

                                _worker.DoWork += (s, args) =>
                                {
                                    // _DatabaseID is read when the work runs: a value means Update
                                    // of the loaded source, null means Insert of a new one.
                                    if (_DatabaseID.HasValue) { database.Update(id); }
                                    else { database.Insert(id); }
                                };

                                _worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // The status dialog closes first, for success and failure
                                    // alike.
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                                    {
                                        JobGUID = processID
                                    });
                                    if (args.Error != null)
                                    {
                                        Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                        return;
                                    }


                                    // After a successful save the form is reset through
                                    // ClearCommand and the popup is set to Open. On an error both
                                    // steps are skipped, leaving the entries in place.
                                    ClearCommand.Execute(null);

                                    WindowState = PopupWindowState.Open;
                                };
                                _worker.RunWorkerAsync();
                            }
                            catch (Exception e)
                            {
                                Message msg = new Message()
                                {
                                    Title = "Database Error",
                                    MessageContents = "Error" + e.Message.ToString(),
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }

                        },
                        param => true
                        );
                }
                return _AddCommand;
            }
        }
    }
}
