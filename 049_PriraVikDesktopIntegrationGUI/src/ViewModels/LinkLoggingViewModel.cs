/*
 * Collects diagnostic output that arrives as Prism event-aggregator events and keeps it in
 * bounded, newest-first collections and strings for a logging view. The constructor subscribes
 * handlers for action, field, debug, write-back and object-log events, and most of these handlers
 * pass their updates to the UI dispatcher with BeginInvoke. A FileSystemWatcher on the logging
 * folder rereads two text log files on a background task and joins them into DBLog. When a
 * LinkLoggingView is added to the content region, the shared ILinkLoggingEnabled flag and the
 * watcher are switched on, and removing the view switches both off. Dispose reverses the
 * subscriptions and releases the watcher.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure.Services.Requests;
using PriraVik.Client.Infrastructure.Services.Decisions;
using System.IO.IsolatedStorage;
using PriraVik.Client.Infrastructure.Net;
using System.Reflection;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Shared state is the ILinkLoggingEnabled instance resolved from the container: several
    /// handlers below check its Enabled flag, and only the region handler sets it.
    /// </summary>
    public class LinkLoggingViewModel : ViewModelBase, ILinkLoggingViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IRegionManager _regions;
        private Boolean _DisplayLog;
        private String _ActionLog;
        private ObservableCollection<ExportObject> _SaveLogs;
        private ExportObject _SelectedSaveLog;
        private ObservableCollection<ActionLog> _ActionLogs;
        private RelayCommand _ClearActionLogCommand;
        private RelayCommand _ViewLogCommand;
        private LoggingDataSet _SelectedLog;
        /// <summary>
        /// Created when the object is built so that FileWatchers can configure it from the
        /// constructor; Dispose sets it to null, which is why later code checks it before use.
        /// </summary>
        private FileSystemWatcher _watcher = new FileSystemWatcher();

        /// <summary>
        /// Bare file names: UpdateDBLog compares them against FileSystemEventArgs.Name and appends
        /// them to Paths.LoggingPath when reading.
        /// </summary>
        string odbcLogPath = "ODBCProviderLog.txt";
        string generalDBLogPath = "ImportExportSQLLog.txt";


        public LinkLoggingViewModel(ILinkLoggingView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Link User Interface")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.Caption = "Link Logging";

            // The collections are created before the event subscriptions at the end of the
            // constructor, so a handler never finds them null.
            ActionLogs = new ObservableCollection<ActionLog>();

            _regions = _Container.Resolve<IRegionManager>();
            // Hooks the content region's view list so this view model can react when its view is
            // shown or removed.
            _regions.Regions[RegionNames.ContentRegion].Views.CollectionChanged += new NotifyCollectionChangedEventHandler(LinkLoggingViewModel_CollectionChanged);


            // FileWatchers turns event raising on right away, so database log updates can arrive
            // before the view has been added to the region.
            FileWatchers();


            ObjectLogs = new ObservableCollection<LoggingDataSet>();
            SaveLogs = new ObservableCollection<ExportObject>();


            if (DisplayLinkLogging.Show)
            {
                // Sets the backing field directly, which skips the setter's DisplayLinkLogging.Set
                // call and its change notification during construction.
                _DisplayLog = true;
            }

            _EventAggregator.GetEvent<DebugPrint>().Subscribe(WriteEventDebug);
            _EventAggregator.GetEvent<SaveValueLogging>().Subscribe(UpdateWriteBack);
            _EventAggregator.GetEvent<PublishObjectLogging>().Subscribe(UpdateLogs);
            _EventAggregator.GetEvent<LogAction>().Subscribe(UpdateActionLog);
            _EventAggregator.GetEvent<LogField>().Subscribe(UpdateFieldLog);
        }

        /// <summary>
        /// Each Unsubscribe passes the same method group used to subscribe; if any step throws, the
        /// catch block swallows the exception and the remaining steps are skipped.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _EventAggregator.GetEvent<DebugPrint>().Unsubscribe(WriteEventDebug);
                _EventAggregator.GetEvent<SaveValueLogging>().Unsubscribe(UpdateWriteBack);
                _EventAggregator.GetEvent<PublishObjectLogging>().Unsubscribe(UpdateLogs);
                _EventAggregator.GetEvent<LogAction>().Unsubscribe(UpdateActionLog);
                _EventAggregator.GetEvent<LogField>().Unsubscribe(UpdateFieldLog);
                if (_watcher != null)
                {
                    _watcher.Changed -= UpdateDBLog;
                    _watcher.EnableRaisingEvents = false;
                    _watcher.Dispose();
                    _watcher = null;
                }
                // A new delegate instance still removes the one added in the constructor, because
                // delegates compare equal when their target and method match.
                _regions.Regions[RegionNames.ContentRegion].Views.CollectionChanged -= new NotifyCollectionChangedEventHandler(LinkLoggingViewModel_CollectionChanged);

            }
            catch (Exception e)
            {
            }
        }

        public Boolean DisplayLog
        {
            get
            {
                return _DisplayLog;
            }
            set
            {
                _DisplayLog = value;
                // Besides notifying the view, the setter stores the choice through
                // DisplayLinkLogging, whose Show value the constructor reads.
                DisplayLinkLogging.Set(value);
                OnPropertyChanged("DisplayLog");
            }
        }

        public String ActionLog
        {
            get
            {
                return _ActionLog;
            }
            set
            {
                _ActionLog = value;
                OnPropertyChanged("ActionLog");
            }
        }


        public ObservableCollection<ExportObject> SaveLogs
        {
            get
            {
                return _SaveLogs;
            }
            set
            {
                _SaveLogs = value;
                OnPropertyChanged("SaveLogs");
            }
        }

        public ExportObject SelectedSaveLog
        {
            get
            {
                return _SelectedSaveLog;
            }
            set
            {
                _SelectedSaveLog = value;
                OnPropertyChanged("SelectedSaveLog");
            }
        }

        /// <summary>
        /// Keeps write-back entries newest first. When the count is 301, index 300 is removed and
        /// the new item is inserted, so the list never holds more than 301 entries.
        /// </summary>
        private void UpdateWriteBack(ExportObject m)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (m != null)
                    {
                        if (SaveLogs.Count > 300)
                        {
                            // If the entry about to be dropped is the selected one, the selection
                            // is cleared so the binding does not point at an item that has been
                            // removed.
                            if (SelectedSaveLog != null && SelectedSaveLog == SaveLogs[300])
                            {
                                SelectedSaveLog = null;
                            }
                            SaveLogs.RemoveAt(300);
                        }
                        // On an empty list, Add and Insert(0) both place the item at index 0.
                        if (SaveLogs.Count < 1)
                        {
                            SaveLogs.Add(m);
                        }
                        else
                        {
                            SaveLogs.Insert(0, m);
                        }
                        // Raises a notification named ObjectLogs; SaveLogs reports its own inserts
                        // and removals through ObservableCollection.
                        OnPropertyChanged("ObjectLogs");
                    }
                }));
            }
            catch (Exception e)
            {
            }
        }

        private string _FieldLog;
        /// <summary>
        /// Checks the enabled flag on a thread-pool task, then prepends the message to FieldLog on
        /// the UI thread. When logging is disabled, the message is dropped.
        /// </summary>
        private void UpdateFieldLog(string m)
        {
            Task.Run(() =>
            {
                try
                {
                    if (_Container.Resolve<ILinkLoggingEnabled>().Enabled)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            var f = FieldLog;
                            if (f == null)
                            {
                                f = "";
                            }
                            // Because messages are prepended, the start of the string holds the
                            // newest text. For example, at 600,001 characters only the first 2,000
                            // are kept, and then the new message and a newline are added in front.
                            if (f.Length > 600000)
                            {
                                f = FieldLog.Substring(0, 2000);
                            }
                            f = m + System.Environment.NewLine + f;
                            FieldLog = f;
                        }));
                    }
                }
                catch (Exception e)
                {
                }
            });
        }

        public ObservableCollection<ActionLog> ActionLogs
        {
            get
            {
                return _ActionLogs;
            }
            set
            {
                _ActionLogs = value;
                OnPropertyChanged("ActionLogs");
            }
        }

        public ICommand ClearActionLogCommand
        {


            get
            {
                // The command is built once, on first access, and its can-execute check always
                // returns true.
                if (_ClearActionLogCommand == null)
                    _ClearActionLogCommand = new RelayCommand(
                       arg =>
                       {
                           ActionLogs.Clear();
                       },
                       arg =>
                       {
                           return true;
                       }
                   );
                return _ClearActionLogCommand;
            }
        }


        public ICommand ViewLogCommand
        {


            get
            {
                // Only ActionLog arguments are acted on: their Data is loaded into a resolved
                // popup view model, which is published through OpenPopupWindow. A null argument or
                // any other type does nothing.
                if (_ViewLogCommand == null)
                {
                    _ViewLogCommand = new RelayCommand(
                       arg =>
                       {
                           if (arg != null)
                           {
                               if (arg is ActionLog)
                               {
                                   ActionLog curElement = (ActionLog)arg;
                                   var pvm = _Container.Resolve<DisplayDictionaryPopupViewModel>();
                                   pvm.SetValues(curElement.Data);
                                   _EventAggregator.GetEvent<OpenPopupWindow>().Publish(pvm);
                               }
                           }

                       },
                       arg =>
                       {
                           return true;
                       }
                   );
                }
                return _ViewLogCommand;
            }
        }

        /// <summary>
        /// Works like UpdateFieldLog: the flag is checked on a thread-pool task, and the collection
        /// is changed on the UI thread.
        /// </summary>
        private void UpdateActionLog(ActionLogPayload m)
        {
            Task.Run(() =>
            {
                try
                {
                    if (_Container.Resolve<ILinkLoggingEnabled>().Enabled)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Removes from the end, where the oldest entries sit. Trimming happens
                            // before the insert, so the list peaks at 1,001 entries.
                            while (ActionLogs.Count > 1000)
                            {
                                ActionLogs.RemoveAt(ActionLogs.Count - 1);
                            }
                            ActionLog newlog = new ActionLog();
                            newlog.Title = m.Name;
                            newlog.Data = m.Values;
                            ActionLogs.Insert(0, newlog);
                        }));
                    }
                }
                catch (Exception e)
                {
                }
            });
        }

        /// <summary>
        /// An auto-property with no change notification; the constructor assigns it once, and after
        /// that only its contents change.
        /// </summary>
        public ObservableCollection<LoggingDataSet> ObjectLogs { get; set; }

        public LoggingDataSet SelectedLog
        {
            get
            {
                return _SelectedLog;
            }
            set
            {
                _SelectedLog = value;
                OnPropertyChanged("SelectedLog");
            }
        }



        #region Text Logs

        /// <summary>
        /// Subscribed with the default Prism options, so this runs on whichever thread publishes.
        /// It writes to the same FieldLog as UpdateFieldLog but caps it at 6,000 characters: 6,500
        /// characters are cut to the first 6,000, and then the new text and "\n" are added in
        /// front.
        /// </summary>
        public void WriteEventDebug(String s)
        {
            if (_Container.Resolve<ILinkLoggingEnabled>().Enabled)
            {
                var f = FieldLog;
                if (f == null)
                {
                    f = "";
                }
                if (f.Length > 6000)
                {
                    f = FieldLog.Substring(0, 6000);
                }
                f = s + "\n" + f;
                FieldLog = f;
            }
        }
        private string _EventLog;
        public string EventLog
        {
            get
            {
                return _EventLog;
            }
            set
            {
                _EventLog = value;
                OnPropertyChanged("EventLog");
            }
        }



        #endregion


        #region Object and Field Logs

        public string FieldLog
        {
            get
            {
                return _FieldLog;
            }
            set
            {
                _FieldLog = value;
                OnPropertyChanged("FieldLog");
            }
        }

        /// <summary>
        /// Uses the same newest-first pattern as UpdateWriteBack for object logs, with the same
        /// 301-entry maximum and the same clearing of a selection that is being dropped.
        /// </summary>
        private void UpdateLogs(LoggingDataSet m)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (m != null)
                    {
                        if (ObjectLogs.Count > 300)
                        {
                            if (SelectedLog != null && SelectedLog == ObjectLogs[300])
                            {
                                SelectedLog = null;
                            }
                            ObjectLogs.RemoveAt(300);
                        }
                        if (ObjectLogs.Count < 1)
                        {
                            ObjectLogs.Add(m);
                        }
                        else
                        {
                            ObjectLogs.Insert(0, m);
                        }
                        OnPropertyChanged("ObjectLogs");
                    }
                }));
            }
            catch (Exception e)
            {
            }
        }

        #endregion
        

        #region DB Connection Logs
        private string _DBLog;
        public string DBLog
        {
            get
            {
                return _DBLog;
            }
            set
            {
                _DBLog = value;
                OnPropertyChanged("DBLog");
            }
        }
        private void FileWatchers()
        {
            // Paths.LoggingPath must name an existing directory before events are enabled below.
            _watcher.Path = Paths.LoggingPath;
            /* Watch for changes in file and directory names, sizes,
               and LastAccess and LastWrite times. */
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size
               | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            // Only watch text files.
            _watcher.Filter = "*.txt";


            // Add event handlers.
            _watcher.Changed += UpdateDBLog;
            // Raises events for any .txt file in the folder; UpdateDBLog filters on the two known
            // names.
            _watcher.Created += UpdateDBLog;
            _watcher.EnableRaisingEvents = true;
        }

        //call this method to read the current values and update the screen
        private void UpdateDatabaseLogs()
        {
            // Builds event arguments carrying the ODBC file name so the name check in UpdateDBLog
            // passes, which makes it reread both files immediately rather than waiting for a
            // change.
            UpdateDBLog(null, new FileSystemEventArgs(WatcherChangeTypes.All, Paths.LoggingPath, odbcLogPath));
        }


        //watcher method for changes that will update the screen
        private void UpdateDBLog(Object sender, FileSystemEventArgs e)
        {
            // A change to either file rereads both, so DBLog always shows the two files together.
            if (e.Name == odbcLogPath || e.Name == generalDBLogPath)
            {
                // The files are read on a background task, and only the property assignment goes
                // back to the UI dispatcher.
                Task.Run(() =>
                {
                    try
                    {
                        String log1 = ReadFile(Paths.LoggingPath + "\\" + odbcLogPath);
                        String log2 = ReadFile(Paths.LoggingPath + "\\" + generalDBLogPath);
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The ODBC log comes first, then a line of asterisks, then the
                            // import/export log, each separated by the environment's newline.
                            DBLog = log1 + System.Environment.NewLine + "*********************************************************************************" + System.Environment.NewLine + log2;
                        }));
                    }
                    catch (Exception err)
                    {
                    }
                });
            }
            
        }



        //get the content of the file to be returned for UpdateDBLog
        private String ReadFile(String path)
        {
            try
            {                
                // Returns the file text, a message naming the path if the file is absent, or an
                // empty string if the existence check or the read throws.
                if (File.Exists(path))
                {
                    return File.ReadAllText(path);
                }
                return "File `" + path + "` does not exist.";
            }
            catch (Exception e)
            {
            }
            return "";

        }


        #endregion




        /// <summary>
        /// Reacts only to Add and Remove; Replace, Move and Reset actions are ignored.
        /// </summary>
        private void LinkLoggingViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                ILinkLoggingEnabled en = _Container.Resolve<ILinkLoggingEnabled>();
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (e.NewItems != null)
                        {
                            foreach (Object o in e.NewItems)
                            {
                                // Matches the exact runtime type, so a subclass of LinkLoggingView
                                // would not trigger this.
                                if (o.GetType() == typeof(PriraVik.Desktop.Integration.GUI.Views.LinkLoggingView))
                                {
                                    // The logs are loaded once when the view appears, then the
                                    // flag is set so the field and action handlers start accepting
                                    // messages, and the watcher resumes.
                                    UpdateDatabaseLogs();
                                    en.Enabled = true;
                                    if (_watcher != null)
                                    {
                                        _watcher.EnableRaisingEvents = true;
                                    }
                                }
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        if (e.OldItems != null)
                        {
                            foreach (Object o in e.OldItems)
                            {
                                if (o.GetType() == typeof(PriraVik.Desktop.Integration.GUI.Views.LinkLoggingView))
                                {
                                    // While the view is absent, the field, action and debug
                                    // handlers see Enabled as false and drop what they receive,
                                    // and file changes no longer refresh DBLog.
                                    en.Enabled = false;
                                    if (_watcher != null)
                                    {
                                        _watcher.EnableRaisingEvents = false;
                                    }
                                }
                            }
                        }
                        break;
                }

            }
            catch (Exception error)
            {
            }
        }

    }
}
