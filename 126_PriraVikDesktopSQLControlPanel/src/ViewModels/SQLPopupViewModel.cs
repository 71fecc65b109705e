/*
 * Backs the popup SQL console: the user's text lives in SQL, RunCommand executes it and publishes
 * the outcome through Message and Table, and ClearCommand resets all three. Each run resolves a
 * new ISQLConnection, opens a status dialog keyed by a fresh GUID, does the database work on a
 * BackgroundWorker, and closes the dialog with the same GUID when the worker completes. The preset
 * commands overwrite SQL with a fixed query and then execute RunCommand, so the user's current
 * text is replaced. The two purge commands first run DELETE statements on their own worker and
 * then use RunCommand to display the emptied table, while WriteCommand writes flag files to disk
 * and does not touch the database.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.SQLControlPanel.Models;
using PriraVik.Desktop.SQLControlPanel.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data;
using System.Windows.Input;

namespace PriraVik.Desktop.SQLControlPanel.ViewModels
{
    public class SQLPopupViewModel : PopupViewModelBase, ISQLPopupViewModel
    {
        //this is here as an example of how to store and use the injected services for evens, logs, and security
        //this constructor injection has to be registered in ModuleBootstrapper RegisterViewsAndServices()
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _PurgePickupsCommand;
        private RelayCommand _ListTablesCommand;
        private RelayCommand _ListMigrationsCommand;
        private RelayCommand _PurgeShippingCommand;
        private RelayCommand _WriteCommand;


        /// <summary>
        /// The base receives the view, the container, the window title, the module name, a screen
        /// key and the initial window state; the commands below resolve their SQL provider from the
        /// stored container.
        /// </summary>
        public SQLPopupViewModel(ISQLPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Run SQL Command", Models.ModuleName.Name, "SQLCommandScreen", PopupWindowState.Normal)
        {
                _EventAggregator = eventaggregator;
                _Container = container;
                _Logger = logger;
                _SecurityRegistry = securityRegistry;
        }


        /// <summary>
        /// A standard information_schema query, so it lists table names without depending on this
        /// application's own tables; ListTablesCommand copies it into SQL before running it.
        /// </summary>
        private string _ListTables = "SELECT TABLE_NAME FROM information_schema.tables ORDER BY TABLE_NAME";
        private string _SQL = "";
        /// <summary>
        /// Bound to the console text; setting it raises PropertyChanged so the editor shows the
        /// text that the preset commands write before they run it.
        /// </summary>
        public string SQL
        {
            get
            {
                return _SQL;
            }
            set
            {
                _SQL = value;
                OnPropertyChanged("SQL");
            }
        }
        /// <summary>
        ///     Deletes all pickup items, then shows the pickup table
        /// </summary>
        public ICommand PurgePickupsCommand
        {
            get
            {
                // The command is built on first read and then cached, with a CanExecute that
                // always returns true; every command getter here follows this pattern.
                if (_PurgePickupsCommand == null)
                    _PurgePickupsCommand = new RelayCommand(param =>
                        {
                            var bw = new System.ComponentModel.BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            // Resolved on the UI thread before the worker starts, so the
                            // background delegate uses only this captured instance.
                            var sqlProvider = _Container.Resolve<ISQLConnection>();

                            string processID = System.Guid.NewGuid().ToString();
                            var statusArgs = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Purging Database",
                                Title = "Purging Database"
                            };
                            // The status dialog opens before the worker starts; the GUID in
                            // processID is what the completion handler later sends to close this
                            // same dialog.
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusArgs);

                            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(
                                                                    delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                                                                    {
                                                                        // "WHERE 1=1" matches every row, so this empties
                                                                        // PickupItems; an exception from RunNonQuery is
                                                                        // caught by the BackgroundWorker and passed to the
                                                                        // completion handler as args.Error.
                                                                        string SQL = "DELETE from PickupItems WHERE 1=1";

                        
                                                                        sqlProvider.RunNonQuery(SQL);                                                                                                                                                                                
                                                                        return;
                                                                    });

                            // BackgroundWorker raises this on the thread that called
                            // RunWorkerAsync, so setting SQL and running RunCommand happen on the
                            // UI thread; the dialog closes and the select runs in every case,
                            // including after a failed delete.
                            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
                                delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                                    {
                                        JobGUID = processID
                                    });

                                    // Placing a SELECT in SQL makes RunCommand send it to GetRows,
                                    // showing what remains in the table: zero rows after a
                                    // successful purge.
                                    SQL = "Select * from PickupItems";                             
                                    RunCommand.Execute(null);

                                    return;
                                });

                            bw.RunWorkerAsync();


                            return;
                        }, param => true);

                return _PurgePickupsCommand;
            }
        }
        /// <summary>
        ///     Lists the tables of the database
        /// </summary>
        public ICommand ListTablesCommand
        {
            get
            {
                if (_ListTablesCommand == null)
                    _ListTablesCommand = new RelayCommand(param =>
                        {

                            // Replaces the user's text with the stored query and runs it through
                            // RunCommand, so the result lands in Table like any typed query.
                            SQL = _ListTables;
                            RunCommand.Execute(null);
                            

                            return;
                        }, param => true);

                return _ListTablesCommand;
            }
        }
        /// <summary>
        ///     Lists the applied migrations
        /// </summary>
        public ICommand ListMigrationsCommand
        {
            get
            {
                if (_ListMigrationsCommand == null)
                    _ListMigrationsCommand = new RelayCommand(param =>
                        {

                            // Reads the migration history table in MigrationID order; the text
                            // contains SELECT, so RunCommand treats it as a row query.
                            SQL = "SELECT * from  __MigrationHistory order by MigrationID";
                            RunCommand.Execute(null);


                            return;
                        }, param => true);

                return _ListMigrationsCommand;
            }
        }
        /// <summary>
        ///     Deletes all open and processed shipment items, then shows the shipment table
        /// </summary>
        public ICommand PurgeShippingCommand
        {
            get
            {
                if (_PurgeShippingCommand == null)
                    _PurgeShippingCommand = new RelayCommand(param =>
                        {
                            var bw = new System.ComponentModel.BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            var sqlProvider = _Container.Resolve<ISQLConnection>();

                            string processID = System.Guid.NewGuid().ToString();
                            var statusArgs = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Purging Database",
                                Title = "Purging Database"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusArgs);

                            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(
                                                                    delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                                                                    {
                                                                        // The two deletes run in this order on the worker
                                                                        // thread; if the OpenShipmentItems delete throws,
                                                                        // the ShipmentItems delete is not attempted and the
                                                                        // exception goes to the completion handler.
                                                                        string SQL = "DELETE from OpenShipmentItems WHERE 1=1";

                                                                        string SQL1 = "DELETE from ShipmentItems WHERE 1=1";

                                                                        sqlProvider.RunNonQuery(SQL);
                                                                        sqlProvider.RunNonQuery(SQL1);                                                                                                                                                                                
                                                                        return;
                                                                    });

                            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
                                delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                                    {
                                        JobGUID = processID
                                    });
                                    // Only ShipmentItems is displayed afterwards, although
                                    // OpenShipmentItems was also emptied.
                                    SQL = "Select * from ShipmentItems";                                                                   
                                    RunCommand.Execute(null);

                                    return;
                                });

                            bw.RunWorkerAsync();


                            return;
                        }, param => true);

                return _PurgeShippingCommand;
            }
        }
        /// <summary>
        ///     Writes a schema update flag file for every enabled module
        /// </summary>
        public ICommand WriteCommand
        {
            get
            {
                if (_WriteCommand == null)
                    _WriteCommand = new RelayCommand(param =>
                        {
                            try
                            {
                                // The catalog is created and loaded on every execution, so the
                                // flags follow the module list as saved at that moment.
                                PriraVik.Client.Infrastructure.Modules.ModuleCatalog moduleCatalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
                                moduleCatalog.Load();

                                // One stamp is shared by every file written in this run: two-digit
                                // month, day, four-digit year, 12-hour clock hour, minutes,
                                // seconds and five fraction digits, 19 digits in all.
                                string timestring = System.DateTime.Now.ToString("MMddyyyyhhmmssfffff");
                                
                                foreach (var module in moduleCatalog.Modules)
                                {
                                    if (module.Enabled == true)
                                    {
                                        // Drops the text from the last dot onward, so an
                                        // AssemblyName of "PriraVik.Desktop.SQLControlPanel.dll"
                                        // gives "PriraVik.Desktop.SQLControlPanel"; a name with no
                                        // dot makes LastIndexOf return -1, Substring throws, and
                                        // the catch below ends the loop for all remaining modules.
                                        var Name = module.AssemblyName.Substring(0, module.AssemblyName.LastIndexOf("."));
                                        // The file name is the stamp, an underscore, the module
                                        // name and "_SchemaUpdate.CFG", appended directly to
                                        // DatabaseSchemaUpdateFlagPath with no separator added
                                        // between them.
                                        string path = PriraVik.Client.Infrastructure.Paths.DatabaseSchemaUpdateFlagPath + timestring + "_" + Name + "_SchemaUpdate.CFG";
                                        // An existing file at the same path is left as it is
                                        // rather than overwritten.
                                        if (!System.IO.File.Exists(path))
                                        {                                            
                                            System.IO.File.WriteAllText(path, Name);
                                            // The file's only content is the module name; its
                                            // access is then adjusted through the infrastructure
                                            // helper.
                                            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(path);
                                        }
                                    }
                                }                        
                            }
                            catch (Exception)
                            {
                                //fail silently                             
                            }                        


                            return;
                        }, param => true);

                return _WriteCommand;
            }
        }
        
        /// <summary>
        /// The result grid is replaced as a whole object rather than filled in place, and each
        /// replacement raises PropertyChanged so the bound grid rebinds.
        /// </summary>
        private DataTable _Table;
        public DataTable Table
        {
            get { return _Table; }
            set { _Table = value; OnPropertyChanged("Table");}
           
        }
        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }

        }
        private RelayCommand _RunCommand;
        public ICommand RunCommand
        {
            get
            {
                if (_RunCommand == null)
                    _RunCommand = new RelayCommand(param =>
                        {
                            try
                            {                               
                                // Clearing Message and Table first removes the previous result
                                // while the new statement runs.
                                Message = "";
                                Table = new DataTable();

                                var sqlProvider = _Container.Resolve<ISQLConnection>();
                                var bw = new System.ComponentModel.BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;

                                var processID = System.Guid.NewGuid().ToString();
                                var statusArgs = new OpenStatusEvent()
                                {                                    
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Running SQL Command",
                                    Title = "Running Command"
                                    
                                };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusArgs);

                                // table and msg are written by the worker delegate and read by the
                                // completion handler, so the bound properties themselves are set
                                // only on the UI thread.
                                var table = new DataTable();
                                var msg = "";
                                // The text is trimmed and captured here, so edits made to SQL
                                // while the worker runs do not change what is executed; a null SQL
                                // throws at this point and is reported by the outer catch as an
                                // "SQL Error" message.
                                var strSQL = SQL.Trim();

                                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(
                                                                        delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                                                                        {
                                                                            try 
                                                                            {
                                                                                                                                                      
                                                                                // Any statement containing SELECT anywhere, in any
                                                                                // letter case, goes to GetRows. For example, "select
                                                                                // name from users" fills the table and gives "3 rows
                                                                                // returned." for three rows, while "delete from t"
                                                                                // goes to RunNonQuery and gives "5 rows changed."
                                                                                // when five rows are removed. Because this is a
                                                                                // substring test, an UPDATE with a SELECT subquery
                                                                                // is also sent to GetRows.
                                                                                if (strSQL.ToUpper().Contains("SELECT"))
                                                                                {
                                                                                    table = sqlProvider.GetRows(strSQL);
                                                                                    msg = table.Rows.Count + " rows returned.";
                                                                                }
                                                                                else
                                                                                {
                                                                                    int changed = sqlProvider.RunNonQuery(strSQL);
                                                                                    msg = changed.ToString() + " rows changed.";
                                                                                }
                                                                            }
                                                                            catch (Exception ex)                                                                             
                                                                            {
                                                                                // Failures become text in msg instead of
                                                                                // propagating, so the completion handler always has
                                                                                // a message to show and Table stays the empty table
                                                                                // created above.
                                                                                string ermessage = GetException(ex);
                                                                                msg = "Error running SQL statement.\n" + ermessage;
                                                                            }                                                                            
                                                                            return;
                                                                        });

                                // Runs on the UI thread after DoWork ends: the dialog is closed by
                                // its GUID, and the captured results are copied into the bound
                                // properties.
                                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
                                    delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
                                    {
                                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                                        {
                                            JobGUID = processID
                                        });                                                                                                                            
                                        Message = msg;                                        
                                        Table = table;
                            
                                        return;
                                    });

                                bw.RunWorkerAsync();
                    

                            }
                            catch (Exception ex)
                            {
                                // This catch receives only exceptions from the synchronous setup,
                                // such as a failed Resolve; errors from the statement itself are
                                // handled inside DoWork.
                                var message = new PriraVik.Client.Infrastructure.Message();
                                message.Title = "SQL Error";
                                message.MessageContents = ex.Message;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);                                
                            }


                            return;
                        }, param => true);

                return _RunCommand;
            }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                        {
                            // FocusStart is set to false before the fields are cleared and back to
                            // true afterwards, so every clear ends with a change to true whatever
                            // its earlier value.
                            FocusStart = false;
                            Message = "";
                            Table = new DataTable();
                            SQL = "";
                            FocusStart = true;


                            return;
                        }, param => true);

                return _ClearCommand;
            }
        }


        /// <summary>
        /// Builds the message recursively down the InnerException chain, with one "Error:" line per
        /// level and a newline before and after each; an exception "A" wrapping "B" yields NewLine
        /// + "Error: A" + NewLine + NewLine + "Error: B" + NewLine.
        /// </summary>
        public string GetException(Exception ex)
        {
            //Message Handling
            var msg = "";
           
            msg = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;
            
            if (ex.InnerException != null)
            {
                msg += GetException(ex.InnerException);
            }

            return msg;
        }

    }
}
