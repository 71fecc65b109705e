/*
 * Backs a popup where a user builds, tests, saves, clones and deletes data translations, each a
 * ManipulateData chain checked against a chosen target type. The editable Data rows and a fixed
 * SampleData table act as test inputs: Run applies the current Translation to each Data row and
 * checks whether the output parses as SelectedCast, and RunConcat fills the SampleData "Output"
 * column from the concatenation mapping. Editing happens in other popups. A command opens a child
 * view model or publishes a payload tagged with a new GUID, and the handlers subscribed in the
 * constructor act on a reply only when its ID matches the stored GUID (_EditID, concatGUID or
 * saveID). Saved translations are XML-serialized SavedTranslation objects kept through
 * ISettingFileProvider, listed in Tests and read back by LoadTest. Database calls run on
 * BackgroundWorker threads, and the collections and properties are updated in the completion
 * handlers.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper.Casting;
using PriraVik.DataHelper.Translation;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Help;
using DataColumn = System.Data.DataColumn;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    using Models;
    using PriraVik.Client.Infrastructure.Events;
    using Microsoft.Practices.Prism.Events;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.DataProviders;
    using Views;

    /// <summary>
    /// The base constructor gets the window titles and a help key, and starts the popup minimized;
    /// CancelCommand and Save only minimize it again, so editor state persists between openings.
    /// </summary>
    public class ManageTranslationsPopupViewModel : PopupViewModelBase, IManageTranslationsPopupViewModel
    {
        /// <summary>
        /// Carries all cross-window traffic: popup opening, status dialogs, error messages, and the
        /// editor replies handled by SaveTranslation, ListenForConcat and Save.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used to resolve stores, providers and child view models when each command or load runs,
        /// rather than once in the constructor.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private bool _EditSaveVisible;
        public bool EditSaveVisible
        {
            get { return _EditSaveVisible; }
            set { _EditSaveVisible = value; OnPropertyChanged("EditSaveVisible"); }
        }

        RelayCommand _HelpCommand;
        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(param =>
                    {
                        HelpFileCatalog hfc = new HelpFileCatalog();
                        hfc.Load();
                        if (!hfc.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                        {
                            Message m = new Message() { Title = "Help Error", MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later." };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    },
                        param => true);
                }
                return _HelpCommand;
            }
        }

        const string SettingName = "_SavedTranslationText.XML";

        private RelayCommand _RunConcatenationCommand = null;
        /// <summary>
        /// ListenForConcat accepts a concatenation reply only when its TranslationID equals this
        /// value.
        /// </summary>
        private string concatGUID = "";
        private List<ConcatenationItem> _concatItems;

        private RelayCommand _EditConcatenationCommand = null;

        private ObservableCollection<CastType> _DataTypes;

        private CastType _SelectedCast;
        private RelayCommand _ClearCommand = null;
        /// <summary>
        /// ID handed to the manipulation popup; SaveTranslation ignores any translation reply whose
        /// TranslationID differs, so replies from other or earlier popups have no effect.
        /// </summary>
        private string _EditID;
        private RelayCommand _EditTranslationCommand = null;
        /// <summary>
        /// Test rows for Run: two marker rows first, then optional samples, then ten blank rows for
        /// typing.
        /// </summary>
        private ObservableCollection<TranslateData> _Data;

        private ManipulateData _Translation;
        private string _AppliedValue;
        private bool _TranslationSelected = false;
        private bool _ConcatSelected = false;
        /// <summary>
        /// Identity written into the SavedTranslation; it is replaced with a new GUID on every
        /// clear and clone and taken from the record on load.
        /// </summary>
        private string _TranslationGUID = null;
        /// <summary>
        /// Set by SaveCommand and compared in Save, so only the name popup opened by this view
        /// model triggers a save.
        /// </summary>
        private string saveID = "";
        /// <summary>
        /// Null means the next save inserts a new record; a value means the save updates that
        /// record. ClearData and the clone path reset it to null.
        /// </summary>
        private int? _DatabaseID = null;
        private string _Name;
        private DataTable _SampleData;
        private RelayCommand _SaveCommand = null;
        private RelayCommand _EditCommand = null;
        private RelayCommand _CloneCommand = null;
        /// <summary>
        /// Blocks a second LoadTest from starting while one is still in its synchronous part.
        /// </summary>
        private bool _Loading = false;
        private bool _Editing;
        private RelayCommand _DeleteCommand = null;
        private ObservableCollection<Test> _Tests;
        private RelayCommand _RunTranslationCommand = null;
        private RelayCommand _CancelCommand;
        private bool _NullValue;
        private bool _Value;


        //constructor
        
        public ManageTranslationsPopupViewModel(IManageTranslationsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view,container, "Manage Translations", "Translation Mapper GUI", "ManageDataTranslations", PopupWindowState.Minimized)
        {
            // Dependencies are stored first because LoadTests, called below, resolves
            // ISettingFileProvider through _Container.
            _EventAggregator = eventaggregator;
            _Container = container;            
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Assigning through the property also sets AppliedValue from the new object's
            // ValToString.
            Translation = new ManipulateData();

            // Must run before anything reads SelectedCast; it ends by selecting the first
            // DataTypes entry.
            LoadDataTypes();

            // Fills Data with the two marker rows and ten blank rows.
            ClearData();

            // Starts a background query, so Tests stays empty until that worker completes.
            LoadTests();

            // SampleData must exist before the concatenation and edit commands run, as they
            // enumerate its rows and columns.
            CreateDataTable();

            // These three subscriptions receive replies from the child popups; each handler drops
            // payloads whose ID does not match the one this view model stored.
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);

            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ListenForConcat);

            _EventAggregator.GetEvent<Events.SaveEvent>().Subscribe(Save);
        }

        /// <summary>
        /// Null payloads and payloads meant for another ID are ignored; setting ConcatItems also
        /// raises the change for ConcatOutput.
        /// </summary>
        private void ListenForConcat(EditDataConcatenationPayload p)
        {
            if (p != null)
            {
                if (p.TranslationID == concatGUID)
                {
                    ConcatItems = p.Mappings;
                }
            }
        }

        public ICommand RunConcatenationCommand
        {
            get
            {
                if (_RunConcatenationCommand == null)
                {
                    // Output is blanked on every row before the empty-mapping check, so a run with
                    // no items still removes results from an earlier run.
                    _RunConcatenationCommand = new RelayCommand(param =>
                    {

                        foreach (DataRow row in SampleData.Rows)
                        {
                            row["Output"] = "";
                        }

                        if (_concatItems == null || _concatItems.Count < 1)
                            return;

                        RunConcat();

                    },
                        param => true);
                }
                return _RunConcatenationCommand;
            }
        }

        /// <summary>
        /// Gathers two translation sources, application-level CustomTranslation settings from the
        /// file store and SavedTranslation records from ISavedTranslations, then evaluates a
        /// mapping built from _concatItems on each SampleData row. It returns silently when the
        /// container or store cannot be resolved. A load error is shown as a message and leaves
        /// Output as RunConcatenationCommand blanked it.
        /// </summary>
        private void RunConcat()
        {
            List<CustomTranslation> translations = new List<CustomTranslation>();

            if (_Container == null) return;
            ISettingsFileStore settingsFileStore = _Container.Resolve<ISettingsFileStore>();

            if (settingsFileStore == null) return;
            // The SettingFile serves as the lookup key: object type and subtype are both
            // CustomTranslation's full name at application save level.
            SettingFile sf = new SettingFile();
            sf.ObjectSubType = typeof(CustomTranslation).FullName;
            sf.ObjectType = typeof(CustomTranslation).FullName;
            sf.UserLevel = SettingFile.SaveLevel.Application;

            List<CustomTranslation> saved = settingsFileStore.GetAll<CustomTranslation>(sf, null);
            foreach (CustomTranslation ct in saved)
                translations.Add(ct);

            //load translations from sql
            ISavedTranslations st = _Container.Resolve<ISavedTranslations>();
            List<SavedTranslation> savedTranslations;
            try
            {
                savedTranslations = st.LoadTranslations();
            }
            catch (Exception ex)
            {
                Message m = new Message() { Title = "Load Error", MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            //merge
            TranslationMapping tm = new TranslationMapping();
            // Only the concatenated columns are set on the mapping; GetValue receives the row
            // together with both translation lists.
            tm.ConcatenatedColumns = new Concatenations();
            tm.ConcatenatedColumns.Items = _concatItems;

            foreach (DataRow row in SampleData.Rows)
            {
                row["Output"] = tm.GetValue(row, translations, savedTranslations);
            }
        }

        /// <summary>
        /// Raises ConcatOutput as well, because that text is derived from this list.
        /// </summary>
        public List<ConcatenationItem> ConcatItems
        {
            get
            {
                return _concatItems;
            }
            set
            {
                _concatItems = value;
                OnPropertyChanged("ConcatItems");
                OnPropertyChanged("ConcatOutput");
            }
        }

        /// <summary>
        /// Builds a preview string from the items in order. A Column item named "Name" whose
        /// manipulations print as "X", followed by a text item ", ", gives "Name(Manip: X) + `, ` +
        /// ", trailing separator included. A null or empty list gives "Not Mapped".
        /// </summary>
        public string ConcatOutput
        {
            get
            {
                if (_concatItems == null || _concatItems.Count < 1)
                    return "Not Mapped";
                else
                {
                    string vals = "";

                    foreach (ConcatenationItem item in ConcatItems)
                    {
                        if (item.ItemType == ConcatendatedItemType.Column)
                            vals += item.ColumnValue.SourceColumnName.ToString() + "(Manip: " + item.ColumnValue.Manipulations.ValToString + ") + ";
                        else
                            vals += "`" + item.TextValue + "` + ";
                    }
                    return vals;
                }
            }
        }

        public ICommand EditConcatenationCommand
        {
            get
            {
                if (_EditConcatenationCommand == null)
                {
                    // Creates the list when it is null so the payload always carries a list; the
                    // payload holds the same list object as _concatItems.
                    _EditConcatenationCommand = new RelayCommand(param =>
                    {
                        if (_concatItems == null)
                            _concatItems = new List<ConcatenationItem>();

                        EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                        // Every SampleData column is offered, the "Output" column included, since
                        // it is one of the table's columns.
                        foreach (DataColumn col in SampleData.Columns)
                        {
                            p.Columns.Add(col.ColumnName);
                        }
                        p.SampleData = SampleData;
                        p.Mappings = _concatItems;
                        p.MappingType = Client.Infrastructure.Events.ImportExport.None;

                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);

                    },
                        param => true);
                }
                return _EditConcatenationCommand;
            }
        }

        /// <summary>
        /// Target types offered for validation: six built-in types first, then the discovered enums
        /// sorted by label.
        /// </summary>
        public ObservableCollection<CastType> DataTypes
        {
            get
            {
                return _DataTypes;
            }
            set
            {
                _DataTypes = value;
                OnPropertyChanged("DataTypes");
            }
        }

        /// <summary>
        /// Drives Run's validation, the ObjectType given to the manipulation popup, and the cast
        /// type written on save.
        /// </summary>
        public CastType SelectedCast
        {
            get { return _SelectedCast; }
            set
            {
                _SelectedCast = value;
                OnPropertyChanged("SelectedCast");
            }
        }

        /// <summary>
        /// Finds enum types by reflection over the assemblies already loaded into the current
        /// AppDomain, turns each into a CastType, and then rebuilds DataTypes with the built-in
        /// types ahead of the enums. Failures are swallowed at the level of each assembly, each
        /// type and the whole method, so one unreadable assembly only drops its own enums.
        /// Assemblies loaded later are not seen.
        /// </summary>
        private void LoadDataTypes()
        {
            if (DataTypes == null)
                DataTypes = new ObservableCollection<CastType>();

            try
            {
                List<PriraVik.DataHelper.ImportTemplate.Field> enums = new List<PriraVik.DataHelper.ImportTemplate.Field>();

                //load all the enums from shared assemblies
                try
                {
                    Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly assembly in assemblies)
                    {
                        try
                        {
                            string name = assembly.FullName.ToUpper();
                            // Assembly filter: the upper-cased name must contain PRIRAVIK and
                            // BUSINESS and must not contain WEBSERVICES.
                            if (name.Contains("PRIRAVIK") && !name.Contains("WEBSERVICES") && name.Contains("BUSINESS"))
                            {
                                // GetTypes can throw for an assembly whose dependencies cannot be
                                // loaded; the surrounding catch then skips that whole assembly.
                                var allTypes = assembly.GetTypes().ToList();
                                foreach (var t in allTypes.Where(t => t.IsEnum))
                                {
                                    string typename = t.FullName.ToUpper();
                                    // The type's own full name is filtered again, in addition to
                                    // the assembly-name filter above.
                                    if (typename.Contains("PRIRAVIK") && !typename.Contains("WEBSERVICES"))
                                    {
                                        try
                                        {
                                            enums.Add(new PriraVik.DataHelper.ImportTemplate.Field() { Description = t.FullName, EnumeratedValue = true, FieldType = t });
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }

                foreach (PriraVik.DataHelper.ImportTemplate.Field field in enums)
                {
                    if (field != null)
                    {
                        if (field.EnumeratedValue)
                        {
                            // The count check keeps one entry per enum type, even when the same
                            // type is found more than once.
                            if (DataTypes.Count(p => p.DataType == field.FieldType) < 1)
                            {
                                // Display name example: for "PriraVik.BusinessObjects.Enums.Foo" the
                                // short name is "Foo" and the label becomes "Enum: Foo  (Desktop
                                // Shell)".
                                string longName = field.FieldType.ToString();
                                int ind = longName.LastIndexOf(".");
                                longName = longName.Substring(ind + 1);

                                // Traced for another namespace:
                                // "PriraVik.BusinessObjects.Orders.Status" gives short name
                                // "Status", the second Replace leaves "Orders.Status", the third
                                // removes ".Status", and the label is "Enum: Status  (Orders)".
                                DataTypes.Add(new CastType() { Name = "Enum: " + longName + "  (" + field.FieldType.ToString().Replace("PriraVik.BusinessObjects.Enums", "Desktop Shell").Replace("PriraVik.BusinessObjects.", "").Replace("." + longName , "") + ")" , DataType = field.FieldType, Enum = true });
                            }
                        }
                    }
                }

                // The enum entries are copied out before Clear so that the built-in types can be
                // inserted ahead of them.
                List<CastType> enums2 = DataTypes.ToList<CastType>();

                DataTypes.Clear();
                DataTypes.Add(new CastType() { Name = "String", DataType = typeof(string) });
                DataTypes.Add(new CastType() { Name = "Date", DataType = typeof(DateTime) });
                DataTypes.Add(new CastType() { Name = "Decimal", DataType = typeof(decimal) });
                DataTypes.Add(new CastType() { Name = "Double", DataType = typeof(double) });
                DataTypes.Add(new CastType() { Name = "Boolean", DataType = typeof(bool) });
                // Int is registered as int?; Run unwraps Nullable, so this entry validates as
                // system.int32.
                DataTypes.Add(new CastType() { Name = "Int", DataType = typeof(int?) });

                // Every enum label starts with "Enum: ", so ordering by Name effectively sorts by
                // short type name.
                foreach(CastType enduh in enums2.OrderBy(k => k.Name))
                {
                    DataTypes.Add(enduh);
                }
            }
            catch (Exception)
            {

            }

            // After a successful rebuild the first entry is String, which is the default type for
            // a new translation.
            SelectedCast = DataTypes[0];
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Resets to a new, unsaved translation. It rebuilds Data, creates an empty
                    // ManipulateData, selects the first type, empties the concatenation list,
                    // blanks Name, issues a new GUID and nulls _DatabaseID so the next save
                    // inserts. Load, edit, clone and a successful save all call this first.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        ClearData();

                        Translation = new ManipulateData();
                        SelectedCast = DataTypes[0];
                        // Assigned through the property so the preview switches back to "Not
                        // Mapped".
                        ConcatItems = new List<ConcatenationItem>();
                        Name = "";
                        TranslationGUID = Guid.NewGuid().ToString();
                        _DatabaseID = null;

                        // SampleData can only be null before CreateDataTable has run in the
                        // constructor.
                        if (SampleData != null)
                        {
                            foreach (DataRow row in SampleData.Rows)
                            {
                                row["Output"] = "";
                            }
                        }
                    },
                        param => true);
                }
                return _ClearCommand;
            }
        }

        public ICommand EditTranslationCommand
        {
            get
            {
                if (_EditTranslationCommand == null)
                {
                    // A new _EditID is issued on every opening, so SaveTranslation takes only the
                    // reply from this popup. The popup receives the current Translation object
                    // itself.
                    _EditTranslationCommand = new RelayCommand(param =>
                    {
                        ManipulationMappingPopupViewModel vm = _Container.Resolve<ManipulationMappingPopupViewModel>();
                        _EditID = Guid.NewGuid().ToString();
                        vm.ManipulationID = _EditID;
                        if (Translation == null)
                            Translation = new ManipulateData();
                        vm.Translation = Translation;
                        // Reads SelectedCast.DataType, so a type must be selected.
                        vm.ObjectType = SelectedCast.DataType;
                        vm.EditSaveVisible = false;

                        List<string> sample = new List<string>();

                        // The samples are the typed inputs only: blank rows and the two marker
                        // rows are left out.
                        foreach (TranslateData d in Data)
                        {
                            if (d != null && d.InputValue != null && d.InputValue.Trim() != "" && d.InputValue != "EMTPY_VALUE" && d.InputValue != "NULL_VALUE")
                            {
                                sample.Add(d.InputValue);
                            }
                        }

                        vm.SampleData = sample;

                        _EventAggregator.GetEvent<Client.Infrastructure.Events.OpenPopupWindow>().Publish(vm);
                    },
                        param => true);
                }
                return _EditTranslationCommand;
            }
        }

        public ObservableCollection<TranslateData> Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Rebuilds Data as the NULL_VALUE and EMTPY_VALUE marker rows plus ten blank rows; Run
        /// maps the markers to null and an empty string. Clearing the existing collection keeps the
        /// bound instance. It also forgets the database record, so a later save inserts.
        /// </summary>
        private void ClearData()
        {
            if (Data == null)
                Data = new ObservableCollection<TranslateData>();

            Data.Clear();
            Data.Add(new TranslateData() { InputValue = "NULL_VALUE" });
            Data.Add(new TranslateData() { InputValue = "EMTPY_VALUE" });

            for (int i = 0; i < 10; i++)
            {
                Data.Add(new TranslateData());
            }
            _DatabaseID = null;
        }

        /// <summary>
        /// Uses the same layout as ClearData with the given strings between the markers and the
        /// blank rows: three samples give 2 + 3 + 10 = 15 rows, and a null list gives 12. Unlike
        /// ClearData it leaves _DatabaseID as it is.
        /// </summary>
        public void AddSampleData(List<string> sample)
        {
            if (Data == null)
                Data = new ObservableCollection<TranslateData>();

            Data.Clear();
            Data.Add(new TranslateData() { InputValue = "NULL_VALUE" });
            Data.Add(new TranslateData() { InputValue = "EMTPY_VALUE" });

            if (sample != null)
            {
                foreach (string s in sample)
                {
                    Data.Add(new TranslateData() { InputValue = s });
                }
            }
            for (int i = 0; i < 10; i++)
            {
                Data.Add(new TranslateData());
            }
        }

        /// <summary>
        /// Reply from the manipulation popup: when the ID matches _EditID it adopts the returned
        /// translation and reruns Run, so the grid shows outputs for the new chain.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null)
            {
                if (pay.TranslationID == _EditID)
                {
                    Translation = pay.Translation;
                    Run();
                }
            }
        }

        public ManipulateData Translation
        {
            get
            {
                return _Translation;
            }
            // AppliedValue follows every assignment: null shows "No Translations", otherwise the
            // object's ValToString text.
            set
            {
                _Translation = value;
                OnPropertyChanged("Translation");

                if (value == null)
                    AppliedValue = "No Translations";
                else
                    AppliedValue = value.ValToString;
            }
        }

        /// <summary>
        /// LoadTest overwrites this with the loaded record's own ValToString after the Translation
        /// setter has run.
        /// </summary>
        public string AppliedValue
        {
            get
            {
                return _AppliedValue;
            }
            set
            {
                _AppliedValue = value;
                OnPropertyChanged("AppliedValue");
            }
        }

        /// <summary>
        /// LoadTest sets this to true when a record loads; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool TranslationSelected
        {
            get { return _TranslationSelected; }
            set
            {
                _TranslationSelected = value;
                OnPropertyChanged("TranslationSelected");
            }
        }

        public bool ConcatSelected
        {
            get { return _ConcatSelected; }
            set
            {
                _ConcatSelected = value;
                OnPropertyChanged("ConcatSelected");
            }
        }

        /// <summary>
        /// Written into the saved XML, so it identifies the translation independently of its
        /// database ID.
        /// </summary>
        public string TranslationGUID
        {
            get { return _TranslationGUID; }
            set
            {
                _TranslationGUID = value;
                OnPropertyChanged("TranslationGUID");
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

        /// <summary>
        /// Handles the name popup's SaveEvent. It acts only when the GUID equals saveID and the
        /// name is not blank. A worker serializes a SavedTranslation to XML and inserts or updates
        /// it, depending on _DatabaseID, while a status dialog tagged with processID is shown. The
        /// completion handler closes the dialog, then either reports the error or reloads Tests,
        /// clears the editor, notifies other views and minimizes when Editing is set.
        /// </summary>
        private void Save(Events.SavePayload p)
        {
            if (p != null)
            {
                if (p.GUID == saveID)
                {
                    if (p.Name != null && p.Name.Trim() != "")
                    {
                        // Of this object, only Translation is read further down; building it
                        // requires SelectedCast to be non-null.
                        Mappings setting = new Mappings() { CastType = SelectedCast.DataType.FullName.ToString(), Data = Data.ToList(), Translation = _Translation, Concatentations = _concatItems };

                        ISettingFileProvider database = _Container.Resolve<ISettingFileProvider>();

                        // Ties the StatusDialogOpen publication to the StatusDialogCanceled
                        // publications that close the dialog.
                        string processID = Guid.NewGuid().ToString();

                        //save setting to the DB.                        
                        try
                        {
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;

                            OpenStatusEvent ose = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Saving",
                                Title = "Saving"
                            };

                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

                            // Runs on a worker thread and reads _TranslationGUID, _DatabaseID and
                            // SelectedCast when it executes, not when Save was called.
                            worker.DoWork += (s, args) =>
                            {
                                PriraVik.DataHelper.Translation.SavedTranslation cast = new SavedTranslation();
                                cast.TranslationName = p.Name;
                                cast.TranslationGUID = _TranslationGUID;
                                cast.DatabaseID = _DatabaseID;
                                // If _Translation is null this throws inside DoWork, and the error
                                // reaches the completion handler through args.Error.
                                cast.TranslationItems = setting.Translation.TranslationItems;
                                cast.OptionalDefaultCastType = SelectedCast.DataType.ToString();

                                StringBuilder sb = new StringBuilder();

                                using (StringWriter sw = new StringWriter(sb))
                                {
                                    // XmlSerializer is built for the runtime type; LoadTest
                                    // deserializes with typeof(SavedTranslation), so both sides
                                    // use the same shape.
                                    XmlSerializer s2 = new XmlSerializer(cast.GetType());
                                    s2.Serialize(sw, cast);
                                }

                                // Type and subtype are the same strings LoadTests queries with,
                                // which is how the new record appears in Tests; GroupID and UserID
                                // are left null.
                                PriraVik.BusinessObjects.DatabaseSettingFile file = new PriraVik.BusinessObjects.DatabaseSettingFile()
                                {
                                    CreateDate = DateTime.Now,
                                    DatabaseID = _DatabaseID,
                                    GroupID = null,
                                    UserID = null,
                                    Name = p.Name,
                                    SettingSubType = "PriraVik.DataHelper.Translation.SavedTranslation",
                                    SettingType = "PriraVik.DataHelper.Translation.SavedTranslation",
                                    XML = sb.ToString()
                                };

                                // An existing record ID means update in place; a null ID means a
                                // new record.
                                if (_DatabaseID.HasValue)
                                {
                                    database.Update(file);
                                }
                                else
                                {
                                    database.Insert(file);
                                }

                                // This event is published from the worker thread, before the
                                // completion handler runs.
                                _EventAggregator.GetEvent<ReloadSavedTranslationsEvent>().Publish("Reload");
                            };

                            // The status dialog is closed first, so it closes on both success and
                            // failure.
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                if (args.Error != null)
                                {
                                    Message em = new Message() { Title = "Save Error", MessageContents = args.Error.Message };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                    return;
                                }
                                // ClearCommand leaves the editor on a new, unsaved translation, so
                                // saving again afterwards creates a separate record.
                                LoadTests();
                                ClearCommand.Execute(null);
                                _EventAggregator.GetEvent<Events.ReloadTranslationsEvent>().Publish("delete");
                                // When Editing is set, the window is minimized after a successful
                                // save.
                                if (Editing)
                                {
                                    WindowState = PopupWindowState.Minimized;
                                }
                            };

                            worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            // Only failures while setting up the worker reach this catch; failures
                            // inside DoWork arrive through args.Error instead.
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            Message m = new Message() { Title = "Save Error", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }
                }
            }
        }

        public DataTable SampleData
        {
            get
            {
                return _SampleData;
            }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
            }
        }

        /// <summary>
        /// Builds a fixed test table of 17 string columns, the last being Output. Each of the three
        /// rows supplies 16 values, so Output starts at its default until a concatenation run
        /// writes it. Column order matters: EditCommand reads row[0], the Name column.
        /// </summary>
        private void CreateDataTable()
        {
            DataTable source = new DataTable();

            source.Columns.Add("Name", typeof(string));
            source.Columns.Add("Company", typeof(string));
            source.Columns.Add("Address 1", typeof(string));
            source.Columns.Add("Address 2", typeof(string));
            source.Columns.Add("Address 3", typeof(string));
            source.Columns.Add("CityStateZip", typeof(string));
            source.Columns.Add("Year", typeof(string));
            source.Columns.Add("Month", typeof(string));
            source.Columns.Add("Day", typeof(string));
            source.Columns.Add("TelephoneAreaCode", typeof(string));
            source.Columns.Add("TelephoneExchangeCode", typeof(string));
            source.Columns.Add("TelephoneStationCode", typeof(string));
            source.Columns.Add("FormattedPhone", typeof(string));
            source.Columns.Add("FormattedPhoneWithExtension", typeof(string));
            source.Columns.Add("Weight", typeof(string));
            // With no type given, the column defaults to string like the others.
            source.Columns.Add("Dimensions");
            source.Columns.Add("Output", typeof(string));

            List<string> s1 = new List<string>();
            s1.Add("Max Example");
            s1.Add("PriraVik Services");
            s1.Add("100 Example Street");
            s1.Add("Suite 105");
            s1.Add("Mailbox: Tech Services");
            s1.Add("Sampletown, WA 99001");
            s1.Add("2014");
            s1.Add("10");
            s1.Add("15");
            s1.Add("555");
            s1.Add("010");
            s1.Add("0101");
            s1.Add("(555) 010-0101");
            s1.Add("(555) 010-0101 x 8951");
            s1.Add("15lb");
            s1.Add("15x21x18");
            source.Rows.Add(s1.ToArray());

            List<string> s2 = new List<string>();
            s2.Add("Jane Sample");
            s2.Add("Example Pet Store");
            s2.Add("200 Example Avenue");
            s2.Add("");
            s2.Add("");
            s2.Add("Exampleville, WA 99002");
            s2.Add("2014");
            s2.Add("11");
            s2.Add("5");
            s2.Add("555");
            s2.Add("010");
            s2.Add("0102");
            s2.Add("(555) 010-0102");
            s2.Add("(555) 010-0102 x 456");
            s2.Add("10lb");
            s2.Add("1x5x7");
            source.Rows.Add(s2.ToArray());

            List<string> s3 = new List<string>();
            s3.Add("Sam Sample");
            s3.Add("Example Seed Company");
            s3.Add("300 Example Road");
            s3.Add("Suite 105");
            s3.Add("");
            s3.Add("Testburg, ID 99003");
            s3.Add("2010");
            s3.Add("11");
            s3.Add("15");
            s3.Add("555");
            s3.Add("010");
            s3.Add("0103");
            s3.Add("(555) 010-0103");
            s3.Add("(555) 010-0103 x 456");
            s3.Add("10lb");
            s3.Add("42x21x45");
            source.Rows.Add(s3.ToArray());

            SampleData = source;
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // A new saveID per click; the record is only written once the name popup
                        // publishes a SaveEvent carrying this ID and Save handles it.
                        saveID = Guid.NewGuid().ToString();

                        SaveFileNamePopupViewModel vm = _Container.Resolve<SaveFileNamePopupViewModel>();

                        vm.ID = saveID;

                        // Prefills the popup with the current name, so saving a loaded translation
                        // offers its existing name.
                        if(_Name != null)
                            vm.Name = _Name;

                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    },
                        param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Empties Tests immediately, then lists saved translation records on a worker and adds one
        /// Test per record (ID, name, create date) in the completion handler, so entries reappear
        /// only after the query returns.
        /// </summary>
        private void LoadTests()
        {
            if (Tests == null)
                Tests = new ObservableCollection<Test>();

            Tests.Clear();

            ISettingFileProvider database = _Container.Resolve<ISettingFileProvider>();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;

            List<PriraVik.BusinessObjects.DatabaseSettingFile> files = new List<PriraVik.BusinessObjects.DatabaseSettingFile>();

            worker.DoWork += (s, args) =>
            {
                // The DoWork lambda replaces the captured list; the completion handler reads
                // whatever list was assigned here.
                files = database.GetItemNames("PriraVik.DataHelper.Translation.SavedTranslation", "PriraVik.DataHelper.Translation.SavedTranslation", null, null , true);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                foreach (var file in files)
                {
                    Tests.Add(new Test()
                    {
                        DatabaseID = file.DatabaseID,
                        ModifyDate = file.CreateDate,
                        Name = file.Name
                    });
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Loads one record by database ID: a worker fetches and deserializes the XML, and the
        /// completion handler applies type, translation items, GUID, name and ID to a freshly
        /// cleared editor. With clone set, the copy loses its name, GUID and ID and the name popup
        /// opens, so saving stores it as a new record.
        /// </summary>
        private void LoadTest(int ID , bool clone)
        {
            if (_Loading) return;

            _Loading = true;

            ClearCommand.Execute(null);

            ISettingFileProvider database = _Container.Resolve<ISettingFileProvider>();

            PriraVik.BusinessObjects.DatabaseSettingFile file = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;

            // Starts as an empty object, so a missing record or blank XML leaves the completion
            // handler applying empty values with a blank name.
            SavedTranslation cast = new SavedTranslation();
            string name = "";

            worker.DoWork += (s, args) =>
            {
                file = database.GetItem(ID);

                if (file != null)
                {
                    if (file.XML != null)
                    {
                        if (file.XML.Trim() != "")
                        {
                            name = file.Name;

                            using (StringReader reader = new StringReader(file.XML))
                            {
                                var serializer = new XmlSerializer(typeof(SavedTranslation));
                                cast = (SavedTranslation)serializer.Deserialize(reader);
                            }
                        }
                    }
                }
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                // The editor is cleared again right before the loaded values are applied.
                ClearCommand.Execute(null);

                if (cast != null)
                {
                    TranslationSelected = true;

                    // The saved type is restored only if some DataTypes entry has the same
                    // FullName; otherwise the first entry selected by ClearCommand remains.
                    if (cast.OptionalDefaultCastType != null && DataTypes.Count(k => k.DataType.FullName.ToString() == cast.OptionalDefaultCastType) > 0)
                    {
                        SelectedCast = DataTypes.FirstOrDefault(k => k.DataType.FullName.ToString() == cast.OptionalDefaultCastType);
                    }
                }

                // Set after the clear, which had nulled it, so a later save updates this record.
                _DatabaseID = ID;
                Translation = new ManipulateData();
                // The items are assigned after the Translation setter has run, so the AppliedValue
                // computed there is replaced below.
                Translation.TranslationItems = cast.TranslationItems;
                TranslationGUID = cast.TranslationGUID;
                Name = name;

                // A clone receives a new GUID and no database ID, then SaveCommand opens the name
                // popup with an empty name.
                if (clone)
                {
                    Name = "";
                    TranslationGUID = Guid.NewGuid().ToString();
                    _DatabaseID = null;
                    SaveCommand.Execute(null);
                }

                AppliedValue = cast.ValToString;
            };

            worker.RunWorkerAsync();

            _Loading = false;
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Expects a Test. It clears the editor and starts an asynchronous load of that
                    // record, then opens the manipulation popup and asks the popup to load the
                    // same record itself.
                    _EditCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            if (param is Test)
                            {
                                Test test = (Test)param;

                                ClearCommand.Execute(null);

                                if (test.DatabaseID.HasValue)
                                    LoadTest(test.DatabaseID.Value, false);

                                //show popup.
                                ManipulationMappingPopupViewModel vm = _Container.Resolve<ManipulationMappingPopupViewModel>();
                                vm.ObjectType = SelectedCast.DataType;

                                List<string> sample = new List<string>();                
                                // Column 0 is Name, so the popup's samples are the three Name
                                // values of the sample table.
                                foreach (DataRow row in SampleData.Rows)
                                {
                                    if (row[0] != null)
                                    {
                                        string val = row[0].ToString();
                                        sample.Add(val);
                                    }
                                }
                                vm.SampleData = sample;

                                vm.ManipulationID = Guid.NewGuid().ToString();
                                // Matching _EditID routes the popup's reply to SaveTranslation.
                                _EditID = vm.ManipulationID;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                                vm.LoadSaved(test.DatabaseID.Value);
                            }
                        }                        
                    },
                        param => true);
                }
                return _EditCommand;
            }
        }

        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    // Loads the chosen record with clone set; LoadTest then opens the name popup
                    // so the copy is saved under a new name and ID.
                    _CloneCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            if (param is Test)
                            {
                                Test test = (Test)param;

                                ClearCommand.Execute(null);

                                if (test.DatabaseID.HasValue)
                                {
                                    LoadTest(test.DatabaseID.Value , true);
                                }
                            }
                        }
                    },
                        param => true);
                }
                return _CloneCommand;
            }
        }

        /// <summary>
        /// When true, a successful save minimizes the window.
        /// </summary>
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; OnPropertyChanged("Editing"); }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // The confirmation dialog is shown from the worker's DoWork, so the command
                    // returns at once; the record is deleted only when the answer is YES and the
                    // Test has a database ID.
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            if (param is Test)
                            {
                                try
                                {
                                    Test test = (Test)param;

                                    DialogBox db = new DialogBox() { Title = "Delete?", Message = "Are you sure you wish to delete `" + test.Name + "`?" };
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    // Stays CANCELED if showing the dialog throws, so a failed
                                    // prompt never leads to a delete.
                                    DialogBoxStatus results = DialogBoxStatus.CANCELED;

                                    BackgroundWorker worker = new BackgroundWorker();
                                    worker.WorkerReportsProgress = true;
                                    worker.WorkerSupportsCancellation = false;

                                    worker.DoWork += (s, args) =>
                                    {
                                        DialogBoxService dbs = _Container.Resolve<DialogBoxService>();
                                        results = dbs.Show(db);
                                    };

                                    worker.RunWorkerCompleted += (s, args) =>
                                    {
                                        if (results == DialogBoxStatus.YES)
                                        {
                                            if(test.DatabaseID.HasValue)
                                                delete(test.DatabaseID.Value);
                                        }
                                    };

                                    worker.RunWorkerAsync();
                                }
                                catch (Exception ex)
                                {
                                    Message m = new Message() { Title = "Delete Test Error", MessageContents = ex.Message };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                }
                            }
                        }
                    },
                        param => true);
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Deletes the record on a worker, then removes the matching entry from Tests and publishes
        /// ReloadTranslationsEvent so other views refresh their lists.
        /// </summary>
        private void delete(int id)
        {
            ISettingFileProvider database = _Container.Resolve<ISettingFileProvider>();

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;

            worker.DoWork += (s, args) =>
            {
                database.Delete(id);                
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                if (Tests != null)
                {
                    // Removes only the first Test carrying this ID.
                    if (Tests.Count(k => k.DatabaseID == id) > 0)
                    {
                        Test todelete = Tests.FirstOrDefault(k => k.DatabaseID == id);
                        Tests.Remove(todelete);
                    }
                }

                _EventAggregator.GetEvent<Events.ReloadTranslationsEvent>().Publish("delete");
            };

            worker.RunWorkerAsync();
        }

        public ObservableCollection<Test> Tests
        {
            get
            {
                return _Tests;
            }
            set
            {
                _Tests = value;
                OnPropertyChanged("Tests");
            }
        }

        public ICommand RunTranslationCommand
        {
            get
            {
                if (_RunTranslationCommand == null)
                {
                    // Reruns validation of every Data row against the current Translation and
                    // SelectedCast.
                    _RunTranslationCommand = new RelayCommand(param =>
                    {
                        Run();
                    },
                        param => true);
                }
                return _RunTranslationCommand;
            }
        }

        /// <summary>
        /// Public entry for loading a saved record into the editor by ID; unlike EditCommand it
        /// opens no popup.
        /// </summary>
        public void EditItem(int id)
        {
            ClearCommand.Execute(null);
            LoadTest(id, false);
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Minimizes instead of closing, so the editor state and subscriptions stay
                    // alive.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Minimized;
                    },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// For each Data row it maps the marker text to its value, applies Translation using both
        /// translation sources, and records the output and whether it converts to SelectedCast.
        /// Unlike RunConcat, it loads the saved translations before the file-store settings.
        /// Results are written into the rows themselves.
        /// </summary>
        private void Run()
        {
            List<CustomTranslation> translations = new List<CustomTranslation>();
            
            if (_Container == null) return;
            ISettingsFileStore settingsFileStore = _Container.Resolve<ISettingsFileStore>();

            if (settingsFileStore == null) return;

            //load translations from sql
            ISavedTranslations st = _Container.Resolve<ISavedTranslations>();
            List<SavedTranslation> savedTranslations;
            try
            {
                savedTranslations = st.LoadTranslations();
            }
            catch (Exception ex)
            {
                Message m = new Message() { Title = "Load Error", MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            SettingFile sf = new SettingFile();
            sf.ObjectSubType = typeof(CustomTranslation).FullName;
            sf.ObjectType = typeof(CustomTranslation).FullName;
            sf.UserLevel = SettingFile.SaveLevel.Application;

            //load translations from file
            List<CustomTranslation> saved = settingsFileStore.GetAll<CustomTranslation>(sf, null);
            foreach (CustomTranslation ct in saved)
                translations.Add(ct);

            foreach (TranslateData row in Data)
            {
                string input = "";
                // "NULL_VALUE" becomes null, "EMTPY_VALUE" becomes an empty string, and any other
                // value, null included, passes through unchanged.
                if (row.InputValue == "NULL_VALUE")
                    input = null;
                else if (row.InputValue == "EMTPY_VALUE")
                    input = "";
                else
                    input = row.InputValue;

                // A result is computed even for blank rows; the check below discards it.
                string result = Translation.Apply(input, translations , savedTranslations);

                // Only empty or whitespace inputs are skipped and keep their previous output; a
                // row whose InputValue is null is processed as a null input.
                if (row.InputValue != null && row.InputValue.Trim() == "")
                {
                    // do nothing.
                }
                else
                {
                    row.OutputValue = result;
                    // An empty result is displayed as the marker text, while result itself stays
                    // empty for the checks below.
                    if (row.OutputValue == "")
                        row.OutputValue = "EMTPY_VALUE";

                    try
                    {
                        // Enum.Parse accepts a member name or a numeric string such as "2", so
                        // both count as passed; anything else throws into the catch.
                        if (SelectedCast.Enum)
                        {
                            object o = Activator.CreateInstance(SelectedCast.DataType);
                            Enum.Parse(SelectedCast.DataType, result);
                            row.Passed = true;
                        }
                        else
                        {
                            // Nullable is unwrapped and the name lower-cased, so the Int entry
                            // (int?) becomes "system.int32".
                            string type = (Nullable.GetUnderlyingType(SelectedCast.DataType) ?? SelectedCast.DataType).FullName.ToLower().Trim();

                            // An empty result fails every type except string; a null result fails
                            // them as well, because the Parse calls below throw on null.
                            if (type != "system.string" && result == "")
                            {
                                throw new Exception("empty string");
                            }

                            // The parsed values are discarded: only whether Parse throws decides
                            // Passed, and these overloads use the current culture's formats.
                            switch (type)
                            {
                                case "system.datetime":
                                    DateTime dt = DateTime.Parse(result);
                                    break;
                                case "system.decimal":
                                    decimal d = decimal.Parse(result);
                                    break;
                                case "system.int32":
                                    int dd = int.Parse(result);
                                    break;
                                case "system.double":
                                    double db = double.Parse(result);
                                    break;
                                case "system.float":
                                    double db2 = double.Parse(result);
                                    break;
                                case "system.string":
                                    break;
                                case "system.boolean":
                                    bool bb = bool.Parse(result);
                                    break;
                                // Any type without a case gets an error text and fails; continue
                                // skips the Passed = true below.
                                default:
                                    row.OutputValue = "Error casting not supported.";
                                    row.Passed = false;
                                    continue;
                            }
                            row.Passed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        row.Passed = false;
                    }
                }
            }

        }

        public bool NullValue
        {
            get { return _NullValue; }
            set { _NullValue = value; OnPropertyChanged("NullValue"); }
        }
        public bool Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }
    }
}
