/*
 * Backs a popup where the user defines one additional user entry field: the bound properties hold
 * its name, type, integration key, lookup mapping, allowed values, translation and, for batch sub
 * pulls, a parent source field. The Field property connects the form to the stored
 * AdditionalField. Setting it clears the form and loads the values, and reading it builds a fresh
 * AdditionalField from the current state. Translations are edited through a round trip over the
 * event aggregator, matched by a per-request GUID. Save validates, publishes the built field on
 * SaveAdditionalFieldEvent and closes. BatchSubPull and BatchSubPullType must be set before Field,
 * or the parent source path cannot be matched.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataAccess;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class AdditionalSearchFieldPopupViewModel : PopupViewModelBase, IAdditionalSearchFieldPopupViewModel
    {
        #region Constructor
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Subscribes to SaveDataTranslationEvent and to its own PropertyChanged, and Dispose
        /// undoes both. ParentSourceField starts as an empty Field and Translation as an empty
        /// ManipulateData, so the Field getter has objects to read before anything is loaded.
        /// </summary>
        public AdditionalSearchFieldPopupViewModel(IAdditionalSearchFieldPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Link - User Entry Field", "Link User Interface", "IntegrationUserEntryField", PopupWindowState.Closed)
        {
            Columns = new List<string>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            ParentSourceField = new Field();
            _SecurityRegistry = securityRegistry;

            Translation = new ManipulateData();

            //Event to recieve the data translation from the sub popup.
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);

            this.PropertyChanged += AdditionalSearchFieldPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Removes the two handlers added in the constructor and swallows any exception raised
        /// while doing so, so disposal itself does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _EventAggregator.GetEvent<SaveDataTranslationEvent>().Unsubscribe(SaveTranslation);
                this.PropertyChanged -= AdditionalSearchFieldPopupViewModel_PropertyChanged;
            }
            catch (Exception)
            {

            }

        }
        #endregion

        #region Events
        /// <summary>
        /// Each time WindowState changes to Normal, FocusStart is cleared and a BackgroundWorker
        /// waits 200 ms off the UI thread. Its RunWorkerCompleted handler is raised on the context
        /// that started the worker and then sets FocusStart back to true. Changes to any other
        /// property are ignored.
        /// </summary>
        private void AdditionalSearchFieldPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reset the focus to the first field when the window is reopened
            // Had to update how it is done so it wasn't rest before the window was rendered
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Normal)
                {
                    this.FocusStart = false;

                    BackgroundWorker bwWork = new BackgroundWorker()
                    {
                        WorkerReportsProgress = true,
                        WorkerSupportsCancellation = false
                    };

                    bwWork.DoWork += (s, args) =>
                    {
                        // The sleep runs on a thread-pool thread, so the UI stays responsive
                        // during the delay.
                        System.Threading.Thread.Sleep(200);
                    };

                    bwWork.RunWorkerCompleted += (s, args) =>
                    {
                        this.FocusStart = true;
                    };

                    bwWork.RunWorkerAsync();

                }
            }
        }
        #endregion
        #region IIntegrationFieldPopupViewModel Members
        private bool _CustomCommandField = false;
        Type _BatchSubPullType;

        /// <summary>
        /// Reads and writes _CustomCommandField directly, with no negation. The Field getter treats
        /// false as a custom command, and the Field setter stores the negation of CustomCommand
        /// here.
        /// </summary>
        public bool NotCustomCommandField
        {
            get { return _CustomCommandField; }
            set
            {
                _CustomCommandField = value;
                OnPropertyChanged("NotCustomCommandField");
            }
        }
        private string _IntegrationFieldName;
        public string IntegrationFieldName { get { return _IntegrationFieldName; } set { _IntegrationFieldName = value; OnPropertyChanged("IntegrationFieldName"); } }
        /// <summary>
        /// Resets the form to a text field with lookup on and the mapping placeholder selected. The
        /// type is written to the backing field, which bypasses the IntegrationFieldType setter, so
        /// the allowed values box is hidden explicitly a few lines later. Translation,
        /// ParentSourceField and BatchSubPull are not touched.
        /// </summary>
        public void ClearIntegrationField()
        {
            NotCustomCommandField = true;

            // FocusStart is turned off before the reset and on again after it, the same toggle the
            // WindowState handler uses to send focus back to the first field.
            this.FocusStart = false;
            IntegrationKey = "";
            IntegrationFieldName = "";
            _IntegrationFieldType = AdditionalType.Text;
            IntegrationFieldLookup = true;
            IntegrationAllowedValues = "";
            IntegrationAllowedValuesVisible = false;
            this.FocusStart = true;

            // The Field getter writes this same placeholder string as the mapping for custom
            // commands.
            SelectedColumn = "~~ Select Mapping ~~";
        }
        private string _IntegrationKey;
        public string IntegrationKey
        {
            get { return _IntegrationKey; }
            set
            {
                _IntegrationKey = value;
                OnPropertyChanged("IntegrationKey");
            }
        }
        /// <summary>
        /// Returns all messages joined together, each ending in a newline, or an empty string when
        /// the form is valid. For example, a blank name with type TextSelection and whitespace-only
        /// allowed values yields two lines.
        /// </summary>
        private string Validate
        {
            get
            {
                string retval = "";

                if (IntegrationFieldName == null || IntegrationFieldName.Trim() == "")
                    retval += "Field Name must be populated.\n";
                if (_IntegrationFieldType == AdditionalType.TextSelection && (_IntegrationAllowedValues == null || _IntegrationAllowedValues.Trim() == ""))
                    retval += "Allowed values must be populated.\n";

                return retval;
            }
        }
        private ManipulateData _Translation;
        public ManipulateData Translation
        {
            get { return _Translation; }
            set { _Translation = value; OnPropertyChanged("Translation"); }
        }
        /// <summary>
        /// Builds a new AdditionalField from the form on every read, so callers get a snapshot
        /// rather than a live object. Translations is handed over as the same ManipulateData object
        /// the form holds.
        /// </summary>
        public AdditionalField Field
        {
            get
            {
                AdditionalField retval = new AdditionalField();
                retval.Description = IntegrationFieldName;
                retval.FieldType = IntegrationFieldType;
                retval.IntegrationKey = IntegrationKey;
                retval.IntegrationLookupKey = IntegrationFieldLookup;
                retval.Translations = _Translation;
                retval.CustomCommand = !NotCustomCommandField;

                // The mapping is copied only when lookup is on. Otherwise DataColumnMapping keeps
                // whatever a new AdditionalField starts with.
                if (retval.IntegrationLookupKey)
                    retval.DataColumnMapping = _SelectedColumn;


                if (retval.FieldType == AdditionalType.TextSelection)
                {
                    // Newlines and carriage returns both become a "~|~" separator, and empty
                    // pieces are dropped. So "b\r\na" becomes "b~|~~|~a", splits to b and a, and
                    // sorts to a, b. Lines are not trimmed, so a line of spaces stays as a value.
                    List<string> selects = IntegrationAllowedValues.Replace("\n", "~|~")
                            .Replace("\r", "~|~")
                            .Split(new string[] { "~|~" }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                    selects.Sort();
                    retval.SelectionValues = selects.ToArray();
                }

                // The parent path is kept only for batch sub pulls. Every other field is saved
                // with an empty path.
                if (BatchSubPull && ParentSourceField != null)
                {
                    retval.ParentSourceFieldPath = ParentSourceField.FieldPath;
                    
                }
                else
                {
                    retval.ParentSourceFieldPath = "";
                }

                // This runs last, so a custom command always ends with lookup on and the
                // placeholder mapping, overriding the values set above.
                if (!NotCustomCommandField)
                {
                    retval.IntegrationLookupKey = true;
                    retval.DataColumnMapping = "~~ Select Mapping ~~";
                }

                return retval;
            }
            // Always clears first, so a null value leaves a blank form, and Translation and
            // ParentSourceField then keep their previous values. The type goes through its setter,
            // which also shows or hides the allowed values box.
            set
            {
                ClearIntegrationField();

                if (value != null)
                {
                    IntegrationFieldName = value.Description;
                    IntegrationFieldType = value.FieldType;
                    IntegrationKey = value.IntegrationKey;
                    NotCustomCommandField = !value.CustomCommand;

                    // A null Translations starts the field with an empty translation.
                    Translation = value.Translations ?? new ManipulateData();

                    // A custom command has lookup turned off in the form, even though the getter
                    // saves it with lookup on.
                    if (value.CustomCommand)
                        IntegrationFieldLookup = false;
                    else
                    {
                        // A saved mapping replaces the placeholder only when lookup was on and the
                        // mapping is not blank.
                        if (value.IntegrationLookupKey && value.DataColumnMapping != null && value.DataColumnMapping.Trim() != "")
                            SelectedColumn = value.DataColumnMapping;
                        IntegrationFieldLookup = value.IntegrationLookupKey;
                    }
                    if (value.FieldType == AdditionalType.TextSelection && value.SelectionValues != null)
                    {
                        // The stored text is trimmed and each comma becomes a newline, so the box
                        // shows one value per line. This is the form the getter splits again.
                        IntegrationAllowedValues = value.SelectionValuez.Trim().Replace(",", System.Environment.NewLine);
                    }

                    // The parent source field is restored only when BatchSubPull is already true
                    // and ParentFields, filled by setting BatchSubPullType, holds a field with
                    // exactly that path. Otherwise the current ParentSourceField stays.
                    if (BatchSubPull && value.ParentSourceFieldPath != null && value.ParentSourceFieldPath.Trim() != "")
                        if (ParentFields != null && ParentFields.Count(k => k.FieldPath == value.ParentSourceFieldPath) > 0)
                        {
                            ParentSourceField = ParentFields.First(k => k.FieldPath == value.ParentSourceFieldPath);
                        }
                }
            }
        }
        private List<string> _columns;
        public List<string> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
                OnPropertyChanged("Columns");
            }
        }
        private AdditionalType _IntegrationFieldType;
        /// <summary>
        /// Setting TextSelection shows the allowed values box, and every other type hides it.
        /// </summary>
        public AdditionalType IntegrationFieldType
        {
            get { return _IntegrationFieldType; }
            set
            {
                _IntegrationFieldType = value;
                OnPropertyChanged("IntegrationFieldType");
                if (value == AdditionalType.TextSelection)
                    IntegrationAllowedValuesVisible = true;
                else
                    IntegrationAllowedValuesVisible = false;
            }
        }
        private bool _BatchSubPull;
        /// <summary>
        /// Setting a non-null type collects its fields through ObjectsToFields.GetFields into
        /// ParentFields. The default parent source becomes the first field whose path contains
        /// "-&gt;IntegrationExtendedInformation-&gt;Key1". When no field matches, the previous
        /// ParentSourceField stays. Setting null leaves ParentFields unchanged.
        /// </summary>
        public Type BatchSubPullType
        {
            get
            {
                return _BatchSubPullType;
            }
            set
            {
                _BatchSubPullType = value;
                OnPropertyChanged("BatchSubPullType");
                if (value != null)
                {
                    List<Field> f = new List<Field>();
                    PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(value, "", ref f, "", true);
                    ParentFields = f;

                    string sFld = "->IntegrationExtendedInformation->Key1";
                    if (f != null)
                    {
                        if (f.Count(k => k.FieldPath.Contains(sFld)) > 0)
                        {
                            ParentSourceField = f.First(k => k.FieldPath.Contains(sFld));
                        }
                    }
                }
            }
        }
        public bool BatchSubPull
        {
            get { return _BatchSubPull; }
            set
            {
                _BatchSubPull = value;
                OnPropertyChanged("BatchSubPull");
            }
        }
        private Field _ParentSourceField;
        public Field ParentSourceField
        {
            get { return _ParentSourceField; }
            set
            {
                _ParentSourceField = value; OnPropertyChanged("ParentSourceField");
            }
        }
        private List<Field> _ParentFields;
        public List<Field> ParentFields
        {
            get { return _ParentFields; }
            set
            {
                _ParentFields = value;
                OnPropertyChanged("ParentFields");
            }
        }
        private string _SelectedColumn;
        public string SelectedColumn
        {
            get
            {
                return _SelectedColumn;
            }
            set
            {
                _SelectedColumn = value;
                OnPropertyChanged("SelectedColumn");
            }
        }
        private bool _IntegrationFieldLookup;
        public bool IntegrationFieldLookup { get { return _IntegrationFieldLookup; } set { _IntegrationFieldLookup = value; OnPropertyChanged("IntegrationFieldLookup"); } }
        private string _IntegrationAllowedValues;
        public string IntegrationAllowedValues { get { return _IntegrationAllowedValues; } set { _IntegrationAllowedValues = value; OnPropertyChanged("IntegrationAllowedValues"); } }
        private bool _IntegrationAllowedValuesVisible;
        public bool IntegrationAllowedValuesVisible { get { return _IntegrationAllowedValuesVisible; } set { _IntegrationAllowedValuesVisible = value; OnPropertyChanged("IntegrationAllowedValuesVisible"); } }
        #endregion
        private RelayCommand _TranslationsCommand;
        string _TranslationGUID = "";
        /// <summary>
        /// Each run ensures a Translation exists and issues a new GUID. It then publishes the
        /// translation with that ID and the string type on EditDataTranslationEvent for the sub
        /// popup to edit.
        /// </summary>
        public ICommand TranslationsCommand
        {
            get
            {
                if (_TranslationsCommand == null)
                    _TranslationsCommand = new RelayCommand(param =>
                    {
                        if (Translation == null)
                            Translation = new ManipulateData();

                        // A fresh ID per request means a reply to an earlier or unrelated request
                        // no longer matches in SaveTranslation.
                        _TranslationGUID = Guid.NewGuid().ToString();

                        Type tp = typeof(string);
                        EditDataTranslationPayload e = new EditDataTranslationPayload();
                        e.Translation = this._Translation;
                        e.TranslationID = _TranslationGUID;
                        e.ObjectType = tp;

                        _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(e);
                    }, param => { return true; });
                return _TranslationsCommand;
            }
        }
        /// <summary>
        /// Accepts a returned translation only when its ID matches the latest request. Null
        /// payloads and other IDs are ignored.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null)
            {
                if (pay.TranslationID == _TranslationGUID)
                    Translation = pay.Translation;
            }
        }


        private RelayCommand _SaveCommand;
        /// <summary>
        /// Invalid input is reported through DisplayMessageEvent and the popup stays open. Valid
        /// input publishes a freshly built Field and closes the window.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        string err = Validate;
                        if (err.Length > 0)
                        {
                            Message m = new Message();
                            m.Title = "Error";
                            m.MessageContents = err;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }
                        _EventAggregator.GetEvent<SaveAdditionalFieldEvent>().Publish(this.Field);
                        this.WindowState = PopupWindowState.Closed;
                    }, param => { return true; });
                return _SaveCommand;
            }
        }
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Clears the form but keeps the integration key: the key is read before
        /// ClearIntegrationField blanks it and written back afterwards.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {

                        this.FocusStart = false;

                        string key = _IntegrationKey;
                        ClearIntegrationField();
                        IntegrationKey = key;

                        this.FocusStart = true;
                    }, param => { return true; });
                return _ClearCommand;
            }
        }
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Closes without publishing anything, so the edits remain only in the view model until the
        /// next Field assignment clears them.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }, param => { return true; });
                return _CancelCommand;
            }
        }

    }
}
