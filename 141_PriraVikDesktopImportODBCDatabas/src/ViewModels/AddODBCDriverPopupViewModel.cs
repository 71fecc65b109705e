/*
 * View model for a popup that creates or edits a database provider description: driver name,
 * keywords, enclosers, formats and capability flags. Each field is exposed through a property that
 * raises a change notification. Clear resets every field to defaults and gives the form a new
 * GUID. Load(id) copies a stored DataProviderType into the fields through the private Provider
 * setter. The Save command validates the fields, then builds a DataProviderType from them through
 * the Provider getter and updates or inserts it on a background worker while a status dialog is
 * shown. It then hides the popup and publishes ReloadProvidersEvent.
 */
using System;
using System.ComponentModel;
using System.Linq;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using PriraVik.Client.Infrastructure;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PriraVik.BusinessObjects;
using System.Windows.Threading;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.ODBCDatabase.Events;
using PriraVik.Desktop.Import.ODBCDatabase.Models;

namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    public class AddODBCDriverPopupViewModel: PopupViewModelBase, IAddODBCDriverPopupViewModel
    {
        /// <summary>
        /// The base call fixes the popup title, category and key, and starts the popup minimized.
        /// Clear runs before the PropertyChanged handler is attached, so its notifications reach
        /// only other listeners.
        /// </summary>
        public AddODBCDriverPopupViewModel(Views.IAddODBCDriverPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Add ODBC Driver Information", "Import Provider ODBC", "AddODBCDriverInformation", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Clear();
            this.PropertyChanged += new PropertyChangedEventHandler(AddODBCDriverPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Reacts only when WindowState becomes Maximized. FocusStart is dropped to false, a
        /// background worker sleeps about 100 ms, and it is set back to true in RunWorkerCompleted.
        /// That handler runs on the synchronization context captured when RunWorkerAsync was
        /// called, normally the UI thread.
        /// </summary>
        private void AddODBCDriverPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                FocusStart = false;

                BackgroundWorker k = new BackgroundWorker();
                k.WorkerReportsProgress = true;
                k.WorkerSupportsCancellation = false;
                k.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };

                k.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };

                k.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Copied to and from SemiColonOnEnd on the DataProviderType.
        /// </summary>
        public bool SemiColon
        {
            get
            {
                return _SemiColon;
            }
            set
            {
                _SemiColon = value;
                this.OnPropertyChanged("SemiColon");
            }
        }

        /// <summary>
        /// Expected as a pipe-separated pair such as "true|false"; the Provider getter substitutes
        /// "true|false" when the text has no pipe.
        /// </summary>
        public string BoolFormat
        {
            get
            {
                return _BoolFormat;
            }
            set
            {
                _BoolFormat = value;
                this.OnPropertyChanged("BoolFormat");
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string DriverName
        {
            get
            {
                return _DriverName;
            }
            set
            {
                _DriverName = value;
                OnPropertyChanged("DriverName");
            }
        }

        /// <summary>
        /// Edited as multi-line text; each non-empty line becomes one entry of DriverKeyWords when
        /// the form is saved.
        /// </summary>
        public string DriverKeyword
        {
            get
            {
                return _DriverKeyword;
            }
            set
            {
                _DriverKeyword = value;
                OnPropertyChanged("DriverKeyword");
            }
        }

        public string StringEncloser
        {
            get
            {
                return _StringEncloser;
            }
            set
            {
                _StringEncloser = value;
                OnPropertyChanged("StringEncloser");
            }
        }

        public string DateEncloser
        {
            get
            {
                return _DateEncloser;
            }
            set
            {
                _DateEncloser = value;
                OnPropertyChanged("DateEncloser");
            }
        }

        public string DateFormat
        {
            get
            {
                return _DateFormat;
            }
            set
            {
                _DateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }

        public string NumericEncloser
        {
            get
            {
                return _NumericEncloser;
            }
            set
            {
                _NumericEncloser = value;
                OnPropertyChanged("NumericEncloser");
            }
        }

        public string BooleanEncloser
        {
            get
            {
                return _BooleanEncloser;
            }
            set
            {
                _BooleanEncloser = value;
                OnPropertyChanged("BooleanEncloser");
            }
        }

        public string TableQualifier
        {
            get
            {
                return _TableQualifier;
            }
            set
            {
                _TableQualifier = value;
                OnPropertyChanged("TableQualifier");
            }
        }

        public bool TableNameRequired
        {
            get
            {
                return _TableNameRequired;
            }
            set
            {
                _TableNameRequired = value;
                OnPropertyChanged("TableNameRequired");
            }
        }

        public bool InsertAllowed
        {
            get
            {
                return _InsertAllowed;
            }
            set
            {
                _InsertAllowed = value;
                OnPropertyChanged("InsertAllowed");
            }
        }

        public bool UpdateAllowed
        {
            get
            {
                return _UpdateAllowed;
            }
            set
            {
                _UpdateAllowed = value;
                OnPropertyChanged("UpdateAllowed");
            }
        }

        /// <summary>
        /// Resets the form to an unsaved new provider. A null _DatabaseID makes the next Save
        /// insert rather than update, and a new GUID gives the cleared form a new identity. The
        /// Provider setter relies on this method to wipe old values before copying in new ones.
        /// </summary>
        public void Clear()
        {
            _DatabaseID = null;
            this.BoolFormat = "true|false";
            FocusStart = false;
            // Fields are set through their properties, so each reset raises a change
            // notification during Clear.
            this.BooleanEncloser = "";
            this.DateEncloser = "'";
            this.DateFormat = "MM/dd/yyyy";
            this.DriverKeyword = "";
            this.DriverName = "";
            this.InsertAllowed = true;
            this.Name = "";
            this.NumericEncloser = "";
            this.StringEncloser = "'";
            this.TableNameRequired = true;
            this.TableQualifier = "'";
            // Set on the field directly, so no change notification is raised for the GUID.
            _UniqueID = Guid.NewGuid().ToString();
            this.UpdateAllowed = true;
            FocusStart = true;
            this.SemiColon = true;
            SchemaNameRequired = true;
        }

        /// <summary>
        /// Ids below zero are ignored and the form keeps its current values. The verb provider is
        /// resolved only to check that it is available.
        /// </summary>
        public void Load(int id)
        {
            if (id > -1)
            {
                IDataProviderProvider dataprovider = _Container.Resolve<IDataProviderProvider>();
                IDataProviderVerbProvider verbDataProvider = _Container.Resolve<IDataProviderVerbProvider>();

                if (dataprovider == null)
                    throw new System.Exception("Data Provider database provider is missing.");

                if (verbDataProvider == null)
                    throw new System.Exception("Data Provider Verb database provider is missing.");

                // Must come before _DatabaseID is assigned, because the Provider setter calls
                // Clear, which nulls _DatabaseID; in the other order the id would be lost and Save
                // would insert a duplicate instead of updating.
                this.Provider = dataprovider.Get(id);

                _DatabaseID = id;
            }
        }

        /// <summary>
        /// The getter builds a new DataProviderType on every read from the current field values.
        /// InsertDate is stamped with the current time and stored procedures are always marked as
        /// not allowed.
        /// </summary>
        private DataProviderType Provider
        {
            get
            {
                DataProviderType returnValue = new DataProviderType();
                returnValue.Driver = this._DriverName;
                returnValue.BoolEncloser = this._BooleanEncloser;
                returnValue.DateEncloser = this._DateEncloser;
                returnValue.InsertAllowed = this._InsertAllowed;
                returnValue.InsertDate = DateTime.Now;
                returnValue.Name = this._Name;
                returnValue.NumericEncloser = this._NumericEncloser;
                returnValue.StoredProcedureAllowed = false;
                returnValue.StringEncloser = this._StringEncloser;
                returnValue.TableNameRequiredOnFields = this._TableNameRequired;
                returnValue.TableQualifier = this._TableQualifier;
                returnValue.UpdateAllowed = this._UpdateAllowed;
                returnValue.ProviderGUID = this._UniqueID;
                returnValue.DateFormat = this._DateFormat;
                // Splitting on "\r" and "\n" separately and dropping empty entries removes blank
                // lines and the empty pieces between CR and LF. Example: "DRIVER\r\nDSN\r\n\r\n"
                // gives ["DRIVER", "DSN"].
                returnValue.DriverKeyWords = this.DriverKeyword.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                returnValue.SemiColonOnEnd = this.SemiColon;
                returnValue.SchemaNameRequiredOnFields = this.SchemaNameRequired;
                // Example: "yes|no" is kept as it is, while "yes" is replaced by "true|false".
                if (this.BoolFormat.Contains("|"))
                    returnValue.BoolFormat = this.BoolFormat;
                else
                    returnValue.BoolFormat = "true|false";

                return returnValue;
            }
            // Clear runs first, so a null value leaves the defaults and a new GUID. Otherwise the
            // stored ProviderGUID overwrites the GUID that Clear generated, so saving keeps the
            // same provider identity.
            set
            {
                Clear();

                if (value != null)
                {
                    this.DriverName = value.Driver;
                    this.BooleanEncloser = value.BoolEncloser;
                    this.DateEncloser = value.DateEncloser;
                    this.InsertAllowed = value.InsertAllowed;
                    this.Name = value.Name;
                    this.NumericEncloser = value.NumericEncloser;
                    this.StringEncloser = value.StringEncloser;
                    this.TableNameRequired = value.TableNameRequiredOnFields;
                    this.TableQualifier = value.TableQualifier;
                    this.UpdateAllowed = value.UpdateAllowed;
                    this._UniqueID = value.ProviderGUID;
                    this.DateFormat = value.DateFormat;
                    this.SemiColon = value.SemiColonOnEnd;
                    this.SchemaNameRequired = value.SchemaNameRequiredOnFields;
                    // A null or blank stored format falls back to the same "true|false" default
                    // that Clear sets.
                    if (value.BoolFormat == null || value.BoolFormat.Trim() == "")
                        this.BoolFormat = "true|false";
                    else
                        this.BoolFormat =  value.BoolFormat;
                    string driverKeywords = "";

                    // Each keyword is followed by a newline, so ["A", "B"] becomes "A" newline "B"
                    // newline. The trailing newline is dropped again by the split in the getter
                    // when the form is saved.
                    foreach (string k in value.DriverKeyWords)
                    {
                        driverKeywords += k + System.Environment.NewLine;
                    }

                    this.DriverKeyword = driverKeywords;
                }
            }
        }

        /// <summary>
        /// Discards the edits by calling Clear and hides the popup; nothing is written to the
        /// store.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => {
                        Clear();
                        this.WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Runs Validate first. Any message is published as an error and nothing is saved;
        /// otherwise Save starts the background write.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param => {

                        string validate = Validate();
                        if (validate.Trim() == "")
                            Save();
                        else
                        {
                            Message m = new Message()
                            {
                                Title = "Error",
                                MessageContents = validate
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }, param => true);
                }

                return _SaveCommand;
            }
        }

        /// <summary>
        /// Each failed check appends one line ending in "\n", and whitespace-only text counts as
        /// empty. An empty return means the form is valid.
        /// </summary>
        private string Validate(){
            string returnValue = "";

            if (Name == null || Name.Trim() == "")
                returnValue += "Name must be populated.\n";

            if (DriverName == null || DriverName.Trim() == "")
                returnValue += "Driver name must be populated.\n";

            if (this.DriverKeyword == null || this.DriverKeyword.Trim() == "")
                returnValue += "Driver Keywords must be populated.\n";

            return returnValue;
            
        }

        /// <summary>
        /// Both stores are resolved on the calling thread and a missing one throws before any
        /// status dialog opens. The provider is read into pItem before the worker starts, so edits
        /// made while saving do not reach the stored record.
        /// </summary>
        private void Save()
        {
            IDataProviderProvider database = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider verbDataProvider = _Container.Resolve<IDataProviderVerbProvider>();

            if (database == null)
                throw new System.Exception("Data Provider database provider is missing.");

            if (verbDataProvider == null)
                throw new System.Exception("Data Provider Verb database provider is missing.");

            DataProviderType pItem = Provider;
            
            
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // The same job GUID is used to open the status dialog here and to close it in
            // RunWorkerCompleted.
            string processID = Guid.NewGuid().ToString();
            PriraVik.Client.Infrastructure.Events.OpenStatusEvent openEvent = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Saving Database Provider",
                Title = "Saving Changes"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

            bw.DoWork += (s, args) =>
            {
                // _DatabaseID is set only by Load, so a loaded provider is updated under its id
                // and anything else is inserted as a new record.
                if (_DatabaseID != null)
                {
                    pItem.DatabaseID = _DatabaseID;
                    database.Update(pItem);
                }
                else
                {
                    database.Insert(pItem);
                }
            };

            bw.RunWorkerCompleted += (s, args) =>
            {
                // Runs after DoWork finishes, whether or not it threw. It closes the status
                // dialog. If DoWork threw, the error is shown and the popup stays open; otherwise
                // it hides the popup and publishes ReloadProvidersEvent so subscribers can
                // reload their provider lists.
                PriraVik.Client.Infrastructure.Events.StatusCancel statusCancel = new Client.Infrastructure.Events.StatusCancel()
                {
                    JobGUID = processID
                };

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(statusCancel);
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Error", MessageContents = args.Error.Message });
                    return;
                }
                // The popup is hidden without calling Clear, so the field values remain in place
                // until the next Clear or Load.
                this.WindowState = PopupWindowState.Minimized;
                _EventAggregator.GetEvent<ReloadProvidersEvent>().Publish("");
            };

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Resets every field and the GUID through Clear without hiding the popup.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();
                    }, param => true);
                }

                return _ClearCommand;
            }
        }


        private bool _SchemaNameRequired;
        /// <summary>
        /// Copied to and from SchemaNameRequiredOnFields on the DataProviderType.
        /// </summary>
        public bool SchemaNameRequired
        {
            get
            {
                return _SchemaNameRequired;
            }
            set
            {
                _SchemaNameRequired = value;
                this.OnPropertyChanged("SchemaNameRequired");
            }
        }

        private bool _SemiColon;
        private string _BoolFormat;
        /// <summary>
        /// The GUID written as ProviderGUID; it is replaced by Clear and by the Provider setter,
        /// never through a public property.
        /// </summary>
        private string _UniqueID;
        private string _Name;
        private string _DriverName;
        private string _DriverKeyword;
        private string _StringEncloser;
        private string _DateEncloser;
        private string _DateFormat;
        private string _NumericEncloser;
        private string _BooleanEncloser;
        private string _TableQualifier;
        private bool _TableNameRequired;
        private bool _InsertAllowed;
        private bool _UpdateAllowed;
        /// <summary>
        /// Null for a new provider; holds the id passed to Load so that Save updates that record
        /// instead of inserting one.
        /// </summary>
        private int? _DatabaseID;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.RelayCommand _CancelCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SaveCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _ClearCommand;
        private ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
    }
}
