/*
 * Backs the popup for adding or editing one verb of a data provider. Setting DatabaseID to an id
 * of 0 or more loads that verb on a BackgroundWorker and copies it into the bound fields through
 * the verbItem setter; leaving it null keeps the form blank for a new verb. Saving builds a
 * VerbItem from the fields through the verbItem getter, then updates or inserts it on a worker
 * depending on whether _DatabaseID is set. On success it publishes ReloadVerbsEvent and closes the
 * popup; on failure it shows a message. Each background job opens a status dialog under a new GUID
 * and closes it by that same GUID.
 */
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using System.ComponentModel;
using System.Threading;
using System;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.ODBCDatabase.Events;
namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    /// <summary>
    /// Bound fields are kept in private members and read or written as a whole through verbItem.
    /// </summary>
    public class EditVerbPopupViewModel : PopupViewModelBase, IEditVerbPopupViewModel
    {
        #region Command Interfaces

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                // SaveVerb returns before the background write has finished; after a successful
                // write, its completion handler closes the popup.
                return _SaveCommand ?? (_SaveCommand = new RelayCommand(param =>
                {
                    if (SaveVerb())
                    {
                        WindowState = PopupWindowState.Closed;
                    }
                },
                param => true));
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new RelayCommand(param =>
                {
                    // Clear also sets DatabaseID to null, so a reopened instance starts out as a
                    // new verb.
                    Clear();
                    WindowState = PopupWindowState.Closed;
                },
                param => true));
            }
        }

        #endregion

        #region Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Null means the verb has not been saved yet, and saving inserts it; a value means saving
        /// updates that row.
        /// </summary>
        private int? _DatabaseID;
        private int _ProviderID;
        private string _Verb;
        private string _Description;
        private bool _Encrypted;
        private bool _Required;
        private bool _FileBrowserNeeded;
        private bool _FolderBrowserNeeded;
        /// <summary>
        /// Holds all allowed values as one string, one value per line; verbItem splits it when
        /// building and joins it when loading.
        /// </summary>
        private string _AllowedValues;

       
        #endregion

        #region Constructors

        public EditVerbPopupViewModel(IEditVerbPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Provider Verb", "Import Provider ODBC", "EditProviderVerb", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Clear sets every string field to "" rather than null, so the verbItem getter can
            // split AllowedValues without a null check.
            Clear();
            this.PropertyChanged += new PropertyChangedEventHandler(EditVerbPopupViewModel_PropertyChanged);
        }
        void EditVerbPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when WindowState changes and its new value is Opened.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Opened)
            {
                // FocusStart is set to false now and back to true in the completion handler after
                // a 100 ms sleep on a worker thread, so it changes from false to true shortly
                // after the window opens.
                FocusStart = false;
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;
                bg.DoWork += (s, args) =>
                {
                    Thread.Sleep(100);
                };
                bg.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;                    
                };
                bg.RunWorkerAsync();
            }
        }
        #endregion

        #region Functions

        private bool SaveVerb()
        {
            bool Saved = false;
            IDataProviderProvider dataprovider = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider verb = _Container.Resolve<IDataProviderVerbProvider>();
            if (dataprovider == null)
            {
                throw new Exception("Data Provider database provider is missing.");
            }
            if (verb == null)
            {
                throw new Exception("Data Provider Verb database provider is missing.");
            }
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent openstatusevent = new OpenStatusEvent();
            openstatusevent.AllowCancel = false;
            openstatusevent.JobGUID = processID;
            openstatusevent.Message = "Saving Verb";
            openstatusevent.Title = "Saving Verb";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openstatusevent);
            string error = "";
            // The item is built on the calling thread before the worker starts, so edits made
            // during the save do not reach the database.
            VerbItem item = verbItem;
            bg.DoWork += (s, args) =>
            {
                try
                {
                    // _DatabaseID is read when the worker runs, and this check alone chooses
                    // between Update and Insert.
                    if (_DatabaseID != null)
                    {
                        verb.Update(item);
                    }
                    else
                    {
                        verb.Insert(item);
                    }
                    Saved = false;
                }
                catch (Exception ex)
                {
                    Saved = false;
                    error = ex.Message;
                }                
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // error starts as "", so only a non-blank message counts as a failure; an
                // exception whose message is blank takes the success branch.
                if (error != null && error.Trim() != "")
                {
                    Message m = new Message();
                    m.Title = "Database Error";
                    m.MessageContents = "Error saving verb:" + error;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
                else
                {
                    // EditProviderVersbPopupViewModel subscribes to this event and reloads its
                    // list; the "ReloadVerb" text is ignored there.
                    _EventAggregator.GetEvent<ReloadVerbsEvent>().Publish("ReloadVerb");
                    WindowState = PopupWindowState.Closed;
                }                                
            };
            bg.RunWorkerAsync();
            return Saved;
        }
        private void LoadVerb(int id)
        {
            // The id is set before Clear, but Clear sets DatabaseID back to null, so a load that
            // fails restores _DatabaseID in its completion handler.
            _DatabaseID = id;
            Clear();
            IDataProviderProvider dataprovider = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider verb = _Container.Resolve<IDataProviderVerbProvider>();
            if (dataprovider == null)
            {
                throw new Exception("Data Provider database provider is missing.");
            }
            if (verb == null)
            {
                throw new Exception("Data Provider Verb database provider is missing.");
            }
         
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent openstatusevent = new OpenStatusEvent();
            openstatusevent.AllowCancel = false;
            openstatusevent.JobGUID = processID;
            openstatusevent.Message = "Loading Verb";
            openstatusevent.Title = "Loading Verb";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openstatusevent);
            // Starts as an empty VerbItem and is replaced by the result of Get.
            VerbItem providerverb = new VerbItem();
            string error = "";
            bg.DoWork += (s, args) =>
            {
                try
                {
                    // If Get throws, the message is kept and reported when the work completes.
                    providerverb = verb.Get(id);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }                
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // On failure the fields stay cleared and only the id is restored, so a later save
                // updates that row with blank values.
                if (error != null && error.Trim() != "")
                {
                    _DatabaseID = id;
                    Message m = new Message();
                    m.Title = "Database Error";
                    m.MessageContents = "Error loading verb:" + error;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    return;
                }
                // Assigning through the verbItem setter copies every value into the bound
                // properties and sets _DatabaseID from the loaded item.
                verbItem = providerverb;                
            };
            bg.RunWorkerAsync();
        }

        /// <summary>
        /// Builds a new VerbItem from the current field values on each read. For example,
        /// AllowedValues "A\r\nB\r\n  " splits into "A", "B" and "  "; the whitespace-only entry is
        /// dropped and the others are kept untrimmed.
        /// </summary>
        private VerbItem verbItem
        {
            get
            {
                VerbItem item = new VerbItem();
                foreach (string s in AllowedValues.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.Trim() != "")
                    {
                        item.AllowedValues.Add(s);
                    }
                }
                item.DatabaseID = _DatabaseID;
                item.Description = _Description;
                item.Encrypt = _Encrypted;
                item.FileBrowser = _FileBrowserNeeded;
                item.FolderBrowser = _FolderBrowserNeeded;
                item.ProviderID = _ProviderID;
                item.Required = _Required;
                item.Verb = _Verb;
                return item;
            }
            // Clear runs first, so nothing from the previous verb remains; _DatabaseID is then
            // written to the field directly, which avoids the DatabaseID setter starting another
            // load. ProviderID is not taken from the value.
            set
            {
                Clear();
                _DatabaseID = value.DatabaseID;
                foreach (string s in value.AllowedValues)
                {
                    // Appends each value plus a newline, so ["A", "B"] becomes "A\r\nB\r\n" on
                    // Windows; the getter's split drops the trailing empty entry, giving back A
                    // and B.
                    AllowedValues = AllowedValues + s + Environment.NewLine;
                }
                Description = value.Description;
                Encrypted = value.Encrypt;
                FileBrowserNeeded = value.FileBrowser;
                FolderBrowserNeeded = value.FolderBrowser;
                Required = value.Required;
                Verb = value.Verb;
            }
        }
        /// <summary>
        /// Each assignment goes through a property setter and raises PropertyChanged; the null
        /// DatabaseID starts no load, and ProviderID is kept.
        /// </summary>
        public void Clear()
        {
            FocusStart = false;
            Verb = "";
            Description = "";
            Encrypted = false;
            Required = false;
            FileBrowserNeeded = false;
            FolderBrowserNeeded = false;
            AllowedValues = "";
            DatabaseID = null;
            FocusStart = true;
        }

        #endregion
        #region Commands

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(param =>
                {
                    Clear();
                },
                param => true));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ids of 0 or more start LoadVerb at once; null or negative values are only stored. No
        /// PropertyChanged is raised.
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                if (value != null && value > -1)
                {
                    LoadVerb((int)value);
                }
            }
        }
        public int ProviderID
        {
            get
            {
                return _ProviderID;
            }
            set
            {
                _ProviderID = value;
                OnPropertyChanged("ProviderID");
            }
        }
        /// <summary>
        /// Like the other setters below, this stores the value and raises PropertyChanged with the
        /// property's name as a string, which must match the name for bindings to update.
        /// </summary>
        public string Verb
        {
            get
            {
                return _Verb;
            }
            set
            {
                _Verb = value;
                OnPropertyChanged("Verb");
            }
        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        public bool Encrypted
        {
            get
            {
                return _Encrypted;
            }
            set
            {
                _Encrypted = value;
                OnPropertyChanged("Encrypted");
            }
        }
        public bool Required
        {
            get
            {
                return _Required;
            }
            set
            {
                _Required = value;
                OnPropertyChanged("Required");
            }
        }
        public bool FileBrowserNeeded
        {
            get
            {
                return _FileBrowserNeeded;
            }
            set
            {
                _FileBrowserNeeded = value;
                OnPropertyChanged("FileBrowserNeeded");
            }
        }
        public bool FolderBrowserNeeded
        {
            get
            {
                return _FolderBrowserNeeded;
            }
            set
            {
                _FolderBrowserNeeded = value;
                OnPropertyChanged("FolderBrowserNeeded");
            }
        }
        public string AllowedValues
        {
            get
            {
                return _AllowedValues;
            }
            set
            {
                _AllowedValues = value;
                OnPropertyChanged("AllowedValues");
            }
        }
        #endregion
    }
}
