/*
 * Builds a fixed-width import profile in a WPF popup. The user picks a file (or types sample
 * text), sees its first lines split into one grid column per character, defines named fields by
 * length, and sees the fields as alternating header colours. Each finished file definition is
 * added to the Files list. SaveCommand serialises that list to XML and inserts or updates it as a
 * ProviderSource on a background worker. SetProvider reverses this to reload a stored profile. The
 * private File property copies data between the editing inputs (FileName, Fields, InputFileType
 * and the rest) and one FixedLengthFileSettings entry in Files.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ImportExportProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.FixedLengthFile.Models;
using PriraVik.Desktop.Import.FixedLengthFile.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Import.FixedLengthFile.ViewModels
{
    /// <summary>
    /// State is kept at two levels: the editing area for one file and the Files list of completed
    /// settings. Only Files is written by SaveCommand, so a file still being edited is not saved
    /// until AddCommand moves it into Files.
    /// </summary>
    public class FixedLengthFilePopupViewModel : PopupDataSourceViewModelBase, IFixedLengthFilePopupViewModel
    {
        /// <summary>
        /// SetProvider changes this to "Update Profile", and SetSaveButton compares against that
        /// exact text, so the two strings must stay identical.
        /// </summary>
        private string _ButtonText = "Save Profile";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Parent Fields
        private RelayCommand _SelectFileCommand;
        private bool _ExistingFile;
        private bool _CustomFile;
        private string _UniqueID;
        private string _SampleText;
        private string _FileName;
        private string _FileSourceName;
        private ObservableCollection<FixedLengthField> _Fields;
        private RelayCommand _DownCommand;
        private RelayCommand _UpCommand;
        private FixedLengthField _SelectedField;
        private string _FieldName;
        private int? _FieldLength;
        /// <summary>
        /// Holds the ID of the field loaded by EditFieldCommand. When it is empty or null,
        /// AddFieldCommand appends a new field; otherwise it replaces the field with this ID. Clear
        /// resets it to an empty string.
        /// </summary>
        private string _editingID;
        #endregion Parent Fields

        /// <summary>
        /// The popup title, provider text and key go to the base class, and the popup starts
        /// closed. The collections are created before LoadDataTable and Clear run, because both of
        /// those touch Fields, the grid columns and the sample table.
        /// </summary>
        public FixedLengthFilePopupViewModel(IFixedLengthFilePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            :base(view, container, "Fixed Width File", "Import Provider Fixed Length File", "FixedLengthFile", PriraVik.Client.Infrastructure.PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            Files = new ObservableCollection<FixedLengthFileSettings>();
            // Assigning through the property attaches _Fields_CollectionChanged, so every later
            // add, remove or move recolours the grid headers.
            Fields = new ObservableCollection<FixedLengthField>();
            DataGridColumnz = new ObservableCollection<DataGridColumn>();
            SampleData = new DataTable();
            _SampleText = "";
            // There is no file name yet, and SampleText is empty, so this builds a table with zero
            // columns and one empty row.
            LoadDataTable();

            Clear();

            // LoadDataTable converts the stream only when this is exactly "ANSI"; any other value
            // is read as UTF-8.
            InputFileType = "UTF-8";
            
            ExistingFile = true;
            CustomFile = false;           
            // This writes the backing field directly, so no SaveButtonEnabled change notification
            // is raised during construction.
            this._SaveButtonEnabled = false;

            this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Fixed Length");

            // The handler is attached last, so the property changes made above during construction
            // do not trigger it.
            PropertyChanged += FixedLengthFilePopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Each time WindowState becomes Open, FocusStart drops to false at once. It returns to
        /// true about 200 ms later, in RunWorkerCompleted. BackgroundWorker raises that event on
        /// the synchronization context of the thread that started it, which is the UI thread when
        /// this runs there. A focus binding therefore sees a fresh false-to-true edge on every
        /// opening.
        /// </summary>
        void FixedLengthFilePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                FocusStart = false;
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                worker.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(200);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };
                worker.RunWorkerAsync();

            }
        }
        #region Parent Properties
        /// <summary>
        /// The command is created once, on first read, and cached. The dialog is seeded with the
        /// current FileName. On OK, the FileName setter derives the source name and rebuilds the
        /// preview grid. Cancel changes nothing.
        /// </summary>
        public ICommand SelectFileCommand
        {
            get
            {
                if (this._SelectFileCommand == null)
                {
                    this._SelectFileCommand = new RelayCommand((param) =>
                    {
                        System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                        dialog.Filter = "All Files (*.*)|*.*";
                        dialog.FileName = this.FileName;
                        dialog.Multiselect = false;

                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.FileName = dialog.FileName;
                        }

                    }, (param) => true);
                }

                return _SelectFileCommand;
            }
        }
        /// <summary>
        /// ExistingFile and CustomFile are set as opposites by the constructor and the File setter.
        /// AddCommand checks only CustomFile when deciding whether a file name is required.
        /// </summary>
        public bool ExistingFile
        {
            get
            {
                return this._ExistingFile;
            }
            set
            {
                this._ExistingFile = value;
                this.OnPropertyChanged("ExistingFile");
            }
        }

        public bool CustomFile
        {
            get
            {
                return this._CustomFile;
            }
            set
            {
                this._CustomFile = value;
                this.OnPropertyChanged("CustomFile");
            }
        }

        public string UniqueID
        {
            get
            {
                return this._UniqueID;
            }
            set
            {
                this._UniqueID = value;
                this.OnPropertyChanged("UniqueID");
            }
        }

        public string SampleText
        {
            get
            {
                return this._SampleText;
            }
            set
            {
                this._SampleText = value;
                this.OnPropertyChanged("SampleText");
            }
        }

        /// <summary>
        /// Setting this has side effects: FileSourceName is derived, the preview grid is rebuilt,
        /// and NameFocused is pulsed. For example, a path ending in "orders.txt" gives
        /// FileSourceName "orders". A blank value gives "Fixed File_" followed by five
        /// fractional-second digits, such as "Fixed File_40213".
        /// </summary>
        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
                this.OnPropertyChanged("FileName");
                if (FileName == null || FileName.Trim() == "")
                    FileSourceName = "Fixed File_" + System.DateTime.Now.ToString("fffff");
                else
                {
                    // If GetFileNameWithoutExtension rejects the path, the same generated "Fixed
                    // File_" name is used instead.
                    try
                    {
                        FileSourceName = System.IO.Path.GetFileNameWithoutExtension(value);
                    }
                    catch (Exception ex)
                    {
                        this.FileSourceName = "Fixed File_" + System.DateTime.Now.ToString("fffff");
                    }
                }
                // The grid is rebuilt even when the value is blank, as ClearCommand sets it. In
                // that case LoadDataTable falls back to SampleText.
                LoadDataTable();
                // Going false and then true raises two notifications, so a focus binding reacts
                // even when the value was already true.
                NameFocused = false;
                NameFocused = true;
            }
        }

        public string FileSourceName
        {
            get
            {
                return this._FileSourceName;
            }
            set
            {
                this._FileSourceName = value;
                this.OnPropertyChanged("FileSourceName");
            }
        }

        /// <summary>
        /// Reloads a stored profile. The XML character array is rebuilt into a string and
        /// deserialised into FixedFileSources. ClearCommand resets the editing area and Fields, and
        /// then each stored file is appended to Files. Files itself is not emptied here, so the
        /// loaded entries are added after any entries already present.
        /// </summary>
        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                if (s.DatabaseID.HasValue)
                {
                    // This must come before SetSaveButton, because that method enables saving on
                    // the "Update Profile" text even while Files is still empty.
                    ButtonText = "Update Profile";
                    SetSaveButton();
                }
                // A null DatabaseID is stored as well, and SaveCommand then inserts a new record
                // instead of updating one.
                this._DatabaseID = s.DatabaseID;
                this.UserID = s.UserID;
                this.GroupID = s.GroupID;
                using (System.IO.TextReader reader = new StringReader(new string(s.XML)))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(FixedFileSources));
                    FixedFileSources pst = (FixedFileSources)ser.Deserialize(reader);
                    // ClearCommand sets FileName to blank, which rebuilds the grid from
                    // SampleText. It also empties the grid columns and Fields.
                    ClearCommand.Execute(null);
                    foreach (FixedLengthFileSettings file in pst.Files)
                        Files.Add(file);

                    this.SourceName = s.Name;
                }
                // The false-then-true pulse makes a focus binding react even if FocusStart was
                // already true.
                this.FocusStart = false;
                this.FocusStart = true;
            }
        }

        /// <summary>
        /// The handler moves from the old collection to the new one, so only the current collection
        /// drives recolouring. The value must be non-null, because the handler is attached to it
        /// unconditionally. Replacing the collection raises only a property change, not
        /// CollectionChanged.
        /// </summary>
        public ObservableCollection<FixedLengthField> Fields
        {
            get
            {
                return this._Fields;
            }
            set
            {
                if (this._Fields != null)
                    this._Fields.CollectionChanged -= _Fields_CollectionChanged;
                this._Fields = value;
                this.OnPropertyChanged("Fields");
                this._Fields.CollectionChanged += _Fields_CollectionChanged;
            }
        }

        /// <summary>
        /// Moves the selected field one place later. For example, with fields A, B, C and B
        /// selected at index 1, B is removed and inserted at index 2, giving A, C, B. A field
        /// already last stays where it is. Remove and Insert each raise CollectionChanged, so the
        /// headers are recoloured twice.
        /// </summary>
        public ICommand DownCommand
        {
            get
            {
                if (this._DownCommand == null)
                {
                    this._DownCommand = new RelayCommand((param) =>
                    {
                        if (this.SelectedField != null && Fields.Contains(this.SelectedField))
                        {
                            int index = Fields.IndexOf(SelectedField);
                            if (index < Fields.Count - 1)
                            {
                                index++;
                                FixedLengthField f = SelectedField;
                                Fields.Remove(SelectedField);
                                Fields.Insert(index, f);
                                // The moved field is assigned again so SelectedField still refers
                                // to it after the removal and reinsertion.
                                this.SelectedField = f;
                                SetAddButton();
                            }
                        }
                    }, (param) => true);
                }

                return _DownCommand;
            }
        }

        /// <summary>
        /// The mirror of DownCommand: the selected field moves one place earlier, and a field at
        /// index 0 stays where it is.
        /// </summary>
        public ICommand UpCommand
        {
            get
            {
                if (this._UpCommand == null)
                {
                    this._UpCommand = new RelayCommand((param) =>
                    {
                        if (this.SelectedField != null && Fields.Contains(this.SelectedField))
                        {
                            int index = Fields.IndexOf(SelectedField);
                            if (index > 0)
                            {
                                index--;
                                FixedLengthField f = SelectedField;
                                Fields.Remove(SelectedField);
                                Fields.Insert(index, f);
                                this.SelectedField = f;
                                SetAddButton();
                            }
                        }
                    }, (param) => true);
                }

                return _UpCommand;
            }
        }

        public FixedLengthField SelectedField
        {
            get
            {
                return this._SelectedField;
            }
            set
            {
                this._SelectedField = value;
                this.OnPropertyChanged("SelectedField");
            }
        }

        /// <summary>
        /// Any change to Fields re-raises "Fields" and repaints the header colour bands, so the
        /// bands follow the current order and lengths of the fields.
        /// </summary>
        void _Fields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("Fields");
            RecolorMappedColumns();
        }

        public string FieldName
        {
            get
            {
                return this._FieldName;
            }
            set
            {
                this._FieldName = value;
                this.OnPropertyChanged("FieldName");
                // The field button is re-evaluated on every edit of the name or length, so it
                // tracks both inputs together.
                SetAddFieldButton();
            }
        }

        public int? FieldLength
        {
            get
            {
                return this._FieldLength;
            }
            set
            {
                this._FieldLength = value;
                this.OnPropertyChanged("FieldLength");
                SetAddFieldButton();
            }
        }

        /// <summary>
        /// Resets only the inputs for a single field. Fields, Files and the file name are left as
        /// they are. Setting FieldLength to null disables the field button, because null is never
        /// greater than zero.
        /// </summary>
        void Clear()
        {
            NameFocused = false;
            FieldName = "";
            this._editingID = "";
            NameFocused = true;
            FieldLength = null;
            AddButtonName = "Add";
            FilterText = "";
        }

        #endregion Parent Properties

        #region Main Data Grid
        private DataTable _sampleData;

        /// <summary>
        /// The preview table has one column per character position and one row per line read. Its
        /// columns are named "1", "2" and so on, to match the bindings in DataGridColumnz.
        /// </summary>
        public DataTable SampleData
        {
            get
            {
                return this._sampleData;
            }
            set
            {
                this._sampleData = value;
                this.OnPropertyChanged("SampleData");
            }
        }


        /// <summary>
        /// The column set for the preview grid is rebuilt by LoadDataTable on each reload.
        /// RecolorMappedColumns styles these headers by position.
        /// </summary>
        private ObservableCollection<DataGridColumn> _DataGridColumnz;

        public ObservableCollection<DataGridColumn> DataGridColumnz
        {
            get
            {
                return this._DataGridColumnz;
            }
            set
            {
                if (this._DataGridColumnz != null)
                    this._DataGridColumnz.CollectionChanged -= _DataGridColumnz_CollectionChanged;
                // As with Fields, the handler moves to the new collection, so a replaced set of
                // columns stops raising notifications.
                this._DataGridColumnz = value;
                this._DataGridColumnz.CollectionChanged += _DataGridColumnz_CollectionChanged;
                this.OnPropertyChanged("DataGridColumnz");
            }
        }

        /// <summary>
        /// Raising the property name on any add or remove lets bindings on DataGridColumnz itself
        /// see the changed set.
        /// </summary>
        void _DataGridColumnz_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("DataGridColumnz");
        }
        #endregion
        #region Adding the New Fixed Length Column

        private RelayCommand _AddFieldCommand;
        /// <summary>
        /// Builds a new FixedLengthField from the inputs. Without a length, FieldLength keeps the
        /// value FixedLengthField gives it. Only one field in Fields may carry a filter value. For
        /// a new field, the add is refused when another field already has a filter and FilterText
        /// is set. Any exception, such as one from Single when the ID is not found, is written to
        /// the log through ToLog.
        /// </summary>
        public ICommand AddFieldCommand
        {
            get
            {
                if (this._AddFieldCommand == null)
                {
                    this._AddFieldCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            NameFocused = false;
                            FixedLengthField f = new FixedLengthField();
                            if(FieldLength.HasValue)
                            f.FieldLength = FieldLength.Value;
                            f.FieldName = FieldName;
                            string tmpstring = f.FilterValue;
                            f.FilterValue = FilterText;
                            // An empty _editingID means a new field is added; otherwise the field
                            // being edited is replaced in place.
                            if (_editingID == null || _editingID.Trim() == "")
                            {
                                int currentFiltered = Fields.Count(fltr => fltr.FilterValue != "");
                                var filtered = Fields.Where<FixedLengthField>(fltr => fltr.FilterValue != "");

                                // For example, if field A has a filter and a new field B is
                                // entered with a filter, B is refused with a message. B is still
                                // added if its FilterText is empty.
                                if ((currentFiltered > 0) && (!string.IsNullOrEmpty(FilterText)))
                                {
                                    Message m = new Message() { Title = "Filter Values", MessageContents = "Only One Filter is Allowed." };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                }
                                else
                                    Fields.Add(f);
                            }
                            else
                            {
                                // Single requires exactly one field with this ID, otherwise it
                                // throws, and the catch below logs the error.
                                FixedLengthField fx = Fields.Single(k => k.ID == _editingID);
                                int idx = Fields.IndexOf(fx);
                                int currentFiltered = Fields.Count(fltr => fltr.FilterValue != "");
                                bool proceed = true;
                                if ((currentFiltered > 0) && (!string.IsNullOrEmpty(FilterText)))
                                {
                                    // Single also throws if more than one field has a filter. For
                                    // example, editing B while A holds the only filter puts A at
                                    // index 0 and B at index 1; the indexes differ, so the edit is
                                    // refused. Editing A itself keeps it at index 0, so the edit
                                    // goes ahead.
                                    var result = Fields.Single(k => (!string.IsNullOrEmpty(k.FilterValue)));
                                    int resultIdx = Fields.IndexOf(result);
                                    if (idx != resultIdx)
                                    {
                                        Message m = new Message() { Title = "Filter Values", MessageContents = "Only One Filter is Allowed." };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                        proceed = false;
                                    }
                                }
                                if (proceed)
                                {
                                    // The new object replaces the old one at the same index, so
                                    // field order and header colours keep their position.
                                    Fields.RemoveAt(idx);
                                    Fields.Insert(idx, f);
                                }
                            }

                            // This runs after an add, a replacement, or a refusal alike. The
                            // inputs and _editingID are cleared in each case, so a refused edit
                            // has to be entered again.
                            Clear();
                            SetAddButton();
                        }
                        catch (Exception ex)
                        {
                            ToLog(ex.Message);
                        }
                    }, (param) => true);
                }

                return _AddFieldCommand;
            }
        }

        /// <summary>
        /// The profile name; SaveCommand refuses to save while it is blank.
        /// </summary>
        public string SourceName
        {
            get
            {
                return this._SourceName;
            }
            set
            {
                this._SourceName = value;
                this.OnPropertyChanged("SourceName");
            }
        }

        /// <summary>
        /// The setter raises no change notification. SaveCommand reads the backing field to choose
        /// between Update and Insert.
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return this._DatabaseID;
            }
            set
            {
                this._DatabaseID = value;
            }
        }

        public string ButtonText
        {
            get
            {
                return this._ButtonText;
            }
            set
            {
                this._ButtonText = value;
                this.OnPropertyChanged("ButtonText");
            }
        }
        #endregion Adding the New Fixed Length Column
        #region Misc Commands and Properties
        private RelayCommand _SaveCommand;
        private string _SourceName;
        private int? _DatabaseID;

        /// <summary>
        /// Validates the request first: a non-blank SourceName and at least one entry in Files.
        /// Files is then serialised to XML on the calling thread, a status dialog is opened, and a
        /// ProviderSource is saved on a background worker, by Update when _DatabaseID is set and by
        /// Insert otherwise. On success the inputs are cleared and the popup closes.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (SourceName == null || SourceName.Trim() == "")
                            {
                                Message m = new Message() { Title = "Data Source Name Error", MessageContents = "Please enter a Data Source Name." };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }
                            if (Files.Count == 0)
                            {
                                Message m = new Message() { Title = "Files Missing", MessageContents = "No Files have been added. Please add and map one or more files." };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }
                            // The XML is built before the worker starts, so the worker only
                            // touches the finished ProviderSource and the provider.
                            FixedFileSources sources = new FixedFileSources();
                            sources.Files = Files.ToList<FixedLengthFileSettings>();
                            StringBuilder sb = new StringBuilder();
                            using (TextWriter writer = new StringWriter(sb))
                            {
                                XmlSerializer ser = new XmlSerializer(typeof(FixedFileSources));
                                ser.Serialize(writer, sources);
                            }

                            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            // The GUID links the status dialog opened here to the
                            // StatusDialogCanceled event published when the worker finishes.
                            string processID = Guid.NewGuid().ToString();
                            var evt = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Saving Connection", Title = "Saving: " + SourceName };
                            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);
                            IProviderSourceProvider database = this._Container.Resolve<IProviderSourceProvider>();
                            ProviderSource sn = new ProviderSource();
                            // CreateDate is set to the current time on every save, updates
                            // included.
                            sn.CreateDate = DateTime.Now;
                            sn.DatabaseID = this._DatabaseID;
                            sn.GroupID = this.GroupID;
                            sn.Name = this.SourceName;
                            // The provider type is the full name of the FixedLengthFile type,
                            // which is how this stored source is tagged.
                            sn.ProviderType = typeof(FixedLengthFile).FullName;
                            sn.UserID = this.UserID;
                            // The XML is stored as a character array; SetProvider turns it back
                            // into a string with new string(s.XML).
                            sn.XML = sb.ToString().ToCharArray();
                            worker.DoWork += (s, args) =>
                             {
                                 // _DatabaseID is read when the worker runs. It was set by
                                 // SetProvider and stays null for a profile that has never been
                                 // stored.
                                 if (this._DatabaseID.HasValue)
                                 {
                                     database.Update(sn);
                                 }
                                 else
                                 {
                                     database.Insert(sn);
                                 }
                             };
                            // This runs even if Insert or Update threw; the worker's exception
                            // is in args.Error and is shown here. The outer catch handles only
                            // failures during setup.
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                if (args.Error != null)
                                {
                                    Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                    return;
                                }
                                // Only a successful save reaches this point. The field inputs are
                                // reset and the popup closes, while Files keeps its entries.
                                this.Clear();
                                this.WindowState = PopupWindowState.Closed;
                            };
                            worker.RunWorkerAsync();
                        }
                        catch (Exception exc)
                        {
                            Message m = new Message() { Title = "Database Error", MessageContents = "Error" + exc.Message.ToString() };
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                    }, (param) => true);
                }

                return _SaveCommand;
            }
        }

        private RelayCommand _ClearCommand;

        /// <summary>
        /// Resets the editing area for a whole file: the field inputs, file name, source name,
        /// UniqueID, grid columns and Fields. Files is not touched. UniqueID is cleared through its
        /// field, so no change notification is raised for it.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param) =>
                    {
                        this.Clear();
                        // The FileName setter fills FileSourceName with a generated name and
                        // rebuilds the grid from SampleText. The next line then overwrites that
                        // source name with an empty string.
                        this.FileName = "";
                        this.FileSourceName = "";
                        this._UniqueID = "";
                        // This empties the column set that LoadDataTable has just assigned.
                        this._DataGridColumnz.Clear();
                        this.AddButtonName = "Add";
                        AddButtonText = "Add File";
                        // Clearing Fields raises a reset through CollectionChanged, which repaints
                        // the remaining headers lavender.
                        this.Fields.Clear();
                    }, (param) => true);
                }

                return _ClearCommand;
            }
        }

        private RelayCommand _TestCommand;

        /// <summary>
        /// Tests the file currently being edited, using a fresh snapshot from the File getter
        /// rather than an entry in Files.
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (this._TestCommand == null)
                {
                    this._TestCommand = new RelayCommand((param) =>
                    {
                        TestLoad(File);
                    }, (param) => true);
                }

                return _TestCommand;
            }
        }

        #endregion
        #region List of Files
        private ObservableCollection<FixedLengthFileSettings> _Files;

        public ObservableCollection<FixedLengthFileSettings> Files
        {
            get
            {
                return this._Files;
            }
            set
            {
                this._Files = value;
                this.OnPropertyChanged("Files");
            }
        }


        /// <summary>
        /// Derived by SetSaveButton; the constructor leaves it false.
        /// </summary>
        private bool _SaveButtonEnabled;
        /// <summary>
        /// Save Button Enabled
        /// </summary>
        public bool SaveButtonEnabled
        {
            get
            {
                return this._SaveButtonEnabled;
            }
            set
            {
                this._SaveButtonEnabled = value;
                this.OnPropertyChanged("SaveButtonEnabled");
            }
        }

        /// <summary>
        /// Saving is enabled when Files has entries or a stored profile is loaded. A loaded profile
        /// can therefore still be saved after all its files have been removed.
        /// </summary>
        private void SetSaveButton()
        {
            if (Files.Count() > 0 || ButtonText == "Update Profile")
            {
                SaveButtonEnabled = true;
            }
            else
            {
                SaveButtonEnabled = false;
            }
        }

        private bool _AddFieldButtonEnabled;

        public bool AddFieldButtonEnabled
        {
            get
            {
                return _AddFieldButtonEnabled;
            }
            set
            {
                this._AddFieldButtonEnabled = value;
                this.OnPropertyChanged("AddFieldButtonEnabled");
            }
        }

        /// <summary>
        /// A null or zero length disables the button. A null name passes the != "" test, but an
        /// empty name does not. For example, the name "Amount" with length 0 disables the button,
        /// and length 8 enables it.
        /// </summary>
        private void SetAddFieldButton()
        {
            if (FieldLength > 0 && FieldName != "")
            {
                AddFieldButtonEnabled = true;
            }
            else
            {
                AddFieldButtonEnabled = false;
            }
        }

        private bool _AddButtonEnabled;

        public bool AddButtonEnabled
        {
            get
            {
                return _AddButtonEnabled;
            }
            set
            {
                this._AddButtonEnabled = value;
                this.OnPropertyChanged("AddButtonEnabled");
            }
        }

        /// <summary>
        /// Enabled once at least one field exists. It is called from the field commands in this
        /// class, not from the Fields collection handler.
        /// </summary>
        private void SetAddButton()
        {
            if (Fields.Count() > 0)
            {
                AddButtonEnabled = true;
            }
            else
            {
                AddButtonEnabled = false;
            }
        }

        /// <summary>
        /// Each read builds a new settings object from the editing inputs. ColumnHeaders is always
        /// false, and each field is added through CloneObject. The source name and ID come from the
        /// backing fields.
        /// </summary>
        private FixedLengthFileSettings File
        {
            get
            {
                FixedLengthFileSettings f = new FixedLengthFileSettings();
                f.ColumnHeaders = false;
                f.Fields = new List<FixedLengthField>();
                foreach (var @field in Fields)
                    f.Fields.Add(@field.CloneObject());
                f.FileName = FileName;
                f.SourceName = _FileSourceName;
                f.UniqueID = _UniqueID;
                f.EncodingType = _InputFileType;
                return f;
            }
            // Loads one stored file into the editing area. A blank FileName switches to custom
            // mode, so AddCommand will not require a name. FileName is assigned before
            // InputFileType, so the preview built by the FileName setter uses the encoding that
            // was in effect before this call.
            set
            {
                Clear();
                if (value != null)
                {
                    if (value.FileName == null || value.FileName.Trim() == "")
                    {
                        CustomFile = true;
                        ExistingFile = false;
                    }
                    else
                    {
                        ExistingFile = true;
                        CustomFile = false;
                    }
                    FileName = value.FileName;
                    FileSourceName = value.SourceName;
                    UniqueID = value.UniqueID;
                    this.InputFileType = value.EncodingType;
                    // A new collection holding the stored fields replaces Fields. The Fields
                    // setter moves the change handler onto it.
                    ObservableCollection<FixedLengthField> set2 = new ObservableCollection<FixedLengthField>();
                    foreach (var @field in value.Fields)
                        set2.Add(@field);

                    Fields = set2;
                    // The label marks that AddCommand will replace the existing entry with the
                    // same UniqueID rather than add a new one.
                    AddButtonText = "Update File";
                    AddButtonName = "Add";
                }
            }
        }

        private RelayCommand _AddCommand;
        /// <summary>
        /// Validates the source name, the file name (except in custom mode) and the encoding, and
        /// collects all the error lines into one message. If there are no errors, the edited file
        /// is snapshotted into Files, replacing any entry with the same UniqueID, and the whole
        /// editing area is cleared.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (this._AddCommand == null)
                {
                    this._AddCommand = new RelayCommand((param) =>
                    {
                        string error = "";
                        if (FileSourceName == null || FileSourceName.Trim() == "")
                            error += "Source Name must be populated.\n";
                        if (!CustomFile)
                            if (FileName == null || FileName.Trim() == "")
                                error += "File name must be populated.\n";
                        if (String.IsNullOrEmpty(InputFileType))
                        {
                            error += "Type of file must be Selected.\n";
                            // A missing encoding is reset to "UTF-8", but the error still blocks
                            // this attempt, so the user must press the button again.
                            InputFileType = "UTF-8";
                        }

                        if (error.Length > 0)
                        {
                            Message m = new Message() { Title = "File Source Error", MessageContents = error };
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else
                        {
                            foreach (var fileset in Files)
                            {
                                if (fileset.UniqueID == null || fileset.UniqueID.Trim() == "")
                                    fileset.UniqueID = fileset.SourceName.Replace(" ", "") + DateTime.Now.ToString("yyyyMMdd_hhmmss_fffff");
                            }
                            FixedLengthFileSettings f = this.File;
                            f.EncodingType = this.InputFileType;
                            if (f.UniqueID == null || f.UniqueID.Trim() == "")
                                f.UniqueID = f.SourceName.Replace(" ", "") + DateTime.Now.ToString("yyyyMMdd_hhmmss_fffff");
                            // Entries with the same UniqueID are removed first, so editing a file
                            // replaces it instead of duplicating it. The replacement is appended
                            // at the end of Files, not at its old position.
                            if (Files.Count(k => k.UniqueID == f.UniqueID) > 0)
                            {
                                List<FixedLengthFileSettings> tmp = Files.Where(k => k.UniqueID == f.UniqueID).ToList();
                                foreach (var settings in tmp)
                                {
                                    Files.Remove(settings);
                                }
                            }

                            Files.Add(f);
                            SetSaveButton();
                            ClearCommand.Execute(null);
                            Clear();
                        }
                    }, (param) => true);
                }
                return _AddCommand;
            }
        }

        private RelayCommand _MoveUpCommand;
        /// <summary>
        /// Moves the selected field one place earlier, using RemoveAt and Insert. Unlike UpCommand,
        /// it does not update the add button, and any exception is ignored.
        /// </summary>
        public ICommand MoveUpCommand
        {
            get
            {
                if (this._MoveUpCommand == null)
                {
                    this._MoveUpCommand = new RelayCommand((param) =>
                    {
                        if (SelectedField != null)
                        {
                            try
                            {
                                int index = Fields.IndexOf(SelectedField);
                                if (index > 0)
                                {
                                    FixedLengthField f = Fields[index];
                                    Fields.RemoveAt(index);
                                    Fields.Insert(index - 1, f);
                                    this.SelectedField = f;
                                }
                                this.OnPropertyChanged("Fields");
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }, (param) => true);
                }
                return _MoveUpCommand;
            }
        }

        private RelayCommand _MoveDownCommand;
        /// <summary>
        /// Moves the selected field one place later; a field already last stays. Any exception is
        /// ignored.
        /// </summary>
        public ICommand MoveDownCommand
        {
            get
            {
                if (this._MoveDownCommand == null)
                {
                    this._MoveDownCommand = new RelayCommand((param) =>
                    {
                        if (SelectedField != null)
                        {
                            try
                            {
                                int index = Fields.IndexOf(SelectedField);
                                if (index < Fields.Count - 1)
                                {
                                    FixedLengthField f = Fields[index];
                                    Fields.RemoveAt(index);
                                    Fields.Insert(index + 1, f);
                                    this.SelectedField = f;
                                }
                                this.OnPropertyChanged("Fields");
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }, (param) => true);
                }
                return _MoveDownCommand;
            }
        }



        /// <summary>
        /// Nothing happens when the file does not exist, which includes a blank name in custom
        /// mode, and no message is shown. Otherwise, up to the row count passed to Load is read,
        /// and the table is published for display. Read errors are reported as a "File Error"
        /// message.
        /// </summary>
        private void TestLoad(FixedLengthFileSettings item)
        {
            if (System.IO.File.Exists(item.FileName))
            {
                try
                {
                    FixedLengthImport import = new FixedLengthImport();
                    import.FileSettings = item;
                    import.FileName = item.FileName;
                    DataTable table = import.Load(100);
                    DisplayDataTablePayload p = new DisplayDataTablePayload() { Table = table, TableName = "Sample Data: " + System.IO.Path.GetFileName(item.FileName) };
                    this._EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(p);
                }
                catch (Exception ex)
                {
                    Message m = new Message() { Title = "File Error", MessageContents = "Error reading file:\n" + ex.Message };
                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
            }
        }

        private RelayCommand _TestFileCommand;
        /// <summary>
        /// Tests a file already in Files, passed in as the command parameter; any other parameter
        /// type is ignored.
        /// </summary>
        public ICommand TestFileCommand
        {
            get
            {
                if (this._TestFileCommand == null)
                {
                    this._TestFileCommand = new RelayCommand((param) =>
                    {
                        if (param is FixedLengthFileSettings)
                        {
                            FixedLengthFileSettings item = (FixedLengthFileSettings)param;
                            TestLoad(item);
                        }
                    }, (param) => true);
                }
                return _TestFileCommand;
            }
        }
        private RelayCommand _EditFileCommand;
        /// <summary>
        /// Loads an entry from Files into the editing area. The current Fields collection is
        /// cleared before the File setter replaces it with the stored fields.
        /// </summary>
        public ICommand EditFileCommand
        {
            get
            {
                if (this._EditFileCommand == null)
                {
                    this._EditFileCommand = new RelayCommand((param) =>
                    {
                        if (param is FixedLengthFileSettings)
                        {
                            Fields.Clear();
                            FixedLengthFileSettings item = (FixedLengthFileSettings)param;
                            this.File = item;
                            this.FocusStart = true;
                        }
                    }, (param) => true);
                }
                return _EditFileCommand;
            }
        }

        private RelayCommand _DeleteFileCommand;
        /// <summary>
        /// Asks for confirmation through DialogBoxService on a worker thread, and the answer is
        /// kept in the shared status variable. RunWorkerCompleted removes the entry only if the
        /// answer was Yes. The removal affects only Files; the stored profile changes on the next
        /// save.
        /// </summary>
        public ICommand DeleteFileCommand
        {
            get
            {
                if (this._DeleteFileCommand == null)
                {
                    this._DeleteFileCommand = new RelayCommand((param) =>
                    {
                        if (param is FixedLengthFileSettings)
                        {
                            FixedLengthFileSettings item = (FixedLengthFileSettings)param;
                            var messageBox = new DialogBox { Title = "Delete?", Message = "Are you sure you wish to remove the file source?  Any imports, exports, batches, and integrations which use this source may not work correctly going forward." };
                            messageBox.Buttons.Yes = true;
                            messageBox.Buttons.No = true;
                            DialogBoxStatus status = DialogBoxStatus.Open;
                            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                DialogBoxService service = this._Container.Resolve<DialogBoxService>();
                                status = service.Show(messageBox);
                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.Yes)
                                {
                                    RemoveTextFile(item);
                                }
                            };
                            worker.RunWorkerAsync();
                        }
                    }, (param) => true);
                }
                return _DeleteFileCommand;
            }
        }

        /// <summary>
        /// SetSaveButton may leave saving enabled when a stored profile is loaded, even after Files
        /// becomes empty.
        /// </summary>
        private void RemoveTextFile(FixedLengthFileSettings item)
        {
            Files.Remove(item);
            SetSaveButton();
        }

        private RelayCommand _DeleteFieldCommand;
        /// <summary>
        /// The parameter is a field ID string. Fields with that ID are removed and the add button
        /// is updated. A parameter that is not a string fails the cast, and the exception is
        /// ignored.
        /// </summary>
        public ICommand DeleteFieldCommand
        {
            get
            {
                if (this._DeleteFieldCommand == null)
                {
                    this._DeleteFieldCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param != null)
                            {
                                string id = (string)param;
                                foreach (FixedLengthField @field in Fields.Where(k => k.ID == id))
                                {
                                    Fields.Remove(@field);
                                    SetAddButton();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }, (param) => true);
                }
                return _DeleteFieldCommand;
            }
        }

        private string _AddButtonName;
        /// <summary>
        /// The field button label: "Add", or "Update" while EditFieldCommand has a field loaded.
        /// </summary>
        public string AddButtonName
        {
            get
            {
                return this._AddButtonName;
            }
            set
            {
                this._AddButtonName = value;
                this.OnPropertyChanged("AddButtonName");
            }
        }

        private string _FilterText;
        /// <summary>
        /// The filter value for the field being entered. AddFieldCommand allows a non-empty value
        /// on only one field in Fields.
        /// </summary>
        public string FilterText
        {
            get
            {
                return this._FilterText;
            }
            set
            {
                this._FilterText = value;
                this.OnPropertyChanged("FilterText");
            }
        }

        private RelayCommand _EditFieldCommand;
        /// <summary>
        /// Copies the field with the given ID into the inputs and sets _editingID, so the next
        /// AddFieldCommand replaces that field in place. If the ID is missing or appears more than
        /// once, Single throws and nothing is changed.
        /// </summary>
        public ICommand EditFieldCommand
        {
            get
            {
                if (this._EditFieldCommand == null)
                {
                    this._EditFieldCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param != null)
                            {
                                string id = (string)param;
                                FixedLengthField @field = Fields.Single(k => k.ID == id);
                                FieldName = @field.FieldName;
                                FieldLength = @field.FieldLength;
                                FilterText = @field.FilterValue;
                                _editingID = @field.ID;
                                AddButtonName = "Update";
                                NameFocused = true;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }, (param) => true);
                }
                return _EditFieldCommand;
            }
        }

        /// <summary>
        /// Shows "Add File" for a new entry and "Update File" after the File setter loads one;
        /// ClearCommand resets it.
        /// </summary>
        private string _AddButtonText = "Add File";
        /// <summary>
        /// AddButtonText   
        /// </summary>
        public string AddButtonText
        {
            get
            {
                return this._AddButtonText;
            }
            set
            {
                this._AddButtonText = value;
                this.OnPropertyChanged("AddButtonText");
            }
        }

        #endregion

        /// <summary>
        /// Reads up to the first four lines of the file, or uses SampleText as a single row when
        /// there is no readable file. The column count is the length of the longest line, and each
        /// character goes into its own cell. For example, lines "AB12" and "CDE" give four columns;
        /// the second row has "C", "D" and "E", and its fourth cell is left at the column default.
        /// </summary>
        private void LoadDataTable()
        {
        
            DataTable table = new DataTable();
            List<char[]> chars = new List<char[]>();
            if (FileName != null && FileName.Trim() != "" && System.IO.File.Exists(FileName))
            {
                
                System.IO.Stream strm = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                // Only the exact text "ANSI" triggers conversion; the converted stream is then
                // read as UTF-8 like any other.
                if (InputFileType == "ANSI")
                {
                    strm = ExtensionMethods.Extensions.ConvertANSIStreamToUTF8(strm);
                    ToLog(string.Format("Opening {0} as ANSI", FileName));
                }
                else
                    ToLog(string.Format("Opening {0} as UTF-8", FileName));
                using (StreamReader reader = new StreamReader(strm, Encoding.UTF8))
                {
                    // Only the first four lines are read, which is enough to preview the column
                    // layout. A file with fewer lines stops at the first null.
                    for (int i = 0; i < 4; i++)
                    {
                        string line = reader.ReadLine();
                        ToLog(string.Format("Line {0} read.", i.ToString()));
                        if (line == null)
                        {
                            break;
                        }
                        chars.Add(line.ToCharArray());
                    }
                }
            }
            else
            if (SampleText != null)
                chars.Add(SampleText.ToArray());

            ToLog("Getting character length.");
            int charCount = 0;
            List<char[]> text = new List<char[]>();
            foreach (char[] c in chars)
            {
                text.Add(c);
                if (c.Length > charCount)
                {
                    charCount = c.Length;
                }
            }

            ToLog("Character Length is " + charCount.ToString() + Environment.NewLine + "Creating data grid");
            ObservableCollection<DataGridColumn> set = new ObservableCollection<DataGridColumn>();
            IApplicationCommands applicationCommands = this.Container.Resolve<IApplicationCommands>();
            // The notification area shows a loading message while the columns and rows are built,
            // and the last step clears it.
            applicationCommands.NotificationAreaMessage("Loading Data to Grid.", true);
            for (int i = 0; i < charCount; i++)
            {
                // Headers count from 1, while DataGridColumnz and RecolorMappedColumns index
                // positions from 0.
                string header = (i + 1).ToString();
                table.Columns.Add(header);
                DataGridTextColumn dgtc = new DataGridTextColumn();
                dgtc.Header = header;
                dgtc.Binding = new Binding(header);
                set.Add(dgtc);
            }

            foreach (char[] c in text)
            {
                List<object> temp = new List<object>();
                foreach (char a in c)
                {
                    temp.Add(a);
                }
                // A character array shorter than the column count fills only the leading cells;
                // DataTable leaves the rest at their defaults.
                table.Rows.Add(temp.ToArray());
            }

            // The new column set is assigned before the table, and neither carries over header
            // colours, so they stay unpainted until Fields next changes.
            DataGridColumnz = set;
            SampleData = table;
            applicationCommands.NotificationAreaMessage("", false);

        }

        private bool _NameFocused;
        /// <summary>
        /// Gets or sets the name focus.
        /// </summary>
        /// <value>
        /// The name focus.
        /// </value>
        public bool NameFocused
        {
            get
            {
                return this._NameFocused;
            }
            set
            {
                this._NameFocused = value;
                this.OnPropertyChanged("NameFocused");
            }
        }

        /// <summary>
        /// Gives the column at the 0-based index a header style whose background is the given
        /// brush.
        /// </summary>
        private void SetColumnColor(int index, SolidColorBrush b)
        {
            if (DataGridColumnz.Count >= index)
            {
                Style s = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
                s.Setters.Add(new Setter(Control.BackgroundProperty, b));
                DataGridColumnz[index].HeaderStyle = s;
            }
        }
        /// <summary>
        /// Paints every header lavender, then walks Fields in order and gives each field's run of
        /// columns alternating light blue and light salmon. For example, lengths 3 and 2 paint
        /// columns 0 to 2 blue and 3 to 4 salmon, and the rest stay lavender. If the fields span
        /// more columns than the grid has, the exception from indexing ends the painting and
        /// earlier columns keep their colours.
        /// </summary>
        private void RecolorMappedColumns()
        {
            try
            {

                foreach (var item in DataGridColumnz)
                {
                    Style s = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
                    s.Setters.Add(new Setter(Control.BackgroundProperty, Brushes.Lavender));
                    item.HeaderStyle = s;
                }
            }
            catch (Exception)
            { }

            int tick = 0;
            int column = 0;
            try
            {
                foreach (var item in Fields)
                {
                    for (int i = 0; i < item.FieldLength; i++)
                    {
                        // tick counts fields rather than columns, so neighbouring fields always
                        // get different colours.
                        if (tick % 2 == 0)
                        {
                            SetColumnColor(column, Brushes.LightBlue);
                        }
                        else
                        {
                            SetColumnColor(column, Brushes.LightSalmon);
                        }
                        column++;
                    }
                    tick++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Either "UTF-8" or "ANSI". It is stored in each file's settings as EncodingType and
        /// decides how LoadDataTable reads the file.
        /// </summary>
        private string _InputFileType;
        public string InputFileType
        {
            get
            {
                return this._InputFileType;
            }
            set
            {
                this._InputFileType = value;
                this.OnPropertyChanged("InputFileType");
            }
        }

     
        /// <summary>
        /// Adds a fixed prefix so these entries can be told apart, and sends the result to
        /// LogSQL.LogCommand. It is static, so it can be called without an instance.
        /// </summary>
        public static void ToLog(string message)
        {
            string msg = "Import Provider Fixed Length File: " + message;
            LogSQL.LogCommand(msg);
        }
    }
}
