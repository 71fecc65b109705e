/*
 * Backs the popup that edits an integration mapping. It holds the mapping state as bindable
 * properties that raise PropertyChanged. It also subscribes to the event aggregator, so that other
 * editor dialogs report their results back to its handlers. For import integrations,
 * AddBatchDefaults seeds TranslationMappings with default-value mappings, and AdjustDefaultFields
 * changes the Required flags of entries in _ImportFields or removes them; both choose their fields
 * by the integration GUID. Both return without change unless _ImportFields and IntegrationType are
 * set first, and the helpers GetField, SetRequied and RemoveField find import fields by exact
 * FieldPath and act only on the first match.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Integration.Business;
    using PriraVik.Integration.Business.Models;
    using PriraVik.Integration.Business.Services;
    using PriraVik.BusinessObjects;
    using PriraVik.DataHelper.ImportTemplate;
    using PriraVik.Desktop.Integration.GUI.Views;
    using PriraVik.Desktop.Integration.GUI.Events;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using PriraVik.DataHelper;
    using PriraVik.DataHelper.Translation;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Desktop.Integration.GUI.Models;
    using PriraVik.Client.Infrastructure.Events;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows;
    using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;

    /// <summary>
    /// View model for the edit mapping popup window.
    /// </summary>
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        // Supporting Fields ----------------------------------------------------------
        #region Supporting Fields

        string linkExportMappingEnding = "_LinkMapping.FDB";
        string _EditExportLogicGUID = "";

        /// <summary>
        /// Services passed in through the constructor. The aggregator carries the QuickLinksClosed
        /// publish and every editor-result subscription made there.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set to an empty list by the constructor, so it is never null once construction finishes.
        /// </summary>
        private List<PriraVik.Integration.Business.Models.DisplayedColumns> _DisplayedOrder;
        private List<string> _FileFormatTypes;
        private string _SelectedFileFormatType;
        private RelayCommand _ImportMappingsCommand;
        private RelayCommand _ExportMappingsCommand;
        private RelayCommand _ExportLogicalMappingCommand;
        private RelayCommand _ImportLogicalMappingCommand;
        private RelayCommand _EditSaveCommand;
        private RelayCommand _UserEntryPositionCommand;
        private string _QuickSearch;
        private string _QuickSearch1;
        private string _Delimiter;
        private string _Qualifier;
        private bool _ColumnHeaders;
        private string _FileName;
        private LogicStatements _ExportLogicStatement;
        private ObservableCollection<LogicalMappingItem> _LogicalMappings;
        private RelayCommand _LinkEditExportLogicCommand;
        private bool _ScriptScreen;
        private RelayCommand _DeleteCommand;
        private bool _Batch;
        private bool _WritebackAfterBatch;
        private RelayCommand _EditMappingCommand;
        private RelayCommand _EditTranslationCommand;
        private RelayCommand _EditCommand;
        private bool _ShowRelationships;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        private int? _ParentID;
        private string _Description;
        private bool _DisplayInProgressDialog;
        private bool _CancelSaveEvent;
        private ScriptItem _Script;
        private bool _loadingKeys;
        private bool _ReadAllRecords;
        private EditMappingTypes _EditTypeValue;
        private RelayCommand _EditMappingTypeCommand;
        private bool _DisplayLookupErrors;
        private bool _SelectRecordsForProcessing;
        private bool _SortBatchRecords;
        private TemplateItem _EmptyTemplateItem;
        private bool _MappingLoading;
        private bool _DataSourcesSelected;
        private bool _MappingsSelected;
        private bool _IntegrationSelected;
        private RelayCommand _LoadBasicCommand;
        private RelayCommand _ChangeSelectedScreenCommand;
        private ImportMapping _SelectedMapping;
        private ObservableCollection<ImportMapping> _TranslationMappings;
        private List<Field> _ImportFields;
        private string _InputSourceField;
        private List<string> _UpdateKeyItems;
        private string _UpdateKey;
        private ObservableCollection<ComboBoxRequiredField> _ImportSourceFields;
        private bool _OutputFieldVisible;
        private RelayCommand _AddExportMappingCommandCommand;
        private RelayCommand _AddMappingCommand;
        private bool _OpenEditTextReplacement;
        private bool _FocusInputSource;
        private bool _ColumnMappingExport;
        private bool _DefaultValueMappingExport;
        private bool _ColumnMapping;
        private bool _DefaultValueMapping;
        private AdditionalField _SelectedIntegrationData;
        private ObservableCollection<AdditionalField> _AdditionalIntegrationData;
        private RelayCommand _DeleteKeyCommand;
        private RelayCommand _EditKeyCommand;
        private RelayCommand _AddFieldCommand;
        private RelayCommand _AddLogicalMappingCommand;
        private RelayCommand _EditLogicalCommand;
        private RelayCommand _CloneLogicalCommand;
        private RelayCommand _DeleteLogicalCommand;
        private Field _OutputField;
        private string _DefaultValue;
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        private KeyValuePair<string, string> _SelectedDefaultValue;
        private ObservableCollection<ComboBoxRequiredField> _AllowedExportFields;
        private ObservableCollection<Field> _AllowedImportFields;
        private object _AdditionalSettings;
        private ObservableCollection<string> _DefaultedValues;
        private string _UniqueID;
        private DataSourceAndRelationships _MappingSource;
        private bool _ExportInsert;
        private bool _ExportUpdate;
        private bool _InsertAllowed;
        private bool _UpdateAllowed;
        private List<string> _paramaterizedFields;
        private string _customParameterGUID;
        private bool _showingCaptureAddlData;
        private bool _Loading;
        private string _LoadingMessage;
        private DataTable _SampleData;
        private RelayCommand _SelectProviderCommand;
        private DataSourceAndRelationships _DataSource;
        private IntegrationServiceItem _IntegrationType;
        private int? _DatabaseID;
        private RelayCommand _ReloadDataSourceCommand;

        /// <summary>
        /// The constructor sets _ShouldSave to true.
        /// </summary>
        private bool _ShouldSave;
        private bool _ReturnFirstRecord;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// The other notifying properties below behave the same way.
        /// </summary>
        public bool ReturnFirstRecord
        {
            get { return _ReturnFirstRecord; }
            set
            {
                _ReturnFirstRecord = value;
                OnPropertyChanged("ReturnFirstRecord");
            }
        }

        private bool _DeleteEventOnCancel;
        /// <summary>
        /// Unlike the notifying properties around them, DeleteEventOnCancel and EventID raise no
        /// PropertyChanged, so bindings won't refresh when code assigns them. The constructor
        /// starts them at false and null.
        /// </summary>
        public bool DeleteEventOnCancel
        {
            get { return _DeleteEventOnCancel; }
            set { _DeleteEventOnCancel = value; }
        }

        private int? _EventID;
        public int? EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }

        private bool _BatchSubPull;
        public bool BatchSubPull
        {
            get { return _BatchSubPull; }
            set
            {
                _BatchSubPull = value;
                OnPropertyChanged("BatchSubPull");
            }
        }

        private bool _ProceedLogic;
        /// <summary>
        /// The public name differs from its backing field _ProceedLogic. The change notification
        /// uses the public name, which is the one bindings match on.
        /// </summary>
        public bool ProceedLogicSelected
        {
            get { return _ProceedLogic; }
            set
            {
                _ProceedLogic = value;
                OnPropertyChanged("ProceedLogicSelected");
            }
        }

        private bool _LogicalMappingScreen;
        public bool LogicalMappingScreen
        {
            get { return _LogicalMappingScreen; }
            set
            {
                _LogicalMappingScreen = value;
                OnPropertyChanged("LogicalMappingScreen");
            }
        }

        private bool _DefaultsOnlySource;
        public bool DefaultsOnlySource
        {
            get { return _DefaultsOnlySource; }
            set
            {
                _DefaultsOnlySource = value;
                OnPropertyChanged("DefaultsOnlySource");
            }
        }

        private bool _BatchConstantsSelected;
        public bool BatchConstantsSelected
        {
            get { return _BatchConstantsSelected; }
            set
            {
                _BatchConstantsSelected = value;
                OnPropertyChanged("BatchConstantsSelected");
            }
        }

        /// <summary>
        /// Seeds default-value mappings only for an import integration, only when _ImportFields is
        /// loaded, and only while TranslationMappings is empty. Once any mapping exists, calling it
        /// again leaves the list untouched. A null TranslationMappings is replaced with an empty
        /// collection before the count check, so the later Add calls have a list to work on.
        /// </summary>
        public void AddBatchDefaults()
        {
            if (_ImportFields == null || this.IntegrationType == null || this.IntegrationType.IntegrationMappingType != IntegrationImportExportType.Import)
                return;

            if (this.TranslationMappings == null)
                this.TranslationMappings = new ObservableCollection<ImportMapping>();

            if (TranslationMappings.Count > 0)
                return;

            // Each case adds fixed destination paths with the value "true". A GUID not listed adds
            // nothing. AddDefaultField quietly skips any path missing from _ImportFields, so a
            // case may name fields that the current field list lacks.
            switch(this.IntegrationType.IntegrationGUID)
            {
                case "BatchRate_PkgLTL_ID_20170329":
                    AddDefaultField("->BatchDisplayedServiceTypes->DomesticExpressVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->GroundVisible", "true");
                    break;

                case "BatchTransitTimes_ID_20151104":
                    AddDefaultField("->BatchDisplayedServiceTypes->DomesticExpressFreightVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->DomesticExpressVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->GroundVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->HomeDeliveryVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->InternationalExpressFreightVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->InternationalExpressVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->LTLFreightVisible", "true");
                    AddDefaultField("->BatchDisplayedServiceTypes->SmartPostVisible", "true");
                    break;

                case "ShipAlert-EF57AE3892":
                    AddDefaultField("->Recipient->DeliveryNotification", "true");
                    break;
            }
        }

        /// <summary>
        /// Builds an ImportMapping whose Source carries only a DefaultValue, so the destination
        /// receives that constant instead of a mapped column. Nothing is added if the path is not
        /// an import field or a mapping for that destination already exists. Because GetField
        /// matched on FieldPath, the stored DestinationPath equals path, which keeps the duplicate
        /// check valid on later calls.
        /// </summary>
        private void AddDefaultField(string path, string value)
        {
            Field f = GetField(path);
            if (f != null)
            {
                if (this.TranslationMappings != null)
                {
                    if (this.TranslationMappings.Count(k => k.DestinationPath == path) < 1)
                    {
                        this.TranslationMappings.Add(new ImportMapping()
                        {
                            DestinationDescription = f.Description,
                            DestinationPath = f.FieldPath,
                            Source = new TranslationMapping()
                            {
                                DefaultValue = value
                            }
                        });
                    }
                }
            }

        }

        /// <summary>
        /// Sets required import fields for an import integration. The three shared paths are marked
        /// first and the per-GUID cases run afterwards, so a case can override them. For example,
        /// the transit-times case sets -&gt;Shipment-&gt;Packages-&gt;Weight back to false right
        /// after the shared call set it to true.
        /// </summary>
        public void AdjustDefaultFields()
        {
            if (_ImportFields == null || this.IntegrationType == null || this.IntegrationType.IntegrationMappingType != IntegrationImportExportType.Import)
                return;

            SetRequied("->Shipment->Recipient->Zip");
            SetRequied("->Shipment->Recipient->Country");
            SetRequied("->Shipment->Packages->Weight");

            switch (this.IntegrationType.IntegrationGUID)
            {
                case "BatchRate_PkgLTL_ID_20170329":
                    SetRequied("->Shipment->LTLFreight->LTLLineItems->Weight");
                    SetRequied("->Shipment->LTLFreight->LTLLineItems->Packaging");
                    SetRequied("->Shipment->LTLFreight->LTLLineItems->NumberOfPackages");
                    SetRequied("->Shipment->LTLFreight->LTLLineItems->NMFCClass");
                    SetRequied("->Shipment->LTLFreight->LTLFreightPayorRoleType");
                    SetRequied("->Shipment->LTLFreight->LTLPaymentType");
                    break;

                case "BatchRate_Simple_ID_20151104":
                    SetRequied("->Shipment->ServiceType");
                    break;

                case "BatchTransitTimes_ID_20151104":
                    SetRequied("->Shipment->Packages->Weight", false);
                    break;

                // This case clears Required on ->Company and drops ->Address3 and ->Address4 from
                // _ImportFields, so later GetField calls for those paths return null.
                case "AddressChecker-9FE4-360163C3B46D":
                    SetRequied("->Company", false);
                    RemoveField("->Address3");
                    RemoveField("->Address4");
                    break;
            }
        }

        /// <summary>
        /// Writes the flag onto the first field whose FieldPath matches exactly. required defaults
        /// to true, so passing false is how a case clears the flag. A null _ImportFields or no
        /// match does nothing.
        /// </summary>
        private void SetRequied(string fieldName, bool required = true)
        {
            if (_ImportFields != null)
            {
                if (_ImportFields.Count(k => k.FieldPath == fieldName) > 0)
                {
                    _ImportFields.First(k => k.FieldPath == fieldName).Required = required;
                }
            }
        }

        /// <summary>
        /// Removes only the first matching entry; if the list holds the same path more than once,
        /// the others stay.
        /// </summary>
        private void RemoveField(string fieldName)
        {
            if(_ImportFields != null)
            {
                if (_ImportFields.Count(k => k.FieldPath == fieldName) > 0)
                {
                    Field f = _ImportFields.First(k => k.FieldPath == fieldName);
                    _ImportFields.Remove(f);
                }
            }
        }

        /// <summary>
        /// Returns the first field with the exact path, or null when there is no match or
        /// _ImportFields is null. The Count check before First keeps First from throwing on a
        /// missing path.
        /// </summary>
        private Field GetField(string fieldName)
        {
            if (_ImportFields != null)
            {
                if (_ImportFields.Count(k => k.FieldPath == fieldName) > 0)
                {
                    return _ImportFields.First(k => k.FieldPath == fieldName);
                }
            }

            return null;
        }

        /// <summary>
        /// Writes mapped into the Required flag of the first entry in c whose FieldName equals
        /// path. A null collection or no match leaves everything unchanged. The ref parameter is
        /// read but never reassigned.
        /// </summary>
        private void SetMapped(string path, ref ObservableCollection<ComboBoxRequiredField> c, bool mapped = false)
        {
            if (c == null)
                return;

            if (c.Count(k => k.FieldName == path) > 0)
            {
                c.FirstOrDefault(k => k.FieldName == path).Required = mapped;
            }
        }

        /// <summary>
        /// Returns false whatever the view model's state.
        /// </summary>
        public bool BatchConstantsVisible { get { return false;  } }

        private List<string> GroupingIDs { get; set; }

        #endregion

        // Startup Methods / Constructor ----------------------------------------------
        #region Startup Methods / Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditMappingPopupViewModel" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="eventaggregator">The eventaggregator.</param>
        /// <param name="container">The container.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="securityRegistry">The security registry.</param>
        public EditMappingPopupViewModel(IEditMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Link Mapping", "Link User Interface", "EditIntegrationMapping", PopupWindowState.Normal)
        {
            // Sets defaults before the view is used: fields and collections first, then the file
            // options, then the event subscriptions, and the PropertyChanged handler last.
            this.LoadingMessage = "";
            this.Loading = false;
            this.Description = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Each view-model instance gets its own fresh GUID string.
            _UniqueID = Guid.NewGuid().ToString();
            initKeys();
            this.AdditionalIntegrationData = new ObservableCollection<AdditionalField>();
            this.TranslationMappings = new ObservableCollection<ImportMapping>();
            
            this.SimpleDataSource = true;
            this.AdvancedDataSource = false;
            _EditTypeValue = EditMappingTypes.None;
            this.EventID = null;
            this.DeleteEventOnCancel = false;
            _ShouldSave = true;
            this.ProceedLogicSelected = false;
            this.LogicalMappings = new ObservableCollection<LogicalMappingItem>();
            ImportSourceFields = new ObservableCollection<ComboBoxRequiredField>();
            _DisplayedOrder = new List<DisplayedColumns>();
            MappingSource = null;
            this.DataSourcesSelected = true;
            // Builds a template item named "None" with fixed negative IDs and keeps it in
            // _EmptyTemplateItem.
            _EmptyTemplateItem = new TemplateItem("", -42) { DatabaseID = -50, Name = "None" };
            this.Caption = this.Caption + "   v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            this.ImportEnabled = false;
            this.ExportEnabled = false;
            this.ExportInsert = true;
            this.ExportUpdate = false;
            this.ColumnMappingExport = true;
            this.DefaultValueMappingExport = false;
            // The two file format choices; the next line selects UTF-8 as the default.
            this.FileFormatTypes = new List<string>() { "UTF-8", "ANSI" };
            this.SelectedFileFormatType = "UTF-8";
            this.Delimiters = new List<string>();
            
            // Each delimiter entry starts with the delimiter character followed by a label, except
            // Tab, which is the bare word.
            this.Delimiters.Add(",     - Comma");
            this.Delimiters.Add(";     - Semicolon");
            this.Delimiters.Add("|     - Pipe");
            this.Delimiters.Add("~     - Tilde");
            this.Delimiters.Add("^     - Caret");
            this.Delimiters.Add("Tab");
                        
            this.Qualifiers = new List<string>();
            // The first qualifier is "NONE" padded with spaces; each of the others starts with its
            // quote character.
            this.Qualifiers.Add("NONE                ");
            this.Qualifiers.Add("'     - Single Quote");
            this.Qualifiers.Add("\"     - Double Quote");
            this.Qualifiers.Add("`     - Tick/Accent");

            this.ExcelFile = true;
            // Both lists must be filled before these indexes are read. Delimiters[0] picks the
            // comma entry and Qualifiers[1] the single-quote entry, so a new mapping starts
            // comma-delimited with single-quote qualifiers.
            this.Delimiter = Delimiters[0];
            this.Qualifier = Qualifiers[1];
            this.WorksheetNames = new ObservableCollection<string>();

            // This second assignment to AdvancedDataSource comes after the earlier false, so true
            // is the last value set during construction.
            this.AdvancedDataSource = true;

            // Publishes QuickLinksClosed with the text "Integration Wizard" while the view model
            // is being constructed.
            this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.QuickLinksClosed>().Publish("Integration Wizard");


            // From here on, each subscription routes the result of another dialog back into this
            // view model; a handler runs when its event is published through this same aggregator.
            this._EventAggregator.GetEvent<UpdateLogicalMappingEvent>().Subscribe(UploadLogicalMapping);
            this._EventAggregator.GetEvent<EditCompleteProviderSourceRelationshipsEvent>().Subscribe(this.EditProviderCompleted);
            _EventAggregator.GetEvent<CustomScriptSavedEvent>().Subscribe(SavedScript);
            //Concatenation//
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatCompleted);
            //default values//
            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(SaveDefaultValue);
            //Translation//
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);
            //Additional Data Sources//
            _EventAggregator.GetEvent<SaveAdditionalDataEvent>().Subscribe(SaveAdditionalData);
            // Selection events go to CaptureLookupData, while saves of additional data go to
            // SaveAdditionalData on the line above.
            _EventAggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Subscribe(CaptureLookupData);
            //Scripts
            _EventAggregator.GetEvent<SaveScriptEvent>().Subscribe(SaveScript);
            //Additional Fields//
            _EventAggregator.GetEvent<SaveAdditionalFieldEvent>().Subscribe(SaveField);
            //Logic Statement//
            _EventAggregator.GetEvent<SaveLogicStatement>().Subscribe(SaveLogicStatement);
            //Auto Increment//
            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Subscribe(HandleAutoIncrement);
            //remappings//
            _EventAggregator.GetEvent<RemappingCompleteEvent>().Subscribe(UpdateMappingEventHandler);
            //Type//
            _EventAggregator.GetEvent<EditMappingTypeEvent>().Subscribe(UpdateMappingType);
            //Displayed Columns//
            _EventAggregator.GetEvent<SaveSelectorOrder>().Subscribe(UpdateDisplayedOrder);

            ClearColumnAddMapping();
            this.AllowedExportFields = new ObservableCollection<ComboBoxRequiredField>();
            this.AllowedImportFields = new ObservableCollection<Field>();
            // Attached after all the assignments above, so those initial property changes never
            // reach EditMappingPopupViewModel_PropertyChanged.
            this.PropertyChanged += EditMappingPopupViewModel_PropertyChanged;
            TryDeleteTableList();
        }

        private string _loadedBasicFile = "";

        #endregion

        // Methods ---------------------------------------------------------------------
        #region Methods

        #region Batch Status Suporting
        private List<string> keys = new List<string>();

        private bool _WaitForWriteback = true;

        #endregion

        #region Custom Script

        private string _unqiueID = "";
        
        private string _CustomScript_UsingStatements = "";
        private string _CustomScript_HelperMethods = "";
        private string _CustomScript_Script = "";
        private string _CustomScript_GUID = "";

        #endregion

        #endregion

        // Properties ------------------------------------------------------------------
        #region Properties
        private bool _UpdateInsertRequired = true;

        /// <summary>
        /// Replacing the list raises PropertyChanged so that bound controls refresh. The
        /// constructor fills it with UTF-8 and ANSI.
        /// </summary>
        public List<string> FileFormatTypes
        {
            get { return _FileFormatTypes; }
            set
            {
                _FileFormatTypes = value;
                OnPropertyChanged("FileFormatTypes");
            }
        }

        /// <summary>
        /// The setter accepts any string; it does not check the value against FileFormatTypes.
        /// </summary>
        public string SelectedFileFormatType
        {
            get { return _SelectedFileFormatType; }
            set
            {
                _SelectedFileFormatType = value;
                OnPropertyChanged("SelectedFileFormatType");
            }
        }

        #endregion
    }
}
