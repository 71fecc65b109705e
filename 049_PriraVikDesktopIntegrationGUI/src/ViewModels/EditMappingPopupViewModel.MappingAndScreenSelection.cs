/*
 * Converts between this editor's bound properties and a stored IntegrationChildMapping, and drives
 * the step-by-step screens of the mapping popup. Reading the private Mapping property builds a new
 * mapping from the current view-model state. Assigning it clears and reloads TranslationMappings,
 * LogicalMappings and AdditionalIntegrationData, then restores the flags. Integration keys in
 * mapped columns are shown as "Description   ~   intg key:Key", and the getter strips them back to
 * the bare key. ChangeSelectedScreenCommand moves between the welcome, data source, user entry,
 * proceed logic, batch constant, mapping and logical mapping screens, and calls
 * CheckUserEntryItems before it leaves the user entry step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Integration.Business.Models;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using ScriptLanguage = PriraVik.Integration.Business.ScriptLanguage;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region Models

        /// <summary>
        /// The getter holds no cached object. Each read builds a new IntegrationChildMapping from
        /// the current field and property values and stamps it with the current time.
        /// </summary>
        private IntegrationChildMapping Mapping
        {
            get
            {


                IntegrationChildMapping im = new IntegrationChildMapping();
                im.DatabaseID = _DatabaseID;
                im.Description = Description;
                im.IntegrationParentID = IntegrationParentID; 

                im.Mapping = new IntegrationMappingTemplate();
                // ToList snapshots the collection's current members into a new list, so later adds
                // or removes in TranslationMappings do not change the list the returned mapping
                // holds.
                im.Mapping.ImportMappings = TranslationMappings.ToList();
                im.Mapping.ReadAllRecords = ReadAllRecords;

                im.MappingUniqueID = _unqiueID;
                
                im.Mapping.SecondaryPull = BatchSubPull;
                // The writeback flag is stored twice, here on the child mapping and on the
                // template below. The setter reads it back only from the template's
                // WaitForWriteBack.
                im.WaitForWriteback = WaitForWriteback;


                //lets put the properties in place
                im.Mapping.WaitForWriteBack = WaitForWriteback;
                im.Mapping.WriteBackAfterBatch = WritebackAfterBatch;
                im.Mapping.RecordSelection = SelectRecordsForProcessing;
                im.Mapping.SortBatch = SortBatchRecords;
                im.Mapping.ReturnOnlyOneRecord = ReturnFirstRecord;
                // With no template selected, StartingTemplateDatabaseID keeps whatever value a new
                // IntegrationMappingTemplate starts with.
                if (SelectedTemplate != null)
                {
                    im.Mapping.StartingTemplateDatabaseID = SelectedTemplate.DatabaseID;
                }



                im.Mapping.DisplayInProgressDialog = DisplayInProgressDialog;
                // A null LogicalMappings collection becomes an empty list, so the returned mapping
                // carries a list rather than null.
                if (LogicalMappings == null)
                {
                    im.Mapping.LogicalMappings = new List<LogicalMappingItem>();
                }
                else

                {
                    im.Mapping.LogicalMappings = LogicalMappings.ToList();
                }

                // This strips the display form that the setter builds back down to the bare
                // integration key. For example, "Customer Number   ~   intg key:CustNo" splits
                // into ["Customer Number", "CustNo"] and becomes "CustNo".
                foreach (ImportMapping m in im.Mapping.ImportMappings)
                {
                    if (m.Source.MappedColumn != null && m.Source.MappedColumn.SourceColumnName.Contains("   ~   intg key:"))
                    {
                        string[] test = m.Source.MappedColumn.SourceColumnName.Split(new string[] { "   ~   intg key:" }, StringSplitOptions.RemoveEmptyEntries);

                        // If the text before the separator is empty, RemoveEmptyEntries leaves a
                        // single element. The length check then leaves the column name as it was.
                        if (test.Length > 1)
                        {
                            m.Source.MappedColumn.SourceColumnName = test[1];
                        }

                    }
                }

                // The mapping name is the full type name of the integration's object type.
                im.MappingName = this._IntegrationType.ObjectType.FullName.ToString();
                // As with logical mappings, a null collection is saved as an empty list.
                if (AdditionalIntegrationData == null)
                {
                    im.Mapping.AdditionalDataFields = new List<AdditionalField>();
                }
                else
                {
                    im.Mapping.AdditionalDataFields = AdditionalIntegrationData.ToList();
                }
                im.DumpPostMapping = TakeADump;
                im.SimpleFileFormat = SimpleFormat;

                // An advanced data source replaces the simple file format with a new, disabled
                // one. The setter treats a disabled simple format as a provider-based source. When
                // MappingSource is null, ProviderSource and DataSourceRelationships keep their
                // defaults.
                if (AdvancedDataSource)
                {
                    im.SimpleFileFormat = new SimpleImportFile();
                    im.SimpleFileFormat.Enabled = false;
                    if (MappingSource != null)
                    {
                        im.ProviderSource = MappingSource.Provider;
                        im.DataSourceRelationships = MappingSource;
                    }

                }


                // Import and Export map directly. Any other integration type is saved as Both.
                switch (_IntegrationType.IntegrationMappingType)
                {
                    case IntegrationImportExportType.Import:
                        im.MappingType = ImportExport.Import;
                        break;
                    case IntegrationImportExportType.Export:
                        im.MappingType = ImportExport.Export;
                        // The export update type is chosen in priority order: Insert, then
                        // InsertSplit, then Update. If none of the three flags is set, UpdateType
                        // keeps its default.
                        if (ExportInsert)
                        {
                            im.UpdateType = UpdateType.Insert;
                        }
                        else if (SplitForInsert)
                        {
                            im.UpdateType = UpdateType.InsertSplit;
                            // The update key is added only when the user has picked a real column.
                            // The placeholder text "~~ Select Mapping ~~" means nothing was
                            // chosen.
                            if (_UpdateKey != "~~ Select Mapping ~~")
                            {
                                im.UpdateKeys.Add(UpdateKey);
                            }

                            im.InsertSplitValue = SplitValue;
                        }
                        else if (ExportUpdate)
                        {
                            im.UpdateType = UpdateType.Update;
                            if (_UpdateKey != "~~ Select Mapping ~~")
                            {
                                im.UpdateKeys.Add(UpdateKey);
                            }


                        }
                        break;
                    default:
                        im.MappingType = ImportExport.Both;
                        break;

                }
                // Usings are de-duplicated before they are trimmed. So "using X;\r\n" and "using
                // X;" both pass Distinct as separate entries and become identical after the loop.
                if (this.Script != null)
                {
                    im.Mapping.Script.HelperMethods = this.Script.Helper;
                    im.Mapping.Script.Language = ScriptLanguage.CSharp;
                    im.Mapping.Script.ModifyMethod = Script.Method;
                    im.Mapping.Script.Usings = Script.Usings.Distinct().ToArray();
                    for (var i = 0; i < im.Mapping.Script.Usings.Length; i++)
                    {
                        im.Mapping.Script.Usings[i] = im.Mapping.Script.Usings[i].Replace("\n", "").Replace("\r", "").Trim();
                    }
                }

                im.MappingTypeGUID = this._IntegrationType.IntegrationGUID;
                im.ModifyDate = DateTime.Now;
                im.Mapping.DataType = new MappingDataType();
                // Records the assembly-qualified name, the assembly code base and the full name of
                // the integration's object type.
                im.Mapping.DataType.Assembly = _IntegrationType.ObjectType.AssemblyQualifiedName;
                im.Mapping.DataType.CodeBasePath = _IntegrationType.ObjectType.Assembly.CodeBase;
                im.Mapping.DataType.TypeString = _IntegrationType.ObjectType.FullName;
                // The lookup-error flag is written to both the child mapping and the template. The
                // setter restores it from the template.
                im.DisplayLookupErrors = this.DisplayLookupErrors;
                im.Mapping.DisplayLookupErrors = this.DisplayLookupErrors;

                // Export logic is saved only when import is not enabled and at least one statement
                // exists. In every other case it is saved as null, and the setter turns null back
                // into an empty LogicStatements.
                if (ExportLogicStatement == null || ExportLogicStatement.Statements.Count < 1 || ImportEnabled)
                {
                    im.Mapping.ExportLogicItem = null;
                }
                else
                {
                    im.Mapping.ExportLogicItem = ExportLogicStatement;
                }

                im.Mapping.SelectedRecordsDisplayedColumns = _DisplayedOrder;
                

                // This runs after the advanced-source branch. A defaults-only mapping therefore
                // ends with a null provider and a null simple format, even if those branches set
                // them.
                im.DefaultsOnlyNoDataSource = DefaultsOnlySource;

                if (im.DefaultsOnlyNoDataSource)
                {
                    im.ProviderSource = null;
                    im.SimpleFileFormat = null;
                }
                return im;

            }
            // Loading order matters. Collections are emptied first, then flags and additional
            // fields are restored, then translation mappings are added and rewritten into display
            // form, and the template is applied last.
            set
            {
                if (TranslationMappings == null)
                {
                    TranslationMappings = new ObservableCollection<ImportMapping>();
                }
                TranslationMappings.Clear();
                if (LogicalMappings == null)
                {
                    LogicalMappings = new ObservableCollection<LogicalMappingItem>();
                }
                LogicalMappings.Clear();

                // The checks come after both collections were cleared. A rejected value still
                // leaves TranslationMappings and LogicalMappings empty.
                if (value == null) { throw new Exception("Mapping can not have a null value."); }
                if (IntegrationType == null) { throw new Exception("Mapping can not be set when the Integration Type is NULL."); }

                DefaultsOnlySource = value.DefaultsOnlyNoDataSource;

                // SimpleFormat and SimpleDataSource are replaced only when the stored mapping has
                // a simple format. Otherwise they keep their current values.
                if (value.SimpleFileFormat != null)
                {
                    SimpleFormat = value.SimpleFileFormat;
                    SimpleDataSource = value.SimpleFileFormat.Enabled;
                }



                _DatabaseID = value.DatabaseID; 

                

                // Maps the stored update type back onto the export radio flags. The first stored
                // update key, if any, becomes UpdateKey for Update and InsertSplit.
                if (value.UpdateType == UpdateType.Insert)
                {
                    ExportUpdate = false;
                    ExportInsert = true;
                }
                else if (value.UpdateType == UpdateType.Update)
                {
                    ExportUpdate = true;
                    ExportInsert = false;
                    if (value.UpdateKeys != null && value.UpdateKeys.Count > 0)
                    {
                        UpdateKey = value.UpdateKeys[0];
                    }
                }

                else if (value.UpdateType == UpdateType.InsertSplit)
                {
                    ExportUpdate = false;
                    ExportInsert = false;
                    SplitForInsert = true;
                    SplitValue = value.InsertSplitValue;
                    if (value.UpdateKeys != null && value.UpdateKeys.Count > 0)
                    {
                        UpdateKey = value.UpdateKeys[0];
                    }
                }








                WritebackAfterBatch = value.Mapping.WriteBackAfterBatch;
                // Writes the backing field directly and raises the notification itself, so the
                // public WaitForWriteback setter is not invoked during load.
                _WaitForWriteback = value.Mapping.WaitForWriteBack;
                OnPropertyChanged("WaitForWriteback");
                TakeADump = value.DumpPostMapping;



                // For a provider-based source (simple format present but disabled), finds the
                // provider whose type full name equals the stored ProviderType string and copies
                // its display name into MappingSource. If several match, the last one wins; if
                // none match, the name is unchanged.
                if (value.SimpleFileFormat != null && value.SimpleFileFormat.Enabled == false)
                {
                    var providerservice = _Container.Resolve<IDataSourceProviderService>();
                    if (providerservice != null)
                    {
                        foreach (DataSource s in providerservice.DataSourceProviders)
                        {
                            if (s.ProviderType.FullName == value.ProviderSource.ProviderType)
                            {
                                this.MappingSource.Provider.ProviderName = s.Name;
                            }
                        }
                    }

                }




                // AdditionalIntegrationData is replaced by a new collection, so fields from a
                // previously loaded mapping are dropped. Each loaded field's IntegrationKey is
                // then removed from keys while _loadingKeys is true.
                _loadingKeys = true;
                AdditionalIntegrationData = new ObservableCollection<AdditionalField>();

                if (value.Mapping.AdditionalDataFields != null && value.Mapping.AdditionalDataFields.Count != 0)
                {
                    AdditionalIntegrationData.Clear();
                    foreach (AdditionalField af in value.Mapping.AdditionalDataFields)
                    {
                        AdditionalIntegrationData.Add(af);
                        keys.Remove(af.IntegrationKey);

                    }


                }
                _loadingKeys = false;

                _loadingKeys = false;
                AddAdditionalLookupFieldsToMapping();

                // Stored-procedure sources hide the relationship view. When import is enabled,
                // they get one text field per procedure parameter. For example, parameter
                // "OrderNo" gives key "_CustomCommand_OrderNo" with description "OrderNo". A field
                // whose key already exists is not added again.
                if (value.DataSourceRelationships.Type == LookupType.PROCEDURE)
                {
                    ShowRelationships = false;
                    if (ImportEnabled)
                    {
                        foreach (string s in value.DataSourceRelationships.ParameterizedStrings.Parameters)
                        {
                            string custom = "_CustomCommand_" + s;
                            if (_AdditionalIntegrationData.Count(p => p.IntegrationKey == custom) < 1)
                            {
                                AdditionalField ff = new AdditionalField();
                                ff.IntegrationKey = custom;
                                ff.Description = s;
                                ff.FieldType = AdditionalType.Text;
                                ff.Focused = false;
                                ff.CustomCommand = true;
                                _AdditionalIntegrationData.Add(ff);
                            }
                        }
                    }
                }
                else
                {
                    ShowRelationships = true;
                }

                AddRemoveAdditionalIntegrationFields();

                // _MappingLoading is true only while the stored import mappings are added below.
                // Each Add raises TranslationMappings.CollectionChanged.
                _MappingLoading = true;

                if (value.Mapping != null)
                {
                    if (value.Mapping.ImportMappings != null)
                    {
                        foreach (ImportMapping im in value.Mapping.ImportMappings)
                        {

                            TranslationMappings.Add(im);
                        }
                    }

                    // Script usings are appended rather than replaced, so loading into a Script
                    // that already has usings keeps them. The getter's Distinct removes exact
                    // repeats on save.
                    if (Script != null)
                    {


                        Script.Helper = value.Mapping.Script.HelperMethods;
                        Script.Usings.AddRange(value.Mapping.Script.Usings);
                        Script.Method = value.Mapping.Script.ModifyMethod;



                    }
                }

                _MappingLoading = false;

                // This turns stored integration keys back into the "Description   ~   intg
                // key:Key" display form that the getter strips again. Items with no
                // Source.MappedColumn are skipped.
                foreach (ImportMapping item in TranslationMappings)
                {

                    //lets relace ai values

                    //are we replacing ai values?
                    if (item.Source.MappedColumn != null && _AdditionalIntegrationData.Count(k => k.IntegrationKey == item.Source.MappedColumn.SourceColumnName) > 0)
                    {
                        try
                        {
                            // For a field with key "CustNo" and description "Customer Number", the
                            // column name becomes "Customer Number   ~   intg key:CustNo".
                            AdditionalField fItem = _AdditionalIntegrationData.First(k => k.IntegrationKey == item.Source.MappedColumn.SourceColumnName);
                            item.Source.MappedColumn.SourceColumnName = fItem.Description + "   ~   intg key:" + fItem.IntegrationKey;
                        }
                        catch (Exception)
                        {
                            //this should never fire, but just in case!
                        }
                    }

                }

                DisplayLookupErrors = value.Mapping.DisplayLookupErrors;
                ReturnFirstRecord = value.Mapping.ReturnOnlyOneRecord;

                SortBatchRecords = value.Mapping.SortBatch;
                SelectRecordsForProcessing = value.Mapping.RecordSelection;
                _DisplayedOrder = value.Mapping.SelectedRecordsDisplayedColumns;
                ReadAllRecords = value.Mapping.ReadAllRecords;
                Description = value.Description.Trim();


                _unqiueID = value.MappingUniqueID;

                // After a load, the first additional field, if there is one, becomes the selected
                // item.
                if (AdditionalIntegrationData != null && AdditionalIntegrationData.Count > 0)
                {
                    SelectedIntegrationData = AdditionalIntegrationData[0]; 
                }


                // A null or empty stored export logic becomes a new LogicStatements, so
                // ExportLogicStatement is not null after a load. The getter turns an empty one
                // back into null.
                if (value.Mapping.ExportLogicItem == null || value.Mapping.ExportLogicItem.Statements.Count < 1)
                {
                    ExportLogicStatement = new LogicStatements();
                }
                else
                {
                    ExportLogicStatement = value.Mapping.ExportLogicItem;
                }

                // If the stored mapping has no logical mappings, the collection stays empty from
                // the clear at the start.
                if (value.Mapping.LogicalMappings != null)
                {
                    foreach (LogicalMappingItem im in value.Mapping.LogicalMappings)
                    {
                        LogicalMappings.Add(im);
                    }
                }

                DisplayInProgressDialog = value.Mapping.DisplayInProgressDialog;
                // These two calls run last, after every collection and flag above has been
                // restored.
                UpdateCheckMarkOnMappedFields();

                SetTemplateMapping(value);




            
            }

        }

        #endregion

        /// <summary>
        /// Replaces the contents of AdditionalIntegrationData with the payload's fields, in payload
        /// order. A null payload or null Fields leaves the collection untouched, and an empty
        /// Fields list empties it. The existing collection is cleared and refilled rather than
        /// replaced, unless it is null.
        /// </summary>
        private void SaveAdditionalLookupValues(SaveAdditionalDataPayload e)
        {
            if (e != null && e.Fields != null)
            {
                if (_AdditionalIntegrationData == null)
                {
                    AdditionalIntegrationData = new ObservableCollection<AdditionalField>();
                }

                AdditionalIntegrationData.Clear();
                foreach (AdditionalField ai in e.Fields)
                {
                    AdditionalIntegrationData.Add(ai);
                }
            }



        }


        


        #region Properties

        #region Boolean Properties

        /// <summary>
        /// The three tab flags are mutually exclusive. Setting one true sets the other two false,
        /// and setting any of them false clears all three. For example, MappingsSelected = true
        /// gives DataSources false, Mappings true and Integration false.
        /// </summary>
        public bool DataSourcesSelected
        {

            get
            {
                return _DataSourcesSelected;
            }
            set
            {
                if (value)
                {
                    _DataSourcesSelected = value;
                    _MappingsSelected = !value;
                    _IntegrationSelected = !value;
                }
                else if (!value)



                {
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();

            }
        }
        public bool MappingsSelected
        {

            get
            {
                return _MappingsSelected;
            }
            set
            {
                if (value)
                {
                    _DataSourcesSelected = !value;
                    _MappingsSelected = value;
                    _IntegrationSelected = !value;
                }
                else if (!value)
                {
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();

            }
        }
        public bool IntegrationSelected
        {

            get
            {
                return _IntegrationSelected;
            }
            set
            {
                if (value)
                {
                    _DataSourcesSelected = !value;
                    _MappingsSelected = !value;
                    _IntegrationSelected = value;
                }
                else if (!value)
                {
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();

            }
        }

        /// <summary>
        /// All three notifications are raised because every tab setter writes all three backing
        /// fields directly.
        /// </summary>
        private void FireSelectedControls()
        {
            OnPropertyChanged("IntegrationSelected");
            OnPropertyChanged("DataSourcesSelected");
            OnPropertyChanged("MappingsSelected");
        }

        #endregion

        #region Control Actions


        /// <summary>
        /// Created on first access and then reused. CanExecute always returns true.
        /// </summary>
        public ICommand LoadBasicCommand
        {
            get
            {
                if (_LoadBasicCommand == null)
                {

                    _LoadBasicCommand = new RelayCommand(
                        param =>
                        {
                            this.LoadBasicDataSource();
                        },
                        param => true);
                }

                return _LoadBasicCommand;
            }
        }



        /// <summary>
        /// The parameter must be a string. "NEXT" (any case, surrounding spaces ignored) moves
        /// forward, any other string moves back, and null or non-string parameters do nothing. With
        /// import enabled the forward path is Welcome, DataSources, UserEntryItems, optional
        /// BatchConstants, Mapping, LogicalMapping. With import disabled it is Welcome,
        /// DataSources, ProceedLogic, Mapping.
        /// </summary>
        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                {

                    _ChangeSelectedScreenCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                if (param is String)
                                {



                                    if (param.ToString().ToUpper().Trim() == "NEXT")
                                    {
                                        if (_WelcomeScreen)
                                        {
                                            // A blank or whitespace-only description blocks
                                            // leaving the welcome screen. The message is
                                            // published, and FocusStart ends true whatever it was
                                            // before.
                                            if (Description == null || Description.Trim() == "")
                                            {
                                                FocusStart = false;

                                                Message m = new Message();
                                                m.Title = "Description Needed";
                                                m.MessageContents = "Please populate the description field before completing the mapping process.";
                                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                                FocusStart = true;
                                            }
                                            else
                                            {
                                                DataSourcesScreen = true;
                                                WelcomeScreen = false;
                                                if (AdvancedDataSource)
                                                {
                                                    ShouldShowSources();
                                                }

                                                // A defaults-only mapping sets UserEntryItems as
                                                // well as DataSourcesScreen on the first step.
                                                if (DefaultsOnlySource)
                                                {

                                                    this.UserEntryItems = true;

                                                }
                                            }
                                        }
                                        else if (BatchConstantsSelected)
                                        {
                                            MappingScreen = true;

                                            BatchConstantsSelected = false;


                                        }
                                        else
                                        {

                                            if (DataSourcesScreen)
                                            {
                                                if (ImportEnabled)
                                                {  //go ahead and go to user mappings

                                                    UserEntryItems = true;
                                                    DataSourcesScreen = false;
                                                }
                                                else
                                                {
                                                    ProceedLogicSelected = true;
                                                    DataSourcesScreen = false;
                                                }




                                            }
                                            else if (ProceedLogicSelected)
                                            {
                                                ProceedLogicSelected = false;
                                                MappingScreen = true;
                                            }
                                            else if (UserEntryItems)
                                            {
                                                // CheckUserEntryItems(true) publishes an error
                                                // message on failure, and the screen stays where it
                                                // is.
                                                if (CheckUserEntryItems(true))
                                                {
                                                    if (BatchConstantsVisible)
                                                    {
                                                        BatchConstantsSelected = true;
                                                    }
                                                    else
                                                    {
                                                        MappingScreen = true;
                                                    }

                                                    DataSourcesScreen = false;
                                                }
                                            }
                                            else if (MappingScreen && ImportEnabled)
                                            {
                                                MappingScreen = false;
                                                LogicalMappingScreen = true;

                                            }



                                        }
                                    }
                                    else //must be back button
                                    {
                                        // Back on the welcome screen does nothing.
                                        if (!_WelcomeScreen)
                                        {

                                            if (DataSourcesScreen)
                                            {
                                                WelcomeScreen = true;
                                                DataSourcesScreen = false;
                                            }
                                            else if (BatchConstantsSelected)
                                            {
                                                // Back from batch constants goes to user entry items
                                                // when importing, otherwise to proceed logic.
                                                if (ImportEnabled)
                                                {  //go ahead and go to user mappings

                                                    UserEntryItems = true;
                                                    MappingScreen = false;
                                                }
                                                else
                                                {
                                                    ProceedLogicSelected = true;
                                                    MappingScreen = false;
                                                    ShouldShowSources();



                                                }

                                            }
                                            else if (ProceedLogicSelected)
                                            {
                                                DataSourcesScreen = true;
                                                ProceedLogicSelected = false;
                                                MappingScreen = false;

                                                ShouldShowSources();



                                            }
                                            else if (UserEntryItems)
                                            {
                                                DataSourcesScreen = true;
                                                MappingScreen = false;

                                                if (AdvancedDataSource)
                                                {
                                                    ShouldShowSources();

                                                }
                                                // A defaults-only mapping sets WelcomeScreen as well
                                                // as DataSourcesScreen when going back from user
                                                // entry items.
                                                if (DefaultsOnlySource)
                                                {
                                                    WelcomeScreen = true;

                                                }
                                            }
                                            else if (MappingScreen)
                                            {


                                                // Back from the mapping screen goes to batch
                                                // constants when they are visible, otherwise to user
                                                // entry items for import or proceed logic for
                                                // export.
                                                if (BatchConstantsVisible)
                                                {
                                                    BatchConstantsSelected = true;
                                                }
                                                else if (ImportEnabled)
                                                {  //go ahead and go to user mappings

                                                    UserEntryItems = true;
                                                    MappingScreen = false;
                                                }
                                                else
                                                {

                                                    ProceedLogicSelected = true;
                                                    MappingScreen = false;
                                                    ShouldShowSources();

                                                }



                                            }
                                            else if (LogicalMappingScreen)
                                            {
                                                LogicalMappingScreen = false; 
                                                MappingScreen = true;
                                            }
                                        }


                                    }




                                }
                            }





                        },
                        param => true);
                }

                return _ChangeSelectedScreenCommand;
            }
        }

        /// <summary>
        /// Stored-procedure and defaults-only sources pass without checks. Otherwise, each
        /// lookup-key field still on "~~ Select Mapping ~~" is listed and fails the check. For
        /// example, unmapped "Order No" and "Customer" give a message naming both. A non-batch
        /// mapping without ReadAllRecords also fails when it has no user entry fields.
        /// </summary>
        private bool CheckUserEntryItems(bool show = false)
        {

            //no need to check if the datasource relationship is a stored prcedure, there is just one field for a stored procedure
            if (MappingSource != null && MappingSource.Type == LookupType.PROCEDURE)
            {
                return true;
            }

            if (DefaultsOnlySource)
            {
                return true; //if we're just using defaults, no need to check user items as we don't have any!
            }


            bool Valid = true;
            string MessageContent = "";

            if (AdditionalIntegrationData != null)
            {

                foreach (AdditionalField s in AdditionalIntegrationData.Where(k => k.IntegrationLookupKey == true))
                {
                    if (s.DataColumnMapping == "~~ Select Mapping ~~")
                    {
                        MessageContent = MessageContent + s.Description + Environment.NewLine;
                        Valid = false;
                    }
                }

                if (MessageContent.Length > 0)
                {
                    MessageContent = "The following field(s) must be mapped to fields in your database:" + Environment.NewLine + MessageContent + Environment.NewLine;
                }

                if (!Batch && !ReadAllRecords && AdditionalIntegrationData.Count < 1)
                {
                    MessageContent = MessageContent + "You must add at least one user entry field to query the databases.  You may add a new field by clicking the `Add Custom Field` button." + Environment.NewLine;
                    Valid = false;
                }
                else if (Batch && !ReadAllRecords && IntegrationType.BatchMergeable != null && IntegrationType.BatchMergeable.Enabled && IntegrationType.IntegrationMappingType == IntegrationImportExportType.Import)
                {//if we do not have the product number added it will be blank!


                    MessageContent = MessageContent + "You have not created a user entry field to map the initial imported item into the secondary database pull.  To correct this error please select the `User Entry Items` tab and press the `Add Custom Field` button.\n\n";

                }


            }
            else
            {
                // When the collection is null, only text is appended and Valid stays true, so no
                // message is shown and the method returns true.
                MessageContent = MessageContent + "Additional Integration Data collection is null.  This is a critical error and needs development support." + Environment.NewLine;
            }



            // The non-short-circuit & evaluates both operands. With bool values the result is the
            // same as &&.
            if (!Valid & show)
            {
                //show our message!
                Message m = new Message();
                m.Title = "User Entry Item Error";
                m.MessageContents = MessageContent;
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);

            }

            return Valid;





        }

        #endregion

        #endregion

        #region Mapping Properties

        public ImportMapping SelectedMapping
        {
            get
            {
                return _SelectedMapping;
            }
            set
            {
                _SelectedMapping = value;
                OnPropertyChanged("SelectedMapping");
            }
        }

        /// <summary>
        /// The CollectionChanged handler is moved from the old collection to the new one, so only
        /// the current collection reports changes. The value must be non-null because the handler
        /// is attached to it unconditionally.
        /// </summary>
        public ObservableCollection<ImportMapping> TranslationMappings
        {
            get { return _TranslationMappings; }
            set
            {
                if (_TranslationMappings != null)
                {
                    _TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }
                _TranslationMappings = value;
                OnPropertyChanged("TranslationMappings");


                _TranslationMappings.CollectionChanged += _TranslationMappings_CollectionChanged;
            }
        }


        #endregion

        #region Raise Automation

        /// <summary>
        /// Payloads for other script IDs are ignored. A matching payload overwrites the helper
        /// methods, script body and using statements together.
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
        #endregion

        #region Additional Integration Values

        public string InputSourceField
        {
            get { return _InputSourceField; }
            set
            {
                _InputSourceField = value;
                OnPropertyChanged("InputSourceField");
            }
        }

        /// <summary>
        /// The getter compares the backing field against "~~ Select Mapping ~~" to decide whether
        /// this key is saved.
        /// </summary>
        public string UpdateKey
        {
            get { return _UpdateKey; }
            set
            {
                _UpdateKey = value;
                OnPropertyChanged("UpdateKey");
            }
        }





        public List<string> UpdateKeyItems
        {
            get { return _UpdateKeyItems; }
            set
            {
                _UpdateKeyItems = value;
                OnPropertyChanged("UpdateKeyItems");
            }
        }


        /// <summary>
        /// As with TranslationMappings, the handler moves to the new collection, and the value must
        /// be non-null.
        /// </summary>
        public ObservableCollection<ComboBoxRequiredField> ImportSourceFields
        {
            get { return _ImportSourceFields; }
            set
            {
                if (_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged;
                }
                _ImportSourceFields = value;
                _ImportSourceFields.CollectionChanged += _ImportSourceFields_CollectionChanged;

                OnPropertyChanged("ImportSourceFields");

            }
        }

        /// <summary>
        /// Re-raises the ImportSourceFields notification whenever items are added, removed or
        /// replaced, so bindings to the property refresh on collection edits as well as on
        /// reassignment.
        /// </summary>
        private void _ImportSourceFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ImportSourceFields");
        }

        public bool OutputFieldVisible
        {
            get
            {
                return _OutputFieldVisible;
            }
            set
            {
                _OutputFieldVisible = value;
                OnPropertyChanged("OutputFieldVisible");
            }
        }

        #endregion
    }
}
