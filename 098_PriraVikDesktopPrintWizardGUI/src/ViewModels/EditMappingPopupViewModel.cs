/*
 * Drives a three-step popup wizard (welcome, page layout, mapping) that builds a printing
 * template: a profile name and save level, a title, fonts, spacing, and an ordered list of output
 * columns held in TranslationMappings. Assigning PrintData builds the list of selectable source
 * fields, and the add commands create columns from that list. The edit commands publish events for
 * other popups, and the subscribed handlers write each reply back into the column whose ID
 * matches. When the window turns Normal with a DatabaseID set, the stored template is fetched,
 * deserialized and applied through the _Template setter, and SaveCommand reads the same property
 * to build the record it stores. Focus flags are set false, then set true again after a short
 * background delay, so a bound view sees each one change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Reporting;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Security;
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Printing;
using PriraVik.DataHelper.Security;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.PrintWizard.GUI.Events;
using PriraVik.Desktop.PrintWizard.GUI.Models;
using PriraVik.Desktop.PrintWizard.GUI.Views;
using ImportTemplate = PriraVik.DataHelper.ImportTemplate;
using Fontz = PriraVik.BusinessObjects.Fontz;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels
{
    public class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region events
        private string _Title = null;
        private Fontz _TitleFont = null;
        private Fontz _ColumnFont = null;
        private Fontz _RowFont = null;
        private int? _AdditionalRowHeight = null;
        private int _PageMargin = 0;
        private bool _LineNumbers = false;
        private int _ColumnSpacing = 0;
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        /// <summary>
        /// The three screen flags are meant to have only one set at a time. SetButtons tests them
        /// in the order welcome, page layout, mapping, so if two are briefly true together the
        /// earlier one in that order decides which buttons show.
        /// </summary>
        private bool _MappingScreen = false;
        private bool _PageLayoutScreen = false;
        private bool _WelcomeScreen = false;
        private bool _PrevVisible = false;
        private bool _NextVisible = false;
        private string _ExportFieldOutputName = null;
        /// <summary>
        /// Width given to the next column created by AddFieldCommand; ClearField resets it to null
        /// after each add.
        /// </summary>
        private int? _FixedWidthLength = null;
        /// <summary>
        /// When true, a loaded template is applied with a blank profile name and a null database
        /// ID, so Save passes a null DatabaseID in SaveFileSettings instead of the loaded one.
        /// </summary>
        private bool _Clone = false;
        private string _ProfileName = "";
        /// <summary>
        /// ID of the stored profile being edited. If it is set when the window becomes Normal,
        /// FocusWorkaround calls LoadItem to fetch it, and Save copies it into
        /// SaveFileSettings.DatabaseID.
        /// </summary>
        private int? _DatabaseID = null;
        /// <summary>
        /// Written through ProfileNameFocus, whose setter raises no PropertyChanged. Only the
        /// welcome branch of SetButtons raises the change by hand after writing it.
        /// </summary>
        private bool _ProfileNameFocuse = false;
        private ExportColumn _SelectedExportField = null;
        private List<AdditionalExportField> _AdditionalFields = null;


        /// <summary>
        /// Read by LoadDataType only when the print data is not a DataTable, and only at the moment
        /// PrintData is assigned; it must be set before PrintData to take effect.
        /// </summary>
        public bool GenerateColumns { get; set; }
        /// <summary>
        /// Extra fields that LoadDataType adds to the selectable list. That list is rebuilt only
        /// when PrintData is assigned, so these must be set first.
        /// </summary>
        public List<AdditionalExportField> AdditionalFields
        {
            get
            {
                return _AdditionalFields;
            }
            // Copies each entry into a new AdditionalExportField and keeps the same list instance,
            // clearing it first. Paths are normalised from arrow form to dots and trimmed, for
            // example "Customer->Name " becomes "Customer.Name". A null value throws at the
            // foreach, after the old entries are already cleared.
            set
            {
                if (_AdditionalFields == null)
                    _AdditionalFields = new List<AdditionalExportField>();
                _AdditionalFields.Clear();

                AdditionalExportField f = null;
                foreach (AdditionalExportField eff in value)
                {
                    f = new AdditionalExportField();
                    f.Description = eff.Description;
                    f.FieldPath = eff.FieldPath.Replace("->", ".").Trim();
                    _AdditionalFields.Add(f);
                }
            }
        }

        /// <summary>
        /// Marker values stored as FieldPath on placeholder entries in the field list. The add,
        /// add-all, edit and FieldToAdd code compare field paths against these markers to tell
        /// placeholder entries from real fields. The literal " *** Concatenated Fields  ***" is
        /// checked alongside _ConcatenatedColumn wherever a concatenation marker is tested.
        /// </summary>
        private string _ConcatenatedColumn = "~ Concatenated Field ~";
        private string _SelectColumn = "~~ Select Mapping ~~";
        private string _FillerColumn = "~ Filler Field ~";
        /// <summary>
        /// A column whose source name equals this marker is a line break. The edit and barcode
        /// commands return early for such columns.
        /// </summary>
        private string _LineBreak = "<LineBreak>";
        /// <summary>
        /// Custom script text. SavedScript copies a payload into these fields only when the
        /// payload's ScriptID equals _CustomScript_GUID.
        /// </summary>
        private string _CustomScript_UsingStatements = "";
        private string _CustomScript_HelperMethods = "";
        private string _CustomScript_Script = "";
        private string _CustomScript_GUID = "";

        #region constructor
        /// <summary>
        /// The base is given the popup caption and module names and starts in the Closed state, so
        /// the popup stays hidden until something changes WindowState.
        /// </summary>
        public EditMappingPopupViewModel(IEditMappingPopupViewPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Mapping", "Print Wizard GUI", "EditPrintMapping", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Created before Clear runs; the reply handlers below also check it for null before
            // searching it.
            TranslationMappings = new ObservableCollection<ExportColumn>();

            // Fills DatabaseSaveLevels for the default user and preselects the first level.
            PopulateUserGroupList();

            // The field is set directly, without the WelcomeScreen setter. SetButtons then hides
            // the Prev button and starts the delayed focus of the profile name box.
            _WelcomeScreen = true;
            SetButtons();

            // Resets layout defaults and fonts, empties the column list and returns to the welcome
            // screen.
            Clear();

            // Each construction publishes QuickLinksClosed with the text "Print Wizard".
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Print Wizard");


            // Each reply handler finds its target column in TranslationMappings by the ID carried
            // in the payload, so replies meant for other columns or other popups pass through
            // unchanged.
            _EventAggregator.GetEvent<CustomScriptSavedEvent>().Subscribe(SavedScript);
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatCompleted);
            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(SaveDefaultValue);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);       
            _EventAggregator.GetEvent<BarcodeSavedEvent>().Subscribe(ModifyBarcode);

            // Watches this object's own WindowState so that opening the popup can set focus and
            // load the stored profile.
            this.PropertyChanged += new PropertyChangedEventHandler(EditMappingPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// The GUID check ensures that script edits meant for another owner are ignored.
        /// </summary>
        private void SavedScript(CustomScriptPayload p)
        {
            if (p.ScriptID == _CustomScript_GUID)
            {
                _CustomScript_HelperMethods = p.HelperMethods;
                _CustomScript_Script = p.Script;
                _CustomScript_UsingStatements = p.UsingStatements;
            }
        }

        /// <summary>
        /// Applies an edited translation to the matching column. The column is removed and then
        /// reinserted at its old index, so the collection raises remove and add notifications for
        /// that row; editing the column in place raises none through this collection. For example,
        /// a column at index 2 goes back to index 2 and the order is kept. If several columns share
        /// the ID, FirstOrDefault picks the first.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && TranslationMappings != null && TranslationMappings.Count(k => k.ID == pay.TranslationID) > 0)
            {
                var orig = TranslationMappings.FirstOrDefault(k => k.ID == pay.TranslationID);
                int selectIndex = TranslationMappings.IndexOf(orig);
                TranslationMappings.Remove(orig);

                // A column without a mapping or mapped column is reinserted unchanged; the
                // translation is dropped.
                if (orig.Mapping != null && orig.Mapping.MappedColumn != null)
                    orig.Mapping.MappedColumn.Manipulations = pay.Translation;

                TranslationMappings.Insert(selectIndex, orig);
            }
        }
        /// <summary>
        /// Turns the matching column into a default-value column. The value is stored as text, and
        /// the concatenation and mapped column are replaced with new empty objects, so the previous
        /// source mapping is discarded.
        /// </summary>
        private void SaveDefaultValue(EditDefaultValuePayload p)
        {
            if(p != null&& TranslationMappings != null &&  TranslationMappings.Count(k => k.ID == p.ID) > 0)
            {
                var orig = TranslationMappings.FirstOrDefault(k => k.ID == p.ID);
                int selectIndex = TranslationMappings.IndexOf(orig);
                TranslationMappings.Remove(orig);
                orig.Mapping.DefaultValue = p.Value.ToString();
                orig.Mapping.ConcatenatedColumns = new Concatenations();
                orig.Mapping.MappedColumn = new DataColumn();

                TranslationMappings.Insert(selectIndex, orig);
            }
        }

       
        /// <summary>
        /// Applies an edited concatenation to the matching column, using the same
        /// remove-and-reinsert step as SaveTranslation to keep the row at its position.
        /// </summary>
        private void ConcatCompleted(EditDataConcatenationPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count(k => k.ID == p.TranslationID) > 0)
            {
                var orig = TranslationMappings.FirstOrDefault(k => k.ID == p.TranslationID);
                int selectIndex = TranslationMappings.IndexOf(orig);
                TranslationMappings.Remove(orig);

                var c = new Concatenations();
                c.Items = p.Mappings;

                // An empty result is given one empty text item, so a concatenation column is never
                // left with no items.
                if (c.Items.Count == 0)
                {
                    c.Items.Add(new ConcatenationItem { ItemType = ConcatendatedItemType.String, TextValue = "" });
                }

                orig.Mapping.ConcatenatedColumns = c;
                // A concatenation column has no default value or direct source, so both are
                // nulled.
                orig.Mapping.DefaultValue = null;
                orig.Mapping.MappedColumn = null;




                TranslationMappings.Insert(selectIndex, orig);
            }
           
        }

       
        #endregion
        
        #endregion
        #region properties
        /// <summary>
        /// WindowState becoming Normal means the popup has been shown. FocusWorkaround then focuses
        /// the profile name and, when DatabaseID is set, loads the stored profile, so DatabaseID
        /// must be assigned before the popup is opened.
        /// </summary>
        private void EditMappingPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                FocusWorkaround();
            }
        }

        /// <summary>
        /// Plain flag with no change notification; LoadItem and the _Template setter read it when a
        /// profile is applied.
        /// </summary>
        public bool Clone
        {
            get { return _Clone; }
            set { _Clone = value; }
        }

        /// <summary>
        /// SetButtons sets this and NextVisible to true first, then hides the one the current
        /// screen does not use.
        /// </summary>
        public bool PrevVisible
        {
            get
            {
                return _PrevVisible;
            }
            set
            {
                _PrevVisible = value;
                OnPropertyChanged("PrevVisible");
            }
        }

        public bool NextVisible
        {
            get
            {
                return _NextVisible;
            }
            set
            {
                _NextVisible = value;
                OnPropertyChanged("NextVisible");
            }
        }

        public int ColumnSpacing
        {
            get
            {
                return _ColumnSpacing;
            }
            set
            {
                _ColumnSpacing = value;
                OnPropertyChanged("ColumnSpacing");
            }
        }


        public bool LineNumbers
        {
            get
            {
                return _LineNumbers;
            }
            set
            {
                _LineNumbers = value;
                OnPropertyChanged("LineNumbers");
            }
        }

        public int PageMargin
        {
            get
            {
                return _PageMargin;
            }
            set
            {
                _PageMargin = value;
                OnPropertyChanged("PageMargin");
            }
        }

        public int? AdditionalRowHeight
        {
            get
            {
                return _AdditionalRowHeight;
            }
            set
            {
                _AdditionalRowHeight = value;
                OnPropertyChanged("AdditionalRowHeight");
            }
        }

        public Fontz RowFont
        {
            get
            {
                return _RowFont;
            }
            set
            {
                _RowFont = value;
                OnPropertyChanged("RowFont");
            }
        }

        public Fontz ColumnFont
        {
            get
            {
                return _ColumnFont;
            }
            set
            {
                _ColumnFont = value;
                OnPropertyChanged("ColumnFont");
            }
        }

        /// <summary>
        /// Raises TitleFontFamily as well, because that property is derived from this font.
        /// </summary>
        public Fontz TitleFont
        {
            get
            {
                return _TitleFont;
            }
            set
            {
                _TitleFont = value;
                OnPropertyChanged("TitleFont");
                OnPropertyChanged("TitleFontFamily");
            }
        }

        /// <summary>
        /// Derived from TitleFont. Assignments are ignored, and reading it throws while TitleFont
        /// is null.
        /// </summary>
        public string TitleFontFamily
        {
            get
            {
                return _TitleFont.familyName;
            }
            set
            {
            }
        }

        private bool _TitleFocus = false;

        public bool TitleFocus
        {
            get
            {
                return _TitleFocus;
            }
            set
            {
                _TitleFocus = value;
                OnPropertyChanged("TitleFocus");
            }
        }

        /// <summary>
        /// Sets TitleFocus to false and back to true after about 100 ms, so the view sees a real
        /// change even if the flag was already true. BackgroundWorker raises RunWorkerCompleted on
        /// the starting thread's synchronization context, which is the UI thread when this is
        /// started from the UI.
        /// </summary>
        private void FocusPageLayout()
        {
            TitleFocus = false;
            var backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                System.Threading.Thread.Sleep(100);
            };

            backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                TitleFocus = true;
            };

            backgroundWorker.RunWorkerAsync();
        }
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }


        /// <summary>
        /// Each screen setter calls SetButtons, so the last screen flag written decides which
        /// buttons show. Turning this screen on also moves focus to the add-field controls.
        /// </summary>
        public bool MappingScreen
        {
            get
            {
                return _MappingScreen;
            }
            set
            {
                _MappingScreen = value;
                OnPropertyChanged("MappingScreen");
                SetButtons();

                if (value)
                {
                    FocusAddFields();
                }
            }
        }

        /// <summary>
        /// The column that the move and delete commands act on.
        /// </summary>
        public ExportColumn SelectedExportField
        {
            get
            {
                return _SelectedExportField;
            }
            set
            {
                _SelectedExportField = value;
                OnPropertyChanged("SelectedExportField");
            }
        }

        private ImportTemplate.Field _FieldToAdd = null;

        public ImportTemplate.Field FieldToAdd
        {
            get
            {
                return _FieldToAdd;
            }
            // The output name is cleared first, so choosing a placeholder entry leaves it empty.
            // For a real field it is filled from the description with "NOTIMPORTABLE" removed and
            // a leading "▷" stripped. For example, "▷ Order Date NOTIMPORTABLE" becomes "▷ Order
            // Date", then "Order Date".
            set
            {
                ExportFieldOutputName = "";
                _FieldToAdd = value;
                OnPropertyChanged("FieldToAdd");

                if(value != null && 
                    value.FieldPath != _SelectColumn&& 
                    value.FieldPath != _FillerColumn&& 
                    value.FieldPath != _ConcatenatedColumn&& 
                    value.FieldPath != " *** Concatenated Fields  ***")
                {
                    ExportFieldOutputName = value.Description;
                    ExportFieldOutputName = ExportFieldOutputName.Replace("NOTIMPORTABLE", "").Trim();
                    if(ExportFieldOutputName.StartsWith("▷"))
                    {
                        ExportFieldOutputName = ExportFieldOutputName.Substring(1).Trim();
                    }
                }
            }
        }


        /// <summary>
        /// Turning this screen on starts the delayed focus of the title box.
        /// </summary>
        public bool PageLayoutScreen
        {
            get
            {
                return _PageLayoutScreen;
            }
            set
            {
                _PageLayoutScreen = value;
                OnPropertyChanged("PageLayoutScreen");
                SetButtons();

                if (value)
                {
                    FocusPageLayout();
                }
            }
        }

        private bool _FocusInputSource = false;

        public bool FocusInputSource
        {
            get
            {
                return _FocusInputSource;
            }
            set
            {
                _FocusInputSource = value;
                OnPropertyChanged("FocusInputSource");
            }
        }


        private ICommand _EditBarcodeCommand = null;
        /// <summary>
        /// Opens the barcode popup for a column. The popup gets the column ID and current barcode,
        /// and a width cap when the column has a positive fixed width. Its BarcodeSavedEvent reply
        /// comes back to ModifyBarcode, matched by that ID. Line-break columns and non-column
        /// parameters are ignored, and any exception is swallowed.
        /// </summary>
        public ICommand EditBarcodeCommand
        {
            get
            {
                if (_EditBarcodeCommand == null)
                    _EditBarcodeCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param != null && param is ExportColumn)
                            {
                                var column = (ExportColumn)param;

                                if (column.Mapping.SourceColumnName == _LineBreak)
                                    return;

                                var barcodePopup = _Container.Resolve<BarcodePopupViewModel>();
                                barcodePopup.UniqueID = column.ID;

                                barcodePopup.BarcodeItem = column.Barcode;

                                if (column.FixedWidth > 0 && column.FixedWidth != null)
                                    barcodePopup.MaxWidth = column.FixedWidth;

                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(barcodePopup);
                            }
                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _EditBarcodeCommand;
            }
        }

        private ICommand _EditTitleFontCommand = null;
        /// <summary>
        /// The parameter names the font to edit, case-insensitive and trimmed, so " row " selects
        /// RowFont. IFontSelection.GetFont runs on a worker thread, and the result is written back
        /// to the same font property when the worker completes. An unknown name gives GetFont a new
        /// empty Fontz, and the completion switch assigns nothing.
        /// </summary>
        public ICommand EditFontCommand
        {
            get
            {
                if (_EditTitleFontCommand == null)
                    _EditTitleFontCommand = new RelayCommand(param =>
                    {
                        if (param is string)
                        {
                            string fontToDo = ((string)param).ToUpper().Trim();
                            Fontz fontToEdit = new Fontz();

                            switch (fontToDo)
                            {
                                case "TITLE":
                                    fontToEdit = TitleFont;
                                    break;
                                case "COLUMN":
                                    fontToEdit = ColumnFont;
                                    break;
                                case "ROW":
                                    fontToEdit = RowFont;
                                    break;
                            }

                            var fontService = _Container.Resolve<IFontSelection>();

                            var backgroundWorker = new BackgroundWorker
                            {
                                WorkerReportsProgress = true,
                                WorkerSupportsCancellation = false
                            };

                            // Shared by both delegates: the worker fills it and the completion
                            // handler reads it.
                            Fontz font = new Fontz();

                            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
                            {
                                font = fontService.GetFont(fontToEdit);
                            };

                            backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                switch (fontToDo)
                                {
                                    case "TITLE":
                                        TitleFont = font;
                                        break;
                                    case "COLUMN":
                                        ColumnFont = font;
                                        break;
                                    case "ROW":
                                        RowFont = font;
                                        break;
                                }

                                
                            };

                            backgroundWorker.RunWorkerAsync();



                        }
                    }, param => true);

                return _EditTitleFontCommand;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Sets the Prev and Next buttons for the current screen, tested in order: welcome, page
        /// layout, mapping. The welcome screen hides Prev, the mapping screen hides Next, and page
        /// layout keeps both.
        /// </summary>
        private void SetButtons()
        {

            PrevVisible = true;
            NextVisible = true;

            if (_WelcomeScreen)
            {
                PrevVisible = false;
                ProfileNameFocus = false;
                var backgroundWorker = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

                backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    System.Threading.Thread.Sleep(100);
                };

                backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    // The ProfileNameFocus setter raises no notification, so the change is raised
                    // here by hand.
                    ProfileNameFocus = true;
                    OnPropertyChanged("ProfileNameFocus");
                };

                backgroundWorker.RunWorkerAsync();



            }
            else if (_PageLayoutScreen)
            {

            }
            else if (_MappingScreen)
            {
                NextVisible = false;
                FocusInputSource = false;
                var backgroundWorker = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

                backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    System.Threading.Thread.Sleep(100);
                };

                backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    FocusInputSource = true;
                };

                backgroundWorker.RunWorkerAsync();


            }
        }

        /// <summary>
        /// Full field list with placeholders and expanded key/value fields. EditFieldCommand
        /// searches it by FieldPath to find a source field's type.
        /// </summary>
        private List<ImportTemplate.Field> _ImportFields;

        /// <summary>
        /// Rebuilds the selectable source fields for the current PrintData. It adds the select and
        /// concatenation placeholders and the AdditionalFields, then either the DataTable's columns
        /// or fields reflected from ItemType, the latter only when GenerateColumns is set. Each
        /// key/value list field is then replaced by one field per matching extended-data item, and
        /// the result is published as a new AllowedImportFields sorted by Description.
        /// </summary>
        private void LoadDataType()
        {
            // With no print data, the previous field lists are left as they were.
            if (PrintData == null)
                return;

            _ImportFields = new List<ImportTemplate.Field>();
            ImportTemplate.Field select = new ImportTemplate.Field
            {
                Description = _SelectColumn,// selectcolumn
                FieldType = typeof(string),
                EnumeratedValue = false,
                FieldPath = _SelectColumn,// selectcolumn
                KeyValuePairList = false
            };

            _ImportFields.Add(select);


            ImportTemplate.Field line = new ImportTemplate.Field
            {
                Description = " *** Concatenated Fields  ***",
                FieldType = typeof(string),
                EnumeratedValue = false,
                FieldPath =  " *** Concatenated Fields  ***",
                KeyValuePairList = false
            };

            _ImportFields.Add(line);


            if (AdditionalFields != null)
            {


                AdditionalFields.ForEach(k =>
                {
                    var field = new ImportTemplate.Field
                    {
                        Description = k.Description,
                        FieldType = typeof(string),
                        FieldPath = k.FieldPath
                    };

                    _ImportFields.Add(field);
                });
            }


            // For DataTable data, each column name is used as both the description and the path.
            // Any other ItemToPrint type adds no columns here.
            if (PrintData.PrintObjectType == PrintData.PrintTypes.DataTable)
            {
                if (PrintData.ItemToPrint != null && PrintData.ItemToPrint is System.Data.DataTable)
                {
                    System.Data.DataTable dt = (System.Data.DataTable)PrintData.ItemToPrint;

                    foreach (System.Data.DataColumn col in dt.Columns)
                    {
                        var field = new ImportTemplate.Field
                        {
                            Description = col.ColumnName,
                            FieldType = typeof(string),
                            EnumeratedValue = false,
                            FieldPath = col.ColumnName,
                            KeyValuePairList = false
                        };

                        _ImportFields.Add(field);
                    }

                }
            }
            else
            {
                if (GenerateColumns)
                {
                    try
                    {
                        // Appends to _ImportFields through the ref argument. An exception is
                        // swallowed, so fields gathered before the failure stay in the list.
                        ObjectsToFields.GetFields(PrintData.ItemType, "", ref _ImportFields, "", true);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
            }



            // Expansions and the fields they replace are collected during the loop and applied to
            // _ImportFields after it.
            var newFields = new List<ImportTemplate.Field>();
            var tempFields = new List<ImportTemplate.Field>();

            foreach (var item in _ImportFields.OrderBy(k => k.Description))
            {
                if (item.KeyValuePairList)
                {

                    var ext = _Container.Resolve<IExtendedData>();

                    var name = item.FieldPath;

                    // The grouping key is the last path segment after "->". For example,
                    // "Order->Extras" looks up items whose GroupingKey is "Extras", and each item
                    // yields the path "Order->Extras->" plus its UniqueKey.
                    int i = name.LastIndexOf("->");

                    if (i > -1)
                        name = name.Substring(i + 2);

                    var list = ext.Items.Where(k => k.GroupingKey == name);

                    foreach (var kv in list)
                    {
                        ImportTemplate.Field field = new ImportTemplate.Field();
                        field.KeyValuePairList = true;
                        field.FieldPath = item.FieldPath + "->" + kv.UniqueKey;
                        field.Description = kv.Description;



                        // An enumerated type is kept on the field, so EditFieldCommand can later
                        // offer its value names as samples.
                        if (kv.EnumeratedType != null)
                        {
                            field.FieldType = kv.EnumeratedType;
                            field.EnumeratedValue = true;

                        }
                        else
                            field.FieldType = typeof(string);



                        newFields.Add(field);

                    }
                    // The original key/value field is removed even when no extended items match,
                    // so such a field disappears from the list.
                    tempFields.Add(item);


                }

            }

            foreach (var f in newFields)
                _ImportFields.Add(f);

            foreach (var t in tempFields)
                _ImportFields.Remove(t);

            // A new collection is built each time, and the property setter moves the change
            // handler to it.
            AllowedImportFields = new ObservableCollection<ImportTemplate.Field>();

            // Sorted again so expanded fields fall into description order with the rest.
            foreach (var item in _ImportFields.OrderBy(k => k.Description))
            {
                AllowedImportFields.Add(item);
            }
        }


        private ObservableCollection<ImportTemplate.Field> _AllowedImportFields;
        public ObservableCollection<ImportTemplate.Field> AllowedImportFields
        {
            get
            {
                return _AllowedImportFields;
            }
            // Detaches the handler from the old collection before attaching it to the new one, so
            // only the current collection raises notifications. A null value throws when the
            // handler is attached.
            set
            {


                if (_AllowedImportFields != null)
                {
                    _AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
                }

                _AllowedImportFields = value;

                _AllowedImportFields.CollectionChanged += _AllowedImportFields_CollectionChanged;

                OnPropertyChanged("AllowedImportFields");
            }
        }

        /// <summary>
        /// Any add or remove in the collection is re-raised as a change of the property itself.
        /// </summary>
        void _AllowedImportFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {


            OnPropertyChanged("AllowedImportFields");
        }

        private PrintData _printData = null;
        /// <summary>
        /// Every assignment rebuilds the field lists through LoadDataType. The _Template getter and
        /// Save read this object's ItemType, so it must be set before saving.
        /// </summary>
        public PrintData PrintData { get { return _printData; } set { _printData = value; OnPropertyChanged("PrintData"); LoadDataType(); } }
        public int? FixedWidthLength
        {
            get
            {
                return _FixedWidthLength;
            }
            set
            {
                _FixedWidthLength = value;
                OnPropertyChanged("FixedWidthLength");
            }
        }

        public string ExportFieldOutputName
        {
            get
            {
                return _ExportFieldOutputName;
            }
            set
            {
                _ExportFieldOutputName = value;
                OnPropertyChanged("ExportFieldOutputName");
            }
        }

        public bool WelcomeScreen
        {
            get
            {
                return _WelcomeScreen;
            }
            set
            {
                _WelcomeScreen = value;
                OnPropertyChanged("WelcomeScreen");

                SetButtons();
            }
        }

        /// <summary>
        /// Runs when the popup is shown: pulses ProfileNameFocus and, once the delay ends, loads
        /// the stored profile if DatabaseID is set.
        /// </summary>
        private void FocusWorkaround()
        {
            ProfileNameFocus = false;

            var backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                System.Threading.Thread.Sleep(100);
            };

            backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                ProfileNameFocus = true;

                if (_DatabaseID != null)
                {
                    LoadItem();
                }
            };

            backgroundWorker.RunWorkerAsync();


        }

        /// <summary>
        /// Fetches the stored profile on a worker thread. On completion, its XML is deserialized
        /// into a PrintingTemplateItem and assigned to _Template, whose setter resets the popup and
        /// fills it from the template.
        /// </summary>
        private void LoadItem()
        {
            if (_DatabaseID != null)
            {
                ISettingFileProvider settingDatabase = _Container.Resolve<ISettingFileProvider>();
                DatabaseSettingFile file = null;

                var backgroundWorker = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

                backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    // The nullable ID is cast here; LoadItem only starts the worker after checking
                    // it is not null.
                    file = settingDatabase.GetItem((int)_DatabaseID);
                };

                backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    // A failed read (a deleted profile among them) leaves file null; it is
                    // reported and the popup keeps its current values.
                    if (args.Error != null)
                    {
                        PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message { Title = "Load Error", MessageContents = "General Error: " + args.Error.Message };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        return;
                    }
                    // A record with no XML applies nothing, and the popup keeps its cleared state.
                    if (file.XML != null)
                    {
                        using (TextReader reader = new StringReader(file.XML))
                        {

                            // The XML must match the serialized shape of PrintingTemplateItem.
                            System.Xml.Serialization.XmlSerializer g = new System.Xml.Serialization.XmlSerializer(typeof(PrintingTemplateItem));

                            _Template = (PrintingTemplateItem)g.Deserialize(reader);
                        }

                    }

                    // The _Template setter already does this for clones. Repeating it here also
                    // blanks the name and ID when the record had no XML.
                    if (Clone)
                    {
                        ProfileName = "";
                        _DatabaseID = null;

                    }
                };

                backgroundWorker.RunWorkerAsync();




            }
        }

        #endregion
        /// <summary>
        /// Must be set before the popup is opened, because the load is started from the WindowState
        /// handler.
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
                OnPropertyChanged("DatabaseID");
            }
        }

        public string ProfileName
        {
            get
            {
                return _ProfileName;
            }
            set
            {
                _ProfileName = value;
                OnPropertyChanged("ProfileName");
            }
        }



        private DatabaseType _SelectedList = null;
        public DatabaseType SelectedList
        {
            get { return _SelectedList; }
            // Keeps the selection as an item of DatabaseSaveLevels. A value the list Contains is
            // used directly; otherwise the entry with the same SelectedType and ID is chosen, and
            // if several match the last one wins. A null value, a missing list or no match leaves
            // the old selection, though the change is still raised.
            set
            {
                if (value != null && DatabaseSaveLevels != null)
                {
                    if (_DatabaseSaveLevels.Contains(value))
                        _SelectedList = value;
                    else
                    {
                        foreach (var l in DatabaseSaveLevels)
                        {
                            if (l.SelectedType == value.SelectedType && l.ID == value.ID)
                            {
                                _SelectedList = l;
                            }
                        }
                    }
                }
                OnPropertyChanged("SelectedList");
            }
        }

        private ObservableCollection<DatabaseType> _DatabaseSaveLevels = null;

        /// <summary>
        /// List of levels a profile can be saved at.
        /// </summary>
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set
            {
                _DatabaseSaveLevels = value;
                OnPropertyChanged("DatabaseSaveLevels");
            }
        }

        /// <summary>
        /// Gets the save levels for the given user, or for the default when none is passed, and
        /// selects the first. An empty or null result leaves SelectedList as it was.
        /// </summary>
        private void PopulateUserGroupList(PriraVik.Client.Infrastructure.Authentication.IUser u = null)
        {
            DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);

            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
                SelectedList = DatabaseSaveLevels[0];
        }

        #region commands
        #region navigation commands
        private RelayCommand _ChangeSelectedScreenCommand = null;

        /// <summary>
        /// "NEXT" (any case) moves forward and any other string moves back. The welcome screen has
        /// no back step and the mapping screen has no forward step.
        /// </summary>
        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                    _ChangeSelectedScreenCommand = new RelayCommand(param =>
                    {
                        if (param != null && param is string)
                        {
                            var dir = param.ToString().ToUpper().Trim();

                            if (dir == "NEXT")
                            {
                                if (_WelcomeScreen)
                                {
                                    // The new screen is turned on before the old one is off. For
                                    // example, on Next from welcome, the first SetButtons call
                                    // still sees welcome, and the final state is only settled by
                                    // the later setters.
                                    PageLayoutScreen = true;
                                    WelcomeScreen = false;
                                    MappingScreen = false;

                                }
                                else if (PageLayoutScreen)
                                {
                                    MappingScreen = true;
                                    PageLayoutScreen = false;
                                    WelcomeScreen = false;
                                }
                                else if (MappingScreen)
                                {

                                }
                            }
                            else
                            {
                                if (_WelcomeScreen)
                                {

                                }
                                else if (PageLayoutScreen)
                                {
                                    WelcomeScreen = true;
                                    PageLayoutScreen = false;
                                }
                                else if (MappingScreen)
                                {
                                    PageLayoutScreen = true;
                                    MappingScreen = false;
                                }
                            }

                        }
                    }, param => true);

                return _ChangeSelectedScreenCommand;
            }
        }
        #endregion
        #endregion

        #region other properties
        private bool _FocusAddField = false;

        /// <summary>
        /// Its setter raises no notification; callers that need the view to react raise
        /// "ProfileNameFocus" themselves.
        /// </summary>
        public bool ProfileNameFocus
        {
            get
            {
                return _ProfileNameFocuse;
            }
            set
            {
                _ProfileNameFocuse = value;
            }
        }

        /// <summary>
        /// Restores the defaults: column spacing 10, page margin 50, extra row height 1, row font
        /// size 11, bold header font size 12, title font size 13. It also empties the columns and
        /// returns to the welcome screen. DatabaseID, Clone, PrintData and SelectedList are not
        /// reset.
        /// </summary>
        private void Clear()
        {
            ProfileNameFocus = false;
            Title = "";
            ProfileName = "";
            ColumnSpacing = 10;
            LineNumbers = false;
            PageMargin = 50;
            AdditionalRowHeight = 1;
            RowFont = new Fontz();
            RowFont.size = 11;
            ColumnFont = new Fontz();
            ColumnFont.size = 12;
            ColumnFont.weight = System.Windows.FontWeights.Bold;

            TitleFont = new Fontz();
            TitleFont.size = 13;

            ProfileNameFocus = true;

            // The existing collection is cleared rather than replaced, so views bound to it stay
            // attached.
            if (TranslationMappings == null)
                TranslationMappings = new ObservableCollection<ExportColumn>();
            TranslationMappings.Clear();

            WelcomeScreen = true;

            ProfileNameFocus = true;

        }

        /// <summary>
        /// Resets the add-field inputs after an add. The selection returns to the select
        /// placeholder when it is in the list, otherwise to null, and FocusAddField is set false
        /// then true so the field control regains focus.
        /// </summary>
        private void ClearField()
        {

            FocusAddField = false;
            if (AllowedImportFields != null && AllowedImportFields.Count(k => k.FieldPath == _SelectColumn) > 0)// selectcolumn
                FieldToAdd = AllowedImportFields.First(k => k.FieldPath == _SelectColumn);// selectcolumn
            else
                FieldToAdd = null;


            FixedWidthLength = null;
            ExportFieldOutputName = "";

            FocusAddField = true;
        }
        #endregion

        #region commands
        public bool FocusAddField
        {
            get
            {
                return _FocusAddField;
            }
            set
            {
                _FocusAddField = value;

                OnPropertyChanged("FocusAddField");
            }
        }

        /// <summary>
        /// Same delayed pulse as FocusPageLayout, applied to FocusAddField.
        /// </summary>
        private void FocusAddFields()
        {
            FocusAddField = false;

            var backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                System.Threading.Thread.Sleep(100);
            };

            backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                FocusAddField = true;
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Applies the barcode popup's result to the matching column. The returned MaxWidth becomes
        /// the column width, but a missing or disabled barcode clears both the barcode and the
        /// width. For example, a disabled barcode returned with MaxWidth 40 leaves FixedWidth null.
        /// </summary>
        private void ModifyBarcode(BarcodeSavedEventPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count(k => k.ID == p.UniqueID) > 0)
            {
                var orig = TranslationMappings.FirstOrDefault(k => k.ID == p.UniqueID);
                int selectIndex = TranslationMappings.IndexOf(orig);
                TranslationMappings.Remove(orig);
                orig.FixedWidth = p.MaxWidth;


                if (p.Barcode == null || p.Barcode.Enabled != true)
                {
                    orig.Barcode = null;
                    orig.FixedWidth = null;
                }
                else
                    orig.Barcode = p.Barcode;

                TranslationMappings.Insert(selectIndex, orig);
            }
        }

        #region edit field
        private ICommand _EditFieldCommand = null;
        /// <summary>
        /// Opens the editor for a column's mapping. It builds the sorted list of field paths
        /// without the placeholders, ignores filler and line-break columns, and publishes a
        /// concatenation or translation edit event. The reply comes back to ConcatCompleted or
        /// SaveTranslation, matched by the column ID sent as TranslationID.
        /// </summary>
        public ICommand EditFieldCommand
        {
            get
            {
                if (_EditFieldCommand == null)
                    _EditFieldCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param != null && param is ExportColumn)
                            {
                                ExportColumn col = (ExportColumn)param;

                                if (col.Mapping.SourceColumnName == _LineBreak)//line break
                                    return;


                                List<string> allFields = new List<string>();

                                foreach (ImportTemplate.Field f in AllowedImportFields)
                                {
                                    allFields.Add(f.FieldPath);
                                }

                                allFields.Sort();
                                allFields.Remove(_ConcatenatedColumn);
                                allFields.Remove(" *** Concatenated Fields  ***");
                                allFields.Remove(_SelectColumn);// selectcolumn

                                if (col.FillerColumn == false)
                                {
                                    if (col.Mapping.ColumnType == TranslationMappingType.Concatenation)
                                    {
                                        EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                                        p.Columns.AddRange(allFields.ToArray());
                                        p.MappingType = ImportExport.Export;
                                        p.ObjectFields = AllowedImportFields.ToList();
                                        // The existing items are passed to the editor only when
                                        // the column already has a concatenation.
                                        if (col.Mapping != null && col.Mapping.ConcatenatedColumns != null)
                                            p.Mappings = col.Mapping.ConcatenatedColumns.Items;
                                        p.TranslationID = col.ID;

                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);
                                    }
                                    else if (col.Mapping.ColumnType == TranslationMappingType.Direct)
                                    {
                                        // Sample values offered to the translation editor: the
                                        // value names of an enum source field, or "true" and
                                        // "false" for a bool field, sorted. Any other field type
                                        // gives an empty list.
                                        List<string> enums = new List<string>();

                                        EditDataTranslationPayload p = new EditDataTranslationPayload();
                                        if (col.Mapping != null && col.Mapping.MappedColumn != null)
                                        {
                                            // The first field whose path equals the column's
                                            // source name supplies the type.
                                            if (_ImportFields.Count(k => k.FieldPath == col.Mapping.MappedColumn.SourceColumnName) > 0)
                                            {
                                                var @field = _ImportFields.FirstOrDefault(k => k.FieldPath == col.Mapping.MappedColumn.SourceColumnName);

                                                if (@field.FieldType.IsEnum)
                                                {
                                                    foreach (var etype in Enum.GetValues(@field.FieldType))
                                                    {
                                                        enums.Add(etype.ToString());
                                                    }
                                                }
                                                else if (@field.FieldType == typeof(bool))
                                                {
                                                    enums.Add("true");
                                                    enums.Add("false");
                                                }

                                                enums.Sort();
                                            }
                                        }

                                        if (col.Mapping != null && col.Mapping.MappedColumn != null && col.Mapping.MappedColumn.Manipulations != null)
                                            p.Translation = col.Mapping.MappedColumn.Manipulations;

                                        p.SampleData = enums;

                                        p.TranslationID = col.ID;
                                        // The translation payload always declares string as the
                                        // object type, whatever the source field's type.
                                        p.ObjectType = typeof(string);

                                        _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(p);

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _EditFieldCommand;
            }
        }
        #endregion

        #region field move up / down
        private ICommand _FieldMoveUpCommand = null;
        /// <summary>
        /// Swaps the selected column with the one above it. Index 0 and a selection not in the list
        /// (-1) leave the order unchanged, and the column is selected again after the remove and
        /// insert.
        /// </summary>
        public ICommand FieldMoveUpCommand
        {
            get
            {
                if (_FieldMoveUpCommand == null)
                    _FieldMoveUpCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (SelectedExportField != null)
                            {
                                try
                                {
                                    int index = TranslationMappings.IndexOf(SelectedExportField);
                                    if (index > 0)
                                    {
                                        ExportColumn temp = TranslationMappings[index];
                                        TranslationMappings.RemoveAt(index);
                                        TranslationMappings.Insert(index - 1, temp);
                                        this.SelectedExportField = temp;
                                    }
                                }
                                catch (Exception ex)
                                {


                                }
                            }
                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _FieldMoveUpCommand;
            }
        }

        private ICommand _FieldMoveDownCommand = null;
        /// <summary>
        /// Swaps the selected column with the one below it; the last column stays in place.
        /// </summary>
        public ICommand FieldMoveDownCommand
        {
            get
            {
                if (_FieldMoveDownCommand == null)
                    _FieldMoveDownCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (SelectedExportField != null)
                            {
                                try
                                {
                                    // If the selection is not in the list, IndexOf gives -1 and
                                    // the indexer throws. The inner catch absorbs this, so nothing
                                    // moves.
                                    int index = TranslationMappings.IndexOf(SelectedExportField);
                                    if (index < TranslationMappings.Count - 1)
                                    {
                                        ExportColumn temp = TranslationMappings[index];
                                        TranslationMappings.RemoveAt(index);
                                        TranslationMappings.Insert(index + 1, temp);
                                        this.SelectedExportField = temp;
                                    }
                                }
                                catch (Exception ex)
                                {


                                }
                            }
                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _FieldMoveDownCommand;
            }
        }
        #endregion



        #region remove field
        private ICommand _DeleteFieldCommand = null;
        /// <summary>
        /// Removes the selected column. The selection field itself is not cleared here.
        /// </summary>
        public ICommand DeleteFieldCommand
        {
            get
            {
                if (_DeleteFieldCommand == null)
                    _DeleteFieldCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (_SelectedExportField != null)
                            {
                                TranslationMappings.Remove(_SelectedExportField);
                            }

                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _DeleteFieldCommand;
            }
        }
        #endregion

        #region cancel
        private ICommand _CancelCommand = null;
        /// <summary>
        /// Clears all edits before closing, so nothing unsaved carries over to the next opening.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        Clear();
                        WindowState = PopupWindowState.Closed;
                    }, param => true);

                return _CancelCommand;
            }
        }
        #endregion

        #region clear
        private ICommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();
                    }, param => true);

                return _ClearCommand;
            }
        }
        #endregion
        #region save command
        private ICommand _SaveCommand = null;
        /// <summary>
        /// On success, closing the popup and publishing ExportSavedEvent with "Saved" are queued on
        /// the dispatcher, so they run after this command handler returns. On failure, Save has
        /// already shown a message and the popup stays open.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        if (Save())
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                WindowState = PopupWindowState.Closed;
                                _EventAggregator.GetEvent<Events.ExportSavedEvent>().Publish("Saved");
                            }));
                        }
                    }, param => true);

                return _SaveCommand;
            }
        }

        /// <summary>
        /// Each read builds a new PrintingTemplateItem from the current settings. The column list
        /// holds the same ExportColumn objects as TranslationMappings, in the same order, so the
        /// list order is the output order.
        /// </summary>
        private PrintingTemplateItem _Template
        {
            get
            {
                PrintingTemplateItem t = new PrintingTemplateItem();
                // Both type fields receive the assembly name of the print data type, and this
                // throws if PrintData is not set.
                t.PrintDataTypeAssembly = _printData.ItemType.Assembly.ToString();
                t.PrintDataTypeString = _printData.ItemType.Assembly.ToString();
                t.DisplayLineNumbers = LineNumbers;
                t.SpacingBetweenColumns = ColumnSpacing;

                // A null row height leaves the template's own default in place.
                if (AdditionalRowHeight != null)
                    t.SpacingBetweenRows = (int)AdditionalRowHeight;
                t.Title = Title;
                t.Name = ProfileName;
                t.PageMargin = PageMargin;
                t.PrintAllFieldsNoTranslations = false;
                t.TitleFont = ConvertObjects.ConvertFont(TitleFont);
                t.RowFont = ConvertObjects.ConvertFont(RowFont);
                t.HeaderFont = ConvertObjects.ConvertFont(ColumnFont);

                t.Columns = new List<ExportColumn>();

                foreach (var i in TranslationMappings)
                {
                    t.Columns.Add(i);
                }

                return t;
            }
            // Clear runs first, so any setting the template does not supply keeps its default.
            set
            {
                Clear();

                LineNumbers = value.DisplayLineNumbers;
                ColumnSpacing = value.SpacingBetweenColumns;

                // Only a positive spacing is copied. For example, a stored 0 loads as the default
                // 1 set by Clear.
                if (value.SpacingBetweenRows > 0)
                    AdditionalRowHeight = value.SpacingBetweenRows;
                Title = value.Title;
                ProfileName = value.Name;
                PageMargin = value.PageMargin;

                TitleFont = ConvertObjects.ConvertFont(value.TitleFont);
                RowFont = ConvertObjects.ConvertFont(value.RowFont);
                ColumnFont = ConvertObjects.ConvertFont(value.HeaderFont);

                if (TranslationMappings == null)
                    TranslationMappings = new ObservableCollection<ExportColumn>();

                foreach (var i in value.Columns)
                {
                    TranslationMappings.Add(i);
                }

                // A clone is opened on the welcome screen with a blank name, so a new name must be
                // entered; an existing profile opens straight on the mapping screen.
                if (Clone)
                {
                    ProfileName = "";
                    _DatabaseID = null;
                    WelcomeScreen = true;
                }
                else
                    MappingScreen = true;
            }
        }

        /// <summary>
        /// Validates, then stores the template through ISettingsFileStore. The access level
        /// defaults to database-global with no user or group, then follows SelectedList. For
        /// example, a Group entry with ID 7 saves as DatabaseGroup with UserOrGroupID 7, and Global
        /// or GlobalUserGroup save as global. Any exception is reported through DisplayMessageEvent
        /// and returns false.
        /// </summary>
        private bool Save()
        {
            try
            {
                var errorString = Validate();

                if (errorString.Length > 0)
                {
                    PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message { Title = "Save Error", MessageContents = errorString };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    return false;
                }

                ISettingsFileStore s = _Container.Resolve<ISettingsFileStore>();

                SaveFileSettings f = new SaveFileSettings();
                // The getter builds a new template on each read, so ItemToSave and the SettingType
                // lookup below each get their own instance.
                f.ItemToSave = _Template;
                f.Name = ProfileName;
                f.SettingSubType = _printData.ItemType.FullName;
                f.SettingType = _Template.GetType().FullName;
                f.FileTypeAccessLevel = SettingFileType.DatabaseGlobal;
                f.UserOrGroupID = null;
                f.DatabaseID = _DatabaseID;

                if (SelectedList != null)
                {
                    switch (SelectedList.SelectedType)
                    {
                        case DatabasesType.Global:
                        case DatabasesType.GlobalUserGroup:
                            f.FileTypeAccessLevel = SettingFileType.DatabaseGlobal;
                            f.UserOrGroupID = null;
                            break;
                        case DatabasesType.Group:
                            f.FileTypeAccessLevel = SettingFileType.DatabaseGroup;
                            f.UserOrGroupID = SelectedList.ID;
                            break;
                        case DatabasesType.User:
                            f.FileTypeAccessLevel = SettingFileType.User;
                            f.UserOrGroupID = SelectedList.ID;
                            break;
                    }




                }

                s.Save(f);
                return true;
            }
            catch (Exception ex)
            {
                PriraVik.Client.Infrastructure.Message d = new PriraVik.Client.Infrastructure.Message { Title = "Error saving item", MessageContents = "General Error: " + ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(d);
                return false;
            }
        }



        /// <summary>
        /// Same profile-name rule as Validate, but a failure also switches the wizard back to the
        /// welcome screen, where the name is entered.
        /// </summary>
        private string ValidateMapping()
        {
            string errorString = "";

            if (ProfileName == null || ProfileName.Trim() == "")
            {
                WelcomeScreen = true;
                errorString += "Profile name must be populated";
            }

            return errorString;
        }
        #endregion




        /// <summary>
        /// The only rule is a non-blank profile name. Each message ends with a newline, so further
        /// messages can be appended to the same string.
        /// </summary>
        private string Validate()
        {
            string errorString = "";

            if (ProfileName == null || ProfileName.Trim() == "")
            {
                errorString += "Profile name must be populated.\n";
            }

            return errorString;
        }

        private bool _Barcode = false;

        /// <summary>
        /// When true, the next column added through AddFieldCommand gets a default barcode.
        /// AddFieldCommand resets the flag after each add.
        /// </summary>
        public bool Barcode
        {
            get
            {
                return _Barcode;
            }
            set
            {
                _Barcode = value;
                OnPropertyChanged("Barcode");
            }
        }

        #region cancel
        private ICommand _AddFieldCommand = null;
        /// <summary>
        /// Adds one column from FieldToAdd and the output name. The select placeholder and a blank
        /// output name stop it, the latter with a message. A line-break field becomes a line-break
        /// column, a concatenation placeholder creates a concatenation column and opens its editor,
        /// and any other field becomes a direct mapping. Exceptions are swallowed, which also skips
        /// ClearField.
        /// </summary>
        public ICommand AddFieldCommand
        {
            get
            {
                if (_AddFieldCommand == null)
                    _AddFieldCommand = new RelayCommand(param =>
                    {
                        try
                        {

                            if(FieldToAdd.FieldPath == _SelectColumn)
                            {
                                return;
                            }

                            if (_ExportFieldOutputName == null || _ExportFieldOutputName.Trim() == "")
                            {

                                Message m = new Message();
                                m.MessageContents = "Output field must be populated prior to adding.";
                                m.Title = "Field Entry Error";
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                            ExportColumn temp = new ExportColumn();
                            temp.FixedWidth = FixedWidthLength;
                            temp.FillerColumn = false;
                            temp.Mapping.OutputColumnName = _ExportFieldOutputName;
                            temp.Mapping.MappedColumn.SourceColumnName = FieldToAdd.FieldPath;

                            if (Barcode == true)
                            {
                                // Default barcode settings for a new column: Code128B, bar width
                                // 3, height 20, no caption.
                                temp.Barcode = new Barcode();
                                temp.Barcode.Enabled = true;
                                temp.Barcode.barWidth = 3;
                                temp.Barcode.height = 20;
                                temp.Barcode.captionTextShown = false;
                                temp.Barcode.barcodeType = BarcodeTypes.Code128B;
                            }

                            Barcode = false;



                            if (FieldToAdd.FieldPath == _LineBreak)//line break
                            {
                                temp.LineBreakColumn = true;
                                temp.Mapping.OutputColumnName = _LineBreak;
                                temp.Mapping.MappedColumn.SourceColumnName = _LineBreak;

                                TranslationMappings.Add(temp);
                                this.SelectedExportField = temp;
                            }
                            else if (FieldToAdd.FieldPath == _ConcatenatedColumn || FieldToAdd.FieldPath == " *** Concatenated Fields  ***")
                            {
                                List<string> allFields = new List<string>();

                                foreach (ImportTemplate.Field f in AllowedImportFields)
                                {
                                    allFields.Add(f.FieldPath);
                                }

                                allFields.Sort();
                                allFields.Remove(_ConcatenatedColumn);
                                allFields.Remove(" *** Concatenated Fields  ***");


                                // The column starts with one empty text item and an empty default
                                // value. It is added before the editor opens, so ConcatCompleted
                                // can find it by ID when the editor replies.
                                temp.Mapping.ConcatenatedColumns = new Concatenations();
                                temp.Mapping.ConcatenatedColumns.Add(
                                    new ConcatenationItem { ItemType = ConcatendatedItemType.String, TextValue = "" });
                                temp.Mapping.DefaultValue = "";
                                TranslationMappings.Add(temp);

                                EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                                p.Columns.AddRange(allFields.ToArray());
                                p.MappingType = ImportExport.Export;
                                p.ObjectFields = AllowedImportFields.ToList();
                                p.TranslationID = temp.ID;

                                _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);

                            }
                            else
                            {
                                TranslationMappings.Add(temp);
                                this.SelectedExportField = temp;
                            }

                            ClearField();
                        }
                        catch (Exception ex)
                        {



                        }
                    }, param => true);

                return _AddFieldCommand;
            }
        }

        private RelayCommand _AddAllCommand = null;

        /// <summary>
        /// Adds a direct-mapped column with fixed width 35 for every field except the placeholders
        /// and the line-break marker. The output name is the description with "NOTIMPORTABLE"
        /// removed and a leading "▷" dropped. The input fields are reset only if an exception stops
        /// the loop.
        /// </summary>
        public ICommand AddAllFieldsCommand
        {
            get
            {
                if (_AddAllCommand == null)
                    _AddAllCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            foreach (ImportTemplate.Field tempField in AllowedImportFields)
                            {
                                if (tempField.FieldPath != _LineBreak && tempField.FieldPath != _ConcatenatedColumn && tempField.FieldPath != _SelectColumn && tempField.FieldPath != " *** Concatenated Fields  ***")
                                {
                                    ExportColumn column = new ExportColumn();
                                    column.FixedWidth = 35;
                                    column.FillerColumn = false;
                                    column.Mapping.OutputColumnName = tempField.Description.Replace("NOTIMPORTABLE", "").Trim();

                                    if (column.Mapping.OutputColumnName.StartsWith("▷"))
                                        column.Mapping.OutputColumnName = column.Mapping.OutputColumnName.Substring(1);

                                    column.Mapping.MappedColumn.SourceColumnName = tempField.FieldPath;

                                    TranslationMappings.Add(column);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            ClearField();
                        }
                    }, param => true);

                return _AddAllCommand;
            }
        }
        #endregion
        /// <summary>
        /// Ordered output columns. Assigning a new collection raises the change, but the reply
        /// handlers and commands act on whichever instance is current.
        /// </summary>
        public ObservableCollection<ExportColumn> TranslationMappings
        {
            get
            {
                return _TranslationMappings;
            }
            set
            {
                _TranslationMappings = value;
                OnPropertyChanged("TranslationMappings");
            }
        }

        private ObservableCollection<ExportColumn> _TranslationMappings = null;
        #endregion
    }
}
