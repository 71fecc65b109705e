/*
 * Builds, checks and saves a SQL Server connection as an import source, using a popup form. The
 * bound SQLServerConnection in Connection is the shared state. The dropdown lists feed its
 * choices, TestCommand opens it on a background worker, AddCommand validates it, serializes it to
 * XML and hands it to the resolved IProviderSourceProvider, and SetProvider fills it back from a
 * stored ProviderSource. Every database call runs inside a BackgroundWorker, and the commands that
 * show a status dialog open and close it through the event aggregator with one GUID per job. The
 * user sees results and errors only through published DisplayMessageEvent messages, and the
 * TestXxxSQL commands run fixed statements against a PriraVikTest table through SQLServerHelper.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Base;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.XmlConverter;
using PriraVik.Desktop.Import.SQL.Models;
using PriraVik.Desktop.Import.SQL.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;
using RDV = PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Import.SQL.ViewModels
{
    /// <summary>
    /// Popup view model for defining a SQL Server import source. The user edits Connection, tests
    /// it with TestCommand and stores it with AddCommand. SetProvider loads an existing source, and
    /// the TestXxxSQL commands run fixed statements against the PriraVikTest table.
    /// </summary>
    public class SQLServerSetupViewModel : PopupDataSourceViewModelBase, ISQLServerSetupViewModel
    {
        /// <summary>
        /// Carries every status dialog open and close and every message shown to the user; the view
        /// model never displays anything itself.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used in AddCommand to resolve IProviderSourceProvider at the moment of saving, not at
        /// construction.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Receives the full exception text from the outer catch blocks, always under the category
        /// "Import Provider SQL Server" at high priority.
        /// </summary>
        private ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Null while the form describes a new source. SetProvider copies the stored source's
        /// DatabaseID here, and AddCommand then calls Update instead of Insert when it has a value.
        /// ClearCommand does not change it.
        /// </summary>
        private Int32? _DatabaseID;
        /// <summary>
        /// Option lists for the view's dropdowns. The constructor fills each one by adding the
        /// items of the matching static set on SQLServerConnection to a new list, so adding to or
        /// removing from these lists leaves those sets as they were.
        /// </summary>
        private List<string> _TrueFalse;
        private List<string> _YesNo;
        private List<string> _ApplicationIntent;
        private List<string> _NetworkLibrary;
        private List<string> _TransactionBinding;
        private List<string> _TypeSystemVersion;
        private List<string> _LanguageType;
        /// <summary>
        /// Caption of the save button. The constructor sets it to "Add", and SetProvider changes it
        /// to "Update" when the loaded source has a DatabaseID.
        /// </summary>
        private string _ButtonText;
        /// <summary>
        /// Stored as the Name of the saved ProviderSource and shown in the title of the saving
        /// dialog; SetProvider fills it from a loaded source.
        /// </summary>
        private string _SourceName;

        /// <summary>
        /// The connection being edited. The test commands read its ConnectionString inside DoWork,
        /// on the worker thread, while AddCommand serializes it before its worker starts.
        /// </summary>
        private SQLServerConnection _Connection;

        /// <summary>
        /// Each command field stays null until its property is first read; the getter then creates
        /// the RelayCommand once and returns that same instance afterwards.
        /// </summary>
        private RelayCommand _ClearCommand;
        private RelayCommand _TestCommand;
        private RelayCommand _AddCommand;

        /// <summary>
        /// Commands that run fixed statements against PriraVikTest. None of them reads the command
        /// parameter, and their can-execute delegates always return true.
        /// </summary>
        private RelayCommand _TestQuerySearchCriteriaCommand;
        private RelayCommand _TestQuerySQLCommand;
        private RelayCommand _TestDeleteSQLCommand;
        private RelayCommand _TestUpdateSQLCommand;
        private RelayCommand _TestInsertSQLCommand;

        /// <summary>
        /// The base constructor receives the view, the container, the display strings and
        /// PopupWindowState.Minimized, which is the same state AddCommand sets after a successful
        /// save.
        /// </summary>
        public SQLServerSetupViewModel(ISQLServerSetupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry) : base(view, container, "SQL Server Connection String Manager", "Import Provider SQL Server", "SQLServerConnectionStringManager", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Stays "Add" unless SetProvider loads a source with a DatabaseID.
            this.ButtonText = "Add";

            // Each list is assigned through its property, so the view gets a change notification
            // for it, and then filled from SQLServerConnection.
            TrueFalse = new List<string>();
            TrueFalse.AddRange(SQLServerConnection.TrueFalseTypes);

            YesNo = new List<string>();
            YesNo.AddRange(SQLServerConnection.YesNoTypes);

            // A fresh connection, so the bindings have an object to edit before SetProvider runs
            // or the user types anything.
            this.Connection = new SQLServerConnection();

            ApplicationIntent = new List<string>();
            ApplicationIntent.AddRange(SQLServerConnection.ApplicationIntentTypes);

            NetworkLibrary = new List<string>();
            NetworkLibrary.AddRange(SQLServerConnection.NetworkLibraryTypes);

            TransactionBinding = new List<string>();
            TransactionBinding.AddRange(SQLServerConnection.TransactionBindingTypes);

            TypeSystemVersion = new List<string>();
            TypeSystemVersion.AddRange(SQLServerConnection.TypeSystemVersionTypes);

            LanguageType = new List<string>();
            LanguageType.AddRange(SQLServerConnection.LanguageTypes);
        }

        #region Properties
        public List<string> TrueFalse
        {
            get { return _TrueFalse; }
            set
            {
                _TrueFalse = value;
                // Inside this setter, GetCurrentMethod().Name is "set_TrueFalse". Dropping its
                // first four characters leaves "TrueFalse", the name passed to OnPropertyChanged.
                // Every setter below uses the same step, so the notified name always follows the
                // property's own name.
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public List<string> YesNo
        {
            get { return _YesNo; }
            set
            {
                _YesNo = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public List<string> ApplicationIntent
        {
            get { return _ApplicationIntent; }
            set
            {
                _ApplicationIntent = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }
        public List<string> NetworkLibrary
        {
            get { return _NetworkLibrary; }
            set
            {
                _NetworkLibrary = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public List<string> TransactionBinding
        {
            get { return _TransactionBinding; }
            set
            {
                _TransactionBinding = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public List<string> TypeSystemVersion
        {
            get { return _TypeSystemVersion; }
            set
            {
                _TypeSystemVersion = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public List<string> LanguageType
        {
            get { return _LanguageType; }
            set
            {
                _LanguageType = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public String ButtonText
        {
            get { return _ButtonText; }
            set
            {
                _ButtonText = value;
                // Same "set_" stripping: "set_ButtonText" becomes "ButtonText", so the bound
                // button caption refreshes when SetProvider switches it to "Update".
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public String SourceName
        {
            get { return _SourceName; }
            set
            {
                _SourceName = value;
                // Notifies "SourceName" so the name field shows the value SetProvider loads.
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag

            }
        }

        public SQLServerConnection Connection
        {
            get { return _Connection; }
            set
            {
                // Replacing the whole object raises one notification for "Connection".
                // ClearCommand and SetProvider both swap the object this way instead of editing
                // its fields, so bindings to its members re-read from the new instance.
                _Connection = value;
                this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); //Get the property inside of Call Tag
            }
        }

        #endregion
        #region Commands

        public ICommand ClearCommand
        {
            get
            {
                // Built on first access, so the view and AddCommand share the same ClearCommand
                // instance.
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        // FocusStart goes false before Connection is replaced and
                                        // true after, so anything that reacts to it turning true
                                        // sees the new, blank connection.
                                        this.FocusStart = false;
                                        this.Connection = new SQLServerConnection();
                                        this.FocusStart = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The same handling appears in every command: the
                                        // exception message is shown in an "Error-" titled
                                        // message, and the full exception text is logged.
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    // Clear can always run, even while a save worker is still in
                                    // progress.
                                    return true;
                                }
                                );
                }

                return _ClearCommand;
            }
        }

        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        // Shared by both worker handlers. DoWork writes it on the
                                        // background thread, and RunWorkerCompleted, which only
                                        // runs after DoWork ends, publishes it.
                                        string status = "";

                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = true;
                                        // A new GUID per test run. The same value goes on the open
                                        // event and on the later close event, so the status dialog
                                        // for this run is the one that closes.
                                        string processID = Guid.NewGuid().ToString();
                                        OpenStatusEvent _osep = new OpenStatusEvent();
                                        // The status dialog is opened without a cancel option, so
                                        // the test runs until TestConnection.Test returns.
                                        _osep.AllowCancel = false;
                                        _osep.JobGUID = processID;
                                        _osep.Message = "Connecting to database";
                                        _osep.Title = "Testing connection";
                                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(_osep);

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Whatever text TestConnection.Test returns becomes
                                            // the body of the "Connection Status" message
                                            // unchanged.
                                            status = TestConnection.Test(this.Connection.ConnectionString);
                                        });
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                            // The close event is published before the result
                                            // message, so the status dialog closes first and then
                                            // the outcome is shown.
                                            StatusCancel _stat = new StatusCancel();
                                            _stat.JobGUID = processID;
                                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(_stat);

                                            Message Title = new Message { Title = "Connection Status", MessageContents = status };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        });
                                        // RunWorkerAsync returns at once, so the command finishes
                                        // while the connection test is still running on the
                                        // worker.
                                        worker.RunWorkerAsync();

                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        // Validate returns error text, and any text of length
                                        // above zero blocks the save. The errors are shown, and
                                        // the method returns before any XML is built or any status
                                        // dialog is opened.
                                        string test = this.Connection.Validate();
                                        if(test.Length > 0)
                                        {
                                            Message Title1 = new Message { Title = "Error", MessageContents = test };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title1);
                                            return;
                                        }

                                        // This inner try covers serializing, resolving the
                                        // provider and building the source. A failure there is
                                        // shown as "Database Error" without logging, while the
                                        // outer catch both shows and logs.
                                        try
                                        {
                                            //Serialize the current configuration and save it off as a source for this provider
                                            StringBuilder sb = new StringBuilder();
                                            using (StringWriter sw = new StringWriter(sb))
                                            {
                                                // Serialization runs on the UI thread before the
                                                // worker starts, so the stored XML is the connection
                                                // exactly as it was when Add was pressed, even if
                                                // the form changes during the save.
                                                XmlSerializer serializer = new XmlSerializer(typeof(SQLServerConnection));
                                                serializer.Serialize(sw, this.Connection);
                                            }

                                            BackgroundWorker worker;
                                            worker = new BackgroundWorker();
                                            worker.WorkerReportsProgress = true;
                                            worker.WorkerSupportsCancellation = true;
                                            string processID = Guid.NewGuid().ToString();
                                            OpenStatusEvent _osep = new OpenStatusEvent();
                                            _osep.AllowCancel = false;
                                            _osep.JobGUID = processID;
                                            _osep.Message = "Saving Connection";
                                            _osep.Title = "Saving: " + this.SourceName;
                                            // The dialog title carries the source name. For
                                            // example, a SourceName of "Sales" gives the title
                                            // "Saving: Sales".
                                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(_osep);

                                            // Resolved fresh for each save and captured by the
                                            // DoWork delegate below.
                                            PriraVik.Client.Infrastructure.DataProviders.IProviderSourceProvider database = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IProviderSourceProvider>();

                                            BusinessObjects.ProviderSource source = new BusinessObjects.ProviderSource();
                                            // CreateDate is set to the local time on every save,
                                            // including updates.
                                            source.CreateDate = DateTime.Now;
                                            source.DatabaseID = this._DatabaseID;
                                            // GroupID and UserID come from the base view model;
                                            // SetProvider sets them from a loaded source, so an
                                            // update keeps the stored owner.
                                            source.GroupID = this.GroupID;
                                            source.Name = this.SourceName;
                                            // Records the full type name of SQLConnection, not of
                                            // SQLServerConnection, whose XML is the one stored.
                                            source.ProviderType = typeof(SQLConnection).FullName;
                                            source.UserID = this.UserID;
                                            // The XML is stored as a char array; SetProvider turns
                                            // it back into a string with new string(s.XML) before
                                            // deserializing.
                                            source.XML = sb.ToString().ToCharArray();

                                            worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                            {
                                                // A DatabaseID taken from SetProvider means the
                                                // stored row is updated; without one a new source is
                                                // inserted.
                                                if (this._DatabaseID.HasValue)
                                                {
                                                    database.Update(source);
                                                }
                                                else
                                                {
                                                    database.Insert(source);
                                                }
                                            });
                                            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                            {
                                                StatusCancel _stat = new StatusCancel();
                                                _stat.JobGUID = processID;
                                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(_stat);
                                                // args.Error holds any exception thrown by Update or
                                                // Insert. In that case the form keeps its values and
                                                // stays open, so the user can correct them and press
                                                // the button again.
                                                if (args.Error != null)
                                                {
                                                    Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                                    return;
                                                }
                                                // After a successful save, the form gets a blank
                                                // connection through ClearCommand, and the popup is
                                                // minimized.
                                                this.ClearCommand.Execute(null);
                                                this.WindowState = PopupWindowState.Minimized;
                                            });
                                            worker.RunWorkerAsync();

                                        }
                                        catch (Exception ex)
                                        {
                                            Message Title = new Message { Title = "Database Error", MessageContents = "Error" + ex.Message.ToString() };
                                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _AddCommand;
            }
        }

        public ICommand TestQuerySearchCriteriaCommand
        {
            get
            {
                if (_TestQuerySearchCriteriaCommand == null)
                {
                    _TestQuerySearchCriteriaCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        // No status dialog is opened for this command or for the
                                        // other TestXxxSQL commands, so their completion handlers
                                        // have nothing to close.
                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Builds a sample criteria set. Orders is the primary
                                            // table, Customers and Products are also requested,
                                            // and the two joins link Products.ProductID and
                                            // Customers.CustomerID to the matching Orders columns.
                                            SQLServerQueryBuilder sql = new SQLServerQueryBuilder();

                                            SelectionCriteria sc = new SelectionCriteria();
                                            sc.PrimaryTable = "Orders";

                                            sc.RequestedTables.Add(new Table() { Name = "Orders" });
                                            sc.RequestedTables.Add(new Table() { Name = "Customers" });
                                            sc.RequestedTables.Add(new Table() { Name = "Products" });

                                            // Each SelectionJoin pairs a Primary column with a
                                            // Secondary column, here the lookup table's key with
                                            // the Orders column of the same name.
                                            SelectionJoin join = new SelectionJoin();
                                            join.Primary = new DataSourceColumn() { DataSourceName = "Products", ColumName = "ProductID" };
                                            join.Secondary = new DataSourceColumn() { DataSourceName = "Orders", ColumName = "ProductID" };
                                            sc.Joins.Add(join);

                                            join = new SelectionJoin();
                                            join.Primary = new DataSourceColumn() { DataSourceName = "Customers", ColumName = "CustomerID" };
                                            join.Secondary = new DataSourceColumn() { DataSourceName = "Orders", ColumName = "CustomerID" };
                                            sc.Joins.Add(join);

                                            // A filter on Orders.OrderID with ColumnType string,
                                            // so its single value "1" is held as text.
                                            SelectionValue value = new SelectionValue() { DataSourceName ="Orders", ColumName = "OrderID", ColumnType = typeof(string) };
                                            value.Values.Add("1");
                                            sc.Values.Add(value);


                                            string sqlString = String.Empty;

                                            // The query text is shown in a "Query" message before
                                            // the records are read.
                                            Message Title1 = new Message { Title = "Query", MessageContents = sqlString };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title1);


                                            // GetRecords returns a DataTable, and the using block
                                            // below disposes it after its rows have been
                                            // formatted.
                                            DataTable dt = SQLServerHelper.GetRecords(sqlString, this.Connection.ConnectionString);
                                            using (dt)
                                            {
                                                string record = String.Empty;
                                                // Each row becomes one line of name=value pairs with
                                                // trimmed values. For example, a row with Name
                                                // "Jordan " and Phone "5550100001" gives
                                                // "Name=Jordan,Phone=5550100001," followed by a
                                                // newline, so every field, including the last, ends
                                                // in a comma.
                                                foreach (DataRow row in dt.Rows)
                                                {
                                                    foreach (DataColumn col in dt.Columns)
                                                    {
                                                        record += col.ColumnName + "=" + row[col.ColumnName].ToString().Trim() + ",";
                                                    }
                                                    record += System.Environment.NewLine;
                                                }
                                                // All rows go into a single "Records" message, so
                                                // its length grows with the size of the result.
                                                Message Title = new Message { Title = "Records", MessageContents = record };
                                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);

                                            }
                                        });
                                        // The completion handler is empty: the result is published
                                        // from DoWork, and there is no dialog to close.
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                        });
                                        worker.RunWorkerAsync();
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestQuerySearchCriteriaCommand;
            }
        }

        public ICommand TestQuerySQLCommand
        {
            get
            {
                if (_TestQuerySQLCommand == null)
                {
                    _TestQuerySQLCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Reads every row of the PriraVikTest table and shows
                                            // the rows in one message, in the same format as the
                                            // search criteria test.
                                            DataTable dt = SQLServerHelper.GetRecords("select * from PriraVikTest", this.Connection.ConnectionString);
                                            // The using block disposes the DataTable once the text
                                            // has been built.
                                            using (dt)
                                            {
                                                string record = String.Empty;
                                                foreach (DataRow row in dt.Rows)
                                                {
                                                    foreach (DataColumn col in dt.Columns)
                                                    {
                                                        record += col.ColumnName + "=" + row[col.ColumnName].ToString().Trim() + ",";
                                                    }
                                                    record += System.Environment.NewLine;
                                                }
                                                Message Title = new Message { Title = "Records", MessageContents = record };
                                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);

                                            }
                                        });
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                        });
                                        worker.RunWorkerAsync();
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestQuerySQLCommand;
            }
        }

        public ICommand TestDeleteSQLCommand
        {
            get
            {
                if (_TestDeleteSQLCommand == null)
                {
                    _TestDeleteSQLCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Removes every row named 'Jordan', including all the
                                            // rows added by repeated runs of the insert test.
                                            string sql = "delete from PriraVikTest where Name = 'Jordan'";
                                            // RunNonQuery uses the connection string current when
                                            // DoWork runs, not the one saved by AddCommand.
                                            SQLServerHelper.RunNonQuery(sql, this.Connection.ConnectionString);
                                        });
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                        });
                                        worker.RunWorkerAsync();
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestDeleteSQLCommand;
            }
        }

        public ICommand TestUpdateSQLCommand
        {
            get
            {
                if (_TestUpdateSQLCommand == null)
                {
                    _TestUpdateSQLCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Sets the same phone on every 'Jordan' row. If the
                                            // delete test ran last, it matches no rows.
                                            string sql = "update PriraVikTest set Phone = '5550100001' where Name = 'Jordan'";
                                            SQLServerHelper.RunNonQuery(sql, this.Connection.ConnectionString);
                                        });
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                        });
                                        worker.RunWorkerAsync();
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestUpdateSQLCommand;
            }
        }

        public ICommand TestInsertSQLCommand
        {
            get
            {
                if (_TestInsertSQLCommand == null)
                {
                    _TestInsertSQLCommand = new RelayCommand(
                                (param) =>
                                {
                                    try
                                    {
                                        BackgroundWorker worker;
                                        worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;

                                        worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                        {
                                            // Values are given by position with no column list, so
                                            // this relies on PriraVikTest having exactly a name
                                            // column followed by a phone column. Each run adds
                                            // another 'Jordan' row.
                                            string sql = "insert into PriraVikTest values ('Jordan', '5550100002')";
                                            // Runs with the form's current connection string, so
                                            // it writes to whichever database the form points at.
                                            SQLServerHelper.RunNonQuery(sql, this.Connection.ConnectionString);
                                        });
                                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                        });
                                        worker.RunWorkerAsync();
                                    }
                                    catch (Exception ex)
                                    {
                                        Message Title = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Title);
                                        this._Logger.Log(ex.ToString(), "Import Provider SQL Server", Priority.High, 0, TraceEventType.Error);
                                    }
                                },
                                (param) =>
                                {
                                    return true;
                                }
                                );
                }

                return _TestInsertSQLCommand;
            }
        }

        #endregion

        /// <summary>
        /// Loads a stored source into the form. A null source leaves every field and the connection
        /// as they were.
        /// </summary>
        public override void SetProvider(PriraVik.BusinessObjects.ProviderSource s)
        {
            if (s != null)
            {
                // Only a source with a DatabaseID changes the button to "Update". Otherwise the
                // caption stays as it was, which is "Add" for a freshly built view model.
                if (s.DatabaseID.HasValue)
                {
                    this.ButtonText = "Update";
                }
                // Copied even when null, so a source without an ID is saved with Insert by
                // AddCommand.
                this._DatabaseID = s.DatabaseID;
                // UserID and GroupID are carried over so that AddCommand writes them back
                // unchanged.
                this.UserID = s.UserID;
                this.GroupID = s.GroupID;

                // Reverses AddCommand's storage: the char array becomes a string, and an
                // XmlSerializer for the same SQLServerConnection type reads it back.
                using (StringReader sr = new StringReader(new string(s.XML)))
                {
                    var deserializer = new XmlSerializer(typeof(SQLServerConnection));
                    SQLServerConnection sscCurrent = (SQLServerConnection)deserializer.Deserialize(sr);
                    // Replacing Connection as a whole raises its change notification, so every
                    // bound field shows the loaded values; the source name is set right after.
                    this.Connection = sscCurrent;
                    this.SourceName = s.Name;
                }
            }
        }

    }
}
