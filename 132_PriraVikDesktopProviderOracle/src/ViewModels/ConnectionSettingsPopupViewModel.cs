/*
 * Backs the Oracle provider settings popup: it holds the ConnectionModel that the form edits and
 * exposes commands that test it, load the database's user list into it, save it and reset it.
 * Test, Get Owners and Save each publish a status-dialog open event under a fresh GUID, do their
 * database work on a BackgroundWorker, and publish a cancel event with the same GUID when the
 * worker completes. Saving serialises the model to XML inside a ProviderSource and then updates or
 * inserts it, depending on whether SetProvider loaded a database ID. SetProvider reverses this by
 * deserialising a saved source back into the model.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Provider.Oracle.Models;
using PriraVik.Desktop.Provider.Oracle.Providers;
using PriraVik.Desktop.Provider.Oracle.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using System.Windows.Input;
using System.Xml.Serialization;
using PriraVik.Desktop.Provider.Oracle.ConnectionHelper;

namespace PriraVik.Desktop.Provider.Oracle.ViewModels
{
    public class ConnectionSettingsPopupViewModel : PopupDataSourceViewModelBase, IConnectionSettingsPopupViewModel
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        String _SourceName;
        /// <summary>
        /// Null while a new source is being edited, so Save inserts. SetProvider sets it from a
        /// loaded source, after which Save updates that record.
        /// </summary>
        int? _DatabaseID;
        /// <summary>
        /// The model that every command reads. The view's password handler writes into it, and
        /// Clear and SetProvider replace it with a new instance.
        /// </summary>
        ConnectionModel _Connection;

        #region Constructor
        public ConnectionSettingsPopupViewModel(IConnectionSettingsPopupView view, IEventAggregator eventaggregator,
                                                IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Oracle Provider Settings", "Import Provider Oracle", "Oracle Provider Settings", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Connection = new ConnectionModel();
        }
		#endregion

		public ConnectionModel Connection
		{
            get { return _Connection; }
            // Raises the change notice so that bindings pick up a replacement model made by Clear
            // or SetProvider.
            set { _Connection = value; OnPropertyChanged("Connection"); }
		}
        
        RelayCommand _GetOwners;
       public ICommand GetOwners
        {
            get
            {
                // The command is created on first read and cached, so later reads return the same
                // instance. The second lambda makes it always executable.
                if (_GetOwners == null)
                {
                    _GetOwners = new RelayCommand
                    (
                        getParam =>
                        {
                            Connection.Validate(true);

                            /* Set up the background worker and hook the message busses. */
                            BackgroundWorker GetOwnersWorker = new BackgroundWorker();
                            GetOwnersWorker.WorkerReportsProgress = true;
                            GetOwnersWorker.WorkerSupportsCancellation = true;
                            // The GUID pairs the open event with the cancel event published on
                            // completion, so the receiver can match the two.
                            String processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e =
                                new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Connecting to database", Title = "Getting Owners" };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);


                            // Runs on a worker thread and builds its own connection from the
                            // model's connection string, so nothing opened here is shared with the
                            // UI thread.
                            GetOwnersWorker.DoWork += (s, args) =>
                            {
                                // Fully qualified because inside this namespace "Oracle" resolves
                                // to PriraVik.Desktop.Provider.Oracle.
                                global::Oracle.ManagedDataAccess.Client.OracleConnection Conn = new global::Oracle.ManagedDataAccess.Client.OracleConnection();
                                Conn.ConnectionString = Connection.ConnectionString;
                                Conn.Open();

                                // GetOwners closes and disposes Conn itself, and the Disconnect
                                // that follows repeats the close and dispose on the same object.
                                List<String> Owners = OracleConnectionHelper.GetOwners(Conn);
                                // The list is assigned straight onto the model from the worker
                                // thread.
                                Connection.Owners = Owners;

                                OracleConnectionHelper.Disconnect(Conn);
                            };
                            // Runs after DoWork ends, including when it threw, and closes the
                            // status dialog.
                            GetOwnersWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                            };
                            GetOwnersWorker.RunWorkerAsync();
                        },
                        getParam => true
                    );
                }
                return _GetOwners;

            }
        }
       RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand
                    (
                        testParam =>
                        {
                            String status = "";
                            // Validate(false) returns an error text, which is empty when the
                            // settings are acceptable. Any non-empty text is shown and no worker
                            // is started.
                            String ErrorStatus = Connection.Validate(false);

                            if (ErrorStatus.Length > 0)
                            {

                                Message msg = new Message();
                                msg.Title = "Error ";
                                msg.MessageContents = ErrorStatus;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;

                            }

                            /* Set up the background worker and hook the message busses. */
                            BackgroundWorker TestWorker = new BackgroundWorker();
                            TestWorker.WorkerReportsProgress = true;
                            TestWorker.WorkerSupportsCancellation = true;
                            String processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e =
                                new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Connecting to database", Title = "Testing connection" };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);


                            TestWorker.DoWork += (s, args) =>
                            {
                                Connection.Validate(false);

                                global::Oracle.ManagedDataAccess.Client.OracleConnection Conn = new global::Oracle.ManagedDataAccess.Client.OracleConnection();
                                Conn.ConnectionString = Connection.ConnectionString;
                                Conn.Open();

                                // Counting the rows of ALL_TABLES shows that the login and a query
                                // both work. Conn is then disposed directly rather than through
                                // Disconnect.
                                var dt = OracleConnectionHelper.GetOracleRecords("Select * From ALL_TABLES", Conn);
                                Conn.Dispose();
                                // Both handlers capture status: DoWork writes it and the
                                // completion handler reads it afterwards, so 42 rows give "42
                                // tables found.". If DoWork throws, status stays empty.
                                status = dt.Rows.Count.ToString() + " tables found.";

                            };
                            TestWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                Message msg = new Message();
                                msg.Title = "Connection Status";
                                msg.MessageContents = status;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                            };
                            TestWorker.RunWorkerAsync();

                        },
                        testParam => true
                    );
                }
                return _TestCommand;
            }        
        }
       RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand
                    (
                        addParam =>
                        {
                            // Same validation gate as the test command: a non-empty error text is
                            // shown and nothing is saved.
                            String ErrorStatus = Connection.Validate(false);

                            if (ErrorStatus.Length > 0)
                            {

                                Message msg = new Message();
                                msg.Title = "Error ";
                                msg.MessageContents = ErrorStatus;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;

                            }
                            /* Serialize this connection to a xml string */
                            StringBuilder sb = new StringBuilder();
                            try
                            {
                                // Serialisation happens on the UI thread before the worker starts,
                                // so the XML holds the model as it was when Save ran. A
                                // serialisation error lands in the catch below.
                                using (StringWriter sw = new StringWriter(sb))
                                {
                                    XmlSerializer x = new XmlSerializer(typeof(ConnectionModel));

                                    x.Serialize(sw, Connection);
                                }

                                /* Set up the background worker and hook the message busses. */
                                BackgroundWorker AddWorker = new BackgroundWorker();
                                AddWorker.WorkerReportsProgress = true;
                                AddWorker.WorkerSupportsCancellation = true;
                                String processID = Guid.NewGuid().ToString();
                                OpenStatusEvent e =
                                    new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Saving Connection", Title = "Saving: " + SourceName };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                                // Resolved from the container each time Save runs.
                                IProviderSourceProvider db = _Container.Resolve<IProviderSourceProvider>();
                                // The saved record carries the serialised model as a char array,
                                // the popup's user and group, and the full name of the
                                // OracleConnection type as its provider type.
                                ProviderSource source = new ProviderSource
                                {
                                    CreateDate = DateTime.Now,
                                    DatabaseID = _DatabaseID,
                                    GroupID = this.GroupID,
                                    Name = SourceName,
                                    ProviderType = typeof(OracleConnection).FullName,
                                    UserID = this.UserID,
                                    XML = sb.ToString().ToCharArray()
                                };
                                AddWorker.DoWork += (s, args) =>
                                {
                                    // A loaded ID means the source already exists, so it is
                                    // updated. Otherwise it is inserted as new.
                                    if (_DatabaseID.HasValue)
                                    { db.Update(source); }
                                    else
                                    { db.Insert(source); }
                                };
                                AddWorker.RunWorkerCompleted += (s, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                    // Database errors from DoWork arrive here as args.Error, not
                                    // in the surrounding catch, which covers only serialisation
                                    // and setup.
                                    if (args.Error != null)
                                    {
                                        Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                        return;
                                    }
                                    // After a successful save, the form is reset to an empty model
                                    // and the window stays maximised.
                                    ClearCommand.Execute(null);
                                    this.WindowState = PopupWindowState.Maximized;
                                };
                                AddWorker.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                Message msg = new Message();
                                msg.Title = "Database Error";
                                msg.MessageContents = "Error" + ex.Message.ToString();
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        },
                        addParam => true
                    );
                }
                return _AddCommand;
            }
        }
       public String SourceName
        {
            get 
            {
                // The getter reads through to the current model each time, so after Connection is
                // replaced it reports the new model's name.
                _SourceName = _Connection.DataSourceName;
                return _SourceName;
            }
            set
            {
                _SourceName = value;
                _Connection.DataSourceName = value;
                this.OnPropertyChanged("SourceName");
            }
        }
        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                // A source without an ID leaves any earlier _DatabaseID in place.
                if (s.DatabaseID.HasValue)
                { _DatabaseID = s.DatabaseID; }

                this.UserID = s.UserID;
                this.GroupID = s.GroupID;
                // The stored char array is turned back into a string and deserialised with the
                // same serializer type that Save uses.
                using (StringReader sr = new StringReader(new String(s.XML)))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(ConnectionModel));

                    ConnectionModel con = (ConnectionModel)xs.Deserialize(sr);
                    this.Connection = con;
                    // Must come after the Connection assignment. The SourceName setter writes into
                    // _Connection, so setting it first would put the name on the model that is
                    // about to be replaced.
                    this.SourceName = s.Name;
                }

            }
        }
        RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand
                    (
                        param =>
                        {
                            // Setting FocusStart to false and then true guarantees a change to
                            // true even if it was already true, so anything listening for it to
                            // become true is triggered again.
                            this.FocusStart = false;
                            // The model is replaced through the Connection setter, so the view
                            // rebinds to the blank settings.
                            Connection = new ConnectionModel();
                            this.FocusStart = true;
                            
                        },
                        param => true
                    );
                }
                return _ClearCommand;
            }
        }
    }
}
