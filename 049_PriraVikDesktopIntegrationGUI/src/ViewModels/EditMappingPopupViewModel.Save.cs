/*
 * Saves the integration mapping edited in this popup and moves data between the popup's fields and
 * the stored mapping. SaveCommand runs the import and export checks first. If they pass it saves
 * at once; otherwise it asks the user to confirm, and if the user declines it switches to the
 * first wizard screen that is still incomplete. SaveStart wraps Save, which updates an existing
 * record or inserts a new one. An insert may also create a listening wizard event with three
 * sub-items. SimpleFormat converts between the view model's file settings and a SimpleImportFile,
 * and the remaining members edit mapping types and load starting templates in the background.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.DataHelper.FileFormat;
using Microsoft.Practices.Prism.Events;
using PriraVik.DataHelper;
using PriraVik.DataHelper.Translation;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.UserSettings;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ScheduleService;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IFrameContent;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Enums;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using DataColumn = PriraVik.DataHelper.Translation.DataColumn;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using LogicItem = PriraVik.DataHelper.Translation.LogicItem;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {

        #region Declarations

        /// <summary>
        /// The command is built on first access and cached in _SaveCommand. Its can-execute
        /// predicate returns true, so the command is never disabled.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>                     {                          
                        // _ShouldSave is cleared on every save attempt, before any check runs.
                        _ShouldSave = false;
                        // Problems from the import and export checks are collected here. An empty
                        // string at the end means those checks found nothing.
                        String errorMessages = "";

                        // The required-field check applies only to imports. Its message is placed
                        // in front of anything already collected.
                        if (Mapping.MappingType == ImportExport.Import)
                        {
                            // Check for required fields with a message of what is required to be mapped.
                            String eMessage = CheckRequiredFieldsAreMapped();
                            if (!String.IsNullOrEmpty(eMessage))
                            {
                                errorMessages = eMessage + Environment.NewLine + errorMessages;
                            }
                        }

                        // The duplicate-mapping test needs the sample data's columns, so it is
                        // skipped when no sample data is loaded. For exports, the only check here
                        // is that a provider source has been chosen.
                        if (Mapping.MappingType == ImportExport.Import && SampleData != null)
                        {
                            // Check for duplicate mappings.
                            errorMessages += Models.ValidateMapping.TestMapping(Mapping.Mapping.ImportMappings, SampleData.Columns);
                        }
                        else if (Mapping.MappingType == ImportExport.Export && Mapping.ProviderSource is null)
                        {                                                       
                            errorMessages += "An export source must be selected before saving." + Environment.NewLine;
                        }

                        // Display Error message. messages are built as the user adds the mapping secondary information.
                        String message = ValidateMapping();
                        // A null or whitespace-only result from ValidateMapping counts as no
                        // problem. For example, if message is "  " and errorMessages is "",
                        // SaveStart runs with no prompt. Any other combination falls through to
                        // the confirmation dialog.
                        if (message == null || message.Trim() == "")
                        {                            
                            if (errorMessages == null || errorMessages == "")
                            {
                                SaveStart();
                                return;
                            }                           
                        }

                        // Yes is only the starting value. DoWork overwrites it with the user's
                        // answer, and the completed handler reads it after DoWork has finished.
                        DialogBoxStatus returned = DialogBoxStatus.Yes;

                        // The dialog text is built in this order: the validation message, the
                        // collected errors, then the confirmation question, each on its own line.
                        message = message + Environment.NewLine + errorMessages;
                        message = message + Environment.NewLine + "Are you sure you wish to save at this time?";

                        DialogBox db = new DialogBox { Title = "Save?", Message = message };
                        db.Buttons.Yes = true;
                        db.Buttons.No = true;

                        BackgroundWorker bw3 = new BackgroundWorker
                        {
                            WorkerReportsProgress = true,
                            WorkerSupportsCancellation = false
                        };


                        // The DialogBoxService is resolved from the container. Its result goes
                        // into the captured returned variable for the completed handler.
                        bw3.DoWork += delegate (object s, DoWorkEventArgs args)
                        {
                            var db3 = _Container.Resolve<DialogBoxService>();
                            returned = db3.Show(db);
                        };

                        // A Yes answer saves anyway. Any other answer clears QuickSearch and
                        // redirects the user to a screen that still needs input.
                        bw3.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            if (returned == DialogBoxStatus.Yes)
                            {
                                SaveStart();
                                return;
                            }

                            QuickSearch = "";


                            // The checks follow the wizard's order: description, data source, user
                            // entry items, and the mapping screen as the fallback. The first
                            // failing check sets its screen flag and returns, so only one flag is
                            // set. For example, a blank Description sends the user to
                            // WelcomeScreen whatever else is missing.
                            if (Description == null || Description.Trim() == "")
                            {
                                WelcomeScreen = true;
                                return;
                            }

                            // A simple data source is incomplete while FileName is null or blank.
                            if (SimpleDataSource)
                            {
                                if (FileName == null || FileName.Trim() == "")
                                {
                                    DataSourcesScreen = true;
                                    return;
                                }
                            }

                            if (AdvancedDataSource)
                            {
                                // An advanced source is incomplete when no provider source exists
                                // or the chosen one has no DatabaseID yet.
                                if (Mapping.ProviderSource is null
                                    || !Mapping.ProviderSource.DatabaseID.HasValue)
                                {
                                    DataSourcesScreen = true;
                                    return;
                                }
                            }
                            if (ImportEnabled)
                            {
                                // When imports are enabled, at least one AdditionalIntegrationData
                                // entry is required before the mapping screen.
                                if (AdditionalIntegrationData == null ||
                                    AdditionalIntegrationData.Count < 1)
                                {
                                    UserEntryItems = true;
                                    return;
                                }
                            }

                            // This line is reached only when every earlier check passed, so the
                            // user lands on the mapping itself.
                            MappingScreen = true;

                        };
                        // run all background tasks
                        bw3.RunWorkerAsync();
                    }, param => true);
                }

                return _SaveCommand;
            }
        }

        /// <summary>
        /// If Save throws, the remaining steps are skipped. The window stays open, no saved or
        /// reload events are published, and the user sees an error message instead.
        /// </summary>
        private void SaveStart()
        {
            try
            {

                Save();
                WindowState = PopupWindowState.Closed;
                // Both notifications go out after the window state is set to closed, each with a
                // fixed text payload.
                _EventAggregator.GetEvent<IntegrationMappingSaved>().Publish("Saved");
                _EventAggregator.GetEvent<IntegrationReloadList>().Publish("save");
            }
            catch (Exception ex)
            {

                // The error text starts with a fixed heading and is followed by every message in
                // the exception chain.
                String message = "Error saving Link profile" + Environment.NewLine;
                FormatException(ref message, ex);
                Message m = new Message
                {
                    Title = "Error",
                    MessageContents = message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);

            }
        }

        /// <summary>
        /// Walks the InnerException chain recursively and appends each message on its own line,
        /// stopping at null. For example, an outer "A" wrapping an inner "B" adds "A" and "B" as
        /// two lines.
        /// </summary>
        private void FormatException(ref String s, Exception ex)
        {
            if (ex is null)
            {
                return;
            }

            s += ex.Message + Environment.NewLine;

            FormatException(ref s, ex.InnerException);
        }

        /// <summary>
        /// The backing field _ParentID is also read by SaveEvent as the IntegrationID of the event
        /// it creates.
        /// </summary>
        public int? IntegrationParentID
        {
            get { return _ParentID; }
            set
            {
                _ParentID = value;
                OnPropertyChanged("IntegrationParentID");
            }
        }

        public String Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }


        public bool DisplayInProgressDialog
        {
            get { return _DisplayInProgressDialog; }
            set
            {
                _DisplayInProgressDialog = value;
                OnPropertyChanged("DisplayInProgressDialog");
            }
        }       

        private void Save()
        {
            // A value in _DatabaseID means the mapping is already stored, so it is updated.
            // Otherwise it is inserted and SaveEvent follows. As a result the listening event is
            // only ever created for new mappings.
            var provider = _Container.Resolve<IIntegrationMappingProvider>();
            if (_DatabaseID.HasValue)
            {
                provider.Update(Mapping);
            }
            else
            {
                provider.Insert(Mapping);
                SaveEvent();
            }

            // The batch list reload is published after both the update and the insert path.
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Saved Batch");
        }

        /// <summary>
        /// When true, SaveEvent returns without creating anything. Setting it raises no change
        /// notification.
        /// </summary>
        public bool CancelSaveEvent
        {
            get { return _CancelSaveEvent; }
            set { _CancelSaveEvent = value; }
        }

        /// <summary>
        /// The event is inserted first because every sub-item needs the id returned by that insert.
        /// The sub-items are then inserted in this order: field action, condition, integration
        /// call.
        /// </summary>
        private void SaveEvent()
        {
            if (CancelSaveEvent) return;

            // An event is created only for Link integration types processed as external
            // integrations that name a non-blank listening field. In every other case nothing is
            // added.
            if(!(IntegrationType is null)
                && IntegrationType.IntegrationMappingType == IntegrationImportExportType.Link
                && IntegrationType.ProcessType == IntegrationProcessType.ExternalIntegration
                && !(IntegrationType.ListeningFieldEventName is null)
                && IntegrationType.ListeningFieldEventName.Trim() != "")
                {                
                IIntegrationWizardEventProvider provider = _Container.Resolve<IIntegrationWizardEventProvider>();
                IIntegrationWizardEventSubItemProvider item = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                
                // The new event carries one listening item whose description names the watched
                // field and the integration it will call.
                WizardEvent newEvent = new WizardEvent
                {
                    CreateDate = DateTime.Now                                        
                };
                newEvent.Events.Add(new ListeningEventItem
                {
                    EventDescription = "Field Lost Focus: " + IntegrationType.ListeningFieldEventName +
                                       Environment.NewLine + "Run: Call Integration: " + IntegrationType.Description
                });
             
                // This requires _ParentID to have a value; on a null int? the Value property
                // throws an InvalidOperationException.
                newEvent.IntegrationID = _ParentID.Value;

                int eventid = provider.Insert(newEvent);

                // The settings type is looked up by its full name and created through Activator.
                // Its members are filled by ObjectsToFields.SetFields from the destination and
                // value pairs below.
                Type type = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");

                var fieldAction = Activator.CreateInstance(type);
                List<ImportValues> importValues = new List<ImportValues>();
                // Each ImportValues pairs a destination path in "Object->Member" form with the
                // value to write there.
                importValues.Add(new ImportValues { Destination = "Event->Description", Value = "Field Lost Cursor" });
                importValues.Add(new ImportValues { Destination = "Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
                importValues.Add(new ImportValues { Destination = "Field->FieldName", Value = IntegrationType.ListeningFieldEventName });
                ObjectsToFields.SetFields(ref fieldAction, importValues);
                // The first sub-item is the Event part. It holds the configured field-listener
                // object and uses no join.
                WizardEventSubItem newFieldAction = new WizardEventSubItem
                {
                    ItemType = SubItemType.Event,
                    EventID = eventid,
                    Name = "Field Lost Focus: " + IntegrationType.ListeningFieldEventName,
                    UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845",
                    Item = fieldAction,
                    JoinType = SubItemJoinType.None
                };
                item.Insert(newFieldAction);
                

                // The condition is a single LogicItem comparing the watched field's source column
                // NotEqual to an empty string. The event therefore fires only when the field holds
                // a value.
                List<LogicItem> condition = new List<LogicItem>();
                LogicItem lItem = new LogicItem
                {
                    Column = new DataColumn
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName = IntegrationType.ListeningFieldEventName
                    },
                    ComparisonOperator = LogicComparisons.NotEqual,
                    ComparisonValue = "",
                    JoinCondition = JoinOperation.And,
                    UniqueID = Guid.NewGuid().ToString()
                };

                condition.Add(lItem);               

                // The condition sub-item stores the whole LogicItem list as its Item under the
                // same event id.
                WizardEventSubItem conditionEventSubItem = new WizardEventSubItem
                {
                    ItemType = SubItemType.FireEventWhenCondition,
                    EventID = eventid,
                    Name = "Fire when not empty: " + IntegrationType.ListeningFieldEventName,
                    Item = condition,
                    JoinType = SubItemJoinType.None
                };

                item.Insert(conditionEventSubItem);
                


                // The call passes the watched field as DataField and identifies the target
                // integration by its IntegrationGUID.
                CallIntegrationSettings callIntegration = new CallIntegrationSettings
                {
                    DataField = IntegrationType.ListeningFieldEventName,
                    ImportGUID = IntegrationType.IntegrationGUID
                };


                WizardEventSubItem callIntegrationEventSubItem = new WizardEventSubItem
                {
                    ItemType = SubItemType.CallIntegration,
                    EventID = eventid,
                    Item = callIntegration,
                    Name = "Call Integration: " + IntegrationType.Description,
                    JoinType = SubItemJoinType.None,
                    UniqueID = Guid.NewGuid().ToString()
                };

                item.Insert(callIntegrationEventSubItem);
                
            }

        }


        /// <summary>
        /// The getter builds a SimpleImportFile from the view model's fields, and the setter
        /// spreads one back into them. A null FileName is replaced with "" first, so the later
        /// ToUpper and EndsWith calls always have a string.
        /// </summary>
        private SimpleImportFile SimpleFormat
        {
            get
            {
                if (FileName == null) FileName = "";
                SimpleImportFile item = new SimpleImportFile
                {
                    Enabled = SimpleDataSource
                };


                // When the simple source is disabled, a fixed default is returned: Excel 2007+,
                // comma delimiter, single-quote qualifier, column headers on, UTF-8. All other
                // fields are ignored.
                if (item.Enabled == false)
                {
                    item.FileType = ImportFileType.Excel; 
                    item.ExcelVersion = ExcelVersion.xls_2007Plus;
                    item.Qualifier = "\'";
                    item.WorkSheetName = "";
                    item.Delimiter = ",";
                    item.DefaultFileName = "";
                    item.ColumnHeaders = true;
                    item.TextFileFormat = "UTF-8";
                    return item;
                }


                if (ExcelFile)
                {

                    item.FileType = ImportFileType.Excel;
                    if (WorksheetName != null)
                    {
                        item.WorkSheetName = WorksheetName;
                    }
                    else
                    {
                        item.WorkSheetName = "";
                    }

                    // The Excel version is chosen by extension, ignoring case. For example,
                    // "Data.xls" gives xls9x_2003, while "DATA.XLSX" does not end with ".XLS" and
                    // gives xls_2007Plus.
                    if (FileName.ToUpper().EndsWith(".XLS"))
                    {
                        item.ExcelVersion = ExcelVersion.xls9x_2003;
                    }
                    else { item.ExcelVersion = ExcelVersion.xls_2007Plus; }

                }
                else
                {
                    // Delimited files take their text encoding from the selected format type;
                    // Excel files leave TextFileFormat unset.
                    item.FileType = ImportFileType.Delimited;
                    item.TextFileFormat = SelectedFileFormatType;

                }

                item.ColumnHeaders = ColumnHeaders;
                item.DefaultFileName = FileName;

                if (Delimiter != null && Delimiter.Length > 0)
                {
                    // The stored delimiter is the text before the first '-' of the selected entry,
                    // trimmed. For example, a selection such as ", - Comma" is stored as ",".
                    item.Delimiter = Delimiter.Split(new char[1] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                }
                else
                {
                    Delimiter = "";
                }

                // A qualifier selection of "NONE", after trimming, is stored as an empty string.
                // Other selections follow the same split-at-'-' rule, and a null or empty
                // selection also gives "".
                if (Qualifier != null && Qualifier.Trim() == "NONE")
                {
                    item.Qualifier = "";
                }
                else if (Qualifier != null && Qualifier.Length > 0)
                {
                    item.Qualifier = Qualifier.Split(new char[1] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                }
                else
                {
                    item.Qualifier = "";
                }
                return item;
            }
            // The setter maps a stored SimpleImportFile back onto the screen fields.
            set
            {
                // All data properties were null
                if (value is null)
                {
                    // No stored simple format means the advanced data source is selected, and no
                    // other field changes.
                    AdvancedDataSource = true;
                    return;
                }

                // Enabled can only switch SimpleDataSource on; a false value leaves the current
                // flag as it is.
                if (value.Enabled)
                    SimpleDataSource = true;


                // For Excel, only the file flag and worksheet name are set. Delimiter, qualifier
                // and encoding keep their current values.
                if (value.FileType == ImportFileType.Excel)
                {
                    ExcelFile = true;
                    WorksheetName = value.WorkSheetName;
                }
                else
                {
                    // Delimiter, qualifier and encoding are reset before matching, so no value
                    // from an earlier load survives when nothing in the lists matches.
                    DelimitedFile = true;
                    ExcelFile = false;
                    WorksheetName = "";

                    Delimiter = null;
                    Qualifier = null;
                    SelectedFileFormatType = "UTF-8";

                    // A stored encoding is kept only if FileFormatTypes contains it; otherwise
                    // UTF-8 remains.
                    if (!String.IsNullOrEmpty(value.TextFileFormat))
                    {
                        if (FileFormatTypes.Contains(value.TextFileFormat))
                        {
                            SelectedFileFormatType = value.TextFileFormat;
                        }
                    }

                    // The stored qualifier is matched back to a display entry by prefix. An empty
                    // stored qualifier selects the entry starting with NONE, ignoring case. The
                    // loop does not stop at the first match, so when several entries match, the
                    // last one in the list wins.
                    if (value.Qualifier != null)
                    {
                        if (value.Qualifier == "")
                        {
                            foreach (String s in Qualifiers)
                            {
                                if (s.ToUpper().StartsWith("NONE")) Qualifier = s;
                            }
                        }
                        else
                        {
                            foreach (String s in Qualifiers)
                            {
                                if (s.StartsWith(value.Qualifier)) Qualifier = s;
                            }
                        }

                    }

                    // The delimiter uses the same prefix match, and again the last matching entry
                    // is kept. For example, a stored "," selects an entry that starts with ",".
                    if (value.Delimiter != null)
                    {
                        foreach (String s in Delimiters)
                        {
                            if (s.StartsWith(value.Delimiter)) Delimiter = s;
                        }
                    }


                }

                // Column headers and file name are applied for both file types.
                ColumnHeaders = value.ColumnHeaders;
                FileName = value.DefaultFileName;
            }
        }

        

        #endregion

        #region public methods

        
        public ScriptItem Script

        {
            get { return _Script; }
            set
            {
                _Script = value;
                OnPropertyChanged("Script");
            }
        }

        public bool ReadAllRecords
        {
            get { return _ReadAllRecords; }
            set
            {
                _ReadAllRecords = value;
                OnPropertyChanged("ReadAllRecords");
            }
        }


        /// <summary>
        /// Unlike the neighbouring properties, this one raises no change notification.
        /// </summary>
        public string IntegrationUnqiueID
        {
            get { return _unqiueID; }
            set { _unqiueID = value; }
        }

        /// <summary>
        /// Finds the mapping by UniqueMappingID and does nothing if it is absent or the payload or
        /// list is null. If several share the id, the first is used. Its source settings are
        /// cleared, and it is put back at its old index, so its position in the list is kept.
        /// </summary>
        private void UpdateMappingType(EditMappingTypePayload payload)
        {
            if (payload is null) return;
            if (TranslationMappings is null) return;
            if (TranslationMappings.Count(k => k.UniqueMappingID == payload.MappingUniqueMappingID) > 0)
            {
                var item = TranslationMappings.First(k => k.UniqueMappingID == payload.MappingUniqueMappingID);
                int index = TranslationMappings.IndexOf(item);
                TranslationMappings.Remove(item);


                item.Source.ConcatenatedColumns = new Concatenations();
                item.Source.DefaultValue = "";
                item.Source.LogicItem = new LogicStatements();
                item.Source.MappedColumn = new DataColumn();
                item.Source.AutoIncrementItem = new AutoIncrementItem {Enabled = false};


                TranslationMappings.Insert(index, item);

                // The new type is stored before EditCommand runs, so it is already in place when
                // the command receives the reset item.
                _EditTypeValue = payload.NewType;
                EditCommand.Execute(item);


                // Check marks are refreshed after the change, so the field list reflects the
                // cleared source.
                UpdateCheckMarkOnMappedFields();
            }
        }

        #endregion



        /// <summary>
        /// For an ImportMapping parameter, a type-edit popup is resolved, given the mapping's
        /// UniqueMappingID, and published for display. Any other parameter is ignored.
        /// </summary>
        public ICommand EditMappingTypeCommand
        {
            get
            {
                if (_EditMappingTypeCommand == null)
                {
                    _EditMappingTypeCommand = new RelayCommand(param =>
                    {
                        if (param != null && param is ImportMapping imapping)
                        {                                                        
                            var created = _Container.Resolve<EditMappingTypePopupViewModel>();
                            created.UniqueID = imapping.UniqueMappingID;
                            // Each TranslationMappingType maps to the EditMappingTypes member of
                            // the same name, and any other value preselects None.
                            switch (imapping.Source.ColumnType)
                            {
                                case TranslationMappingType.AutoIncrement:
                                    created.SelectedType = EditMappingTypes.AutoIncrement;
                                    break;
                                case TranslationMappingType.Concatenation:
                                    created.SelectedType = EditMappingTypes.Concatenation;
                                    break;
                                case TranslationMappingType.Default:
                                    created.SelectedType = EditMappingTypes.Default;
                                    break;
                                case TranslationMappingType.Direct:
                                    created.SelectedType = EditMappingTypes.Direct;
                                    break;
                                case TranslationMappingType.Logic:
                                    created.SelectedType = EditMappingTypes.Logic;
                                    break;
                                default:
                                    created.SelectedType = EditMappingTypes.None;
                                    break;
                            }
                            

                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(created);
                        }
                    }, param => true); 
                }
                return _EditMappingTypeCommand;
            }
        }

         public bool DisplayLookupErrors
        {
            get { return _DisplayLookupErrors; }
            set
            {
                _DisplayLookupErrors = value;
                OnPropertyChanged("DisplayLookupErrors");
            }
        }


        /// <summary>
        /// Both this setter and SortBatchRecords raise SortOrSelect as well, so bindings to the
        /// combined flag refresh when either one changes.
        /// </summary>
        public bool SelectRecordsForProcessing
        {
            get { return _SelectRecordsForProcessing; }
            set
            {
                _SelectRecordsForProcessing = value;
                OnPropertyChanged("SelectRecordsForProcessing");
                OnPropertyChanged("SortOrSelect");
            }
        }

        public bool SortOrSelect => SelectRecordsForProcessing || SortBatchRecords;

        public bool SortBatchRecords
        {
            get { return _SortBatchRecords; }
            set
            {
                _SortBatchRecords = value;
                OnPropertyChanged("SortBatchRecords");
                OnPropertyChanged("SortOrSelect");
            }
        }


        /// <summary>
        /// The lookup runs in the background and collects its results in locals. The completed
        /// handler assigns them to the bound properties together. If no matching integration or
        /// enabled registered template exists, Templates becomes an empty list, templates stay
        /// disabled, and the selection is _EmptyTemplateItem.
        /// </summary>
        private void SetTemplateMapping(IntegrationChildMapping mapping)
        {
            if (mapping is null) return;
            var lku = new List<TemplateItem>();
            TemplateItem selectedTemplate = _EmptyTemplateItem;
            bool templatesEnabled = false;


            
            BackgroundWorker bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                var providers = _Container.Resolve<IIntegrationService>();

                // The integration item is found by matching its IntegrationGUID to the mapping's
                // MappingTypeGUID. The template provider is then found by the UniqueID of that
                // item's starting object.
                if (providers.IntegrationItems.Count(k => k.IntegrationGUID == mapping.MappingTypeGUID) > 0)
                {
                    var batchProvider = providers.IntegrationItems.First(k => k.IntegrationGUID == mapping.MappingTypeGUID);
                    if (batchProvider.TemplateStartingObject != null && batchProvider.TemplateStartingObject.Enabled)
                    {
                        var templates = _Container.ResolveAll<ITemplateMergeable>().ToList();
                        if (templates.Count(k => k.UniqueID == batchProvider.TemplateStartingObject.UniqueID) > 0)
                        {
                            SetLoadingMessage("Loading starting templates");
                            var template =
                                templates.First(k => k.UniqueID == batchProvider.TemplateStartingObject.UniqueID);
                            lku = template.GetObjectList;
                            TemplateTitle = template.StartingObjectName;
                            // A null or empty list disables templates but still gets the empty
                            // item, so the selector always has at least that entry.
                            if (lku is null || lku.Count < 1)
                            {
                                templatesEnabled = false;
                                if (lku is null) lku = new List<TemplateItem>();
                                lku.Insert(0, _EmptyTemplateItem);
                            }
                            else
                            {

                                templatesEnabled = true;

                                // Templates are sorted by Name, with the empty item placed first.
                                // For example, names "B" and "A" give the list empty, A, B.
                                lku = lku.OrderBy(k => k.Name).ToList();
                                lku.Insert(0, _EmptyTemplateItem);
                            }

                            // The template whose DatabaseID matches the stored
                            // StartingTemplateDatabaseID is preselected. When there is no match,
                            // the selection stays on the empty item.
                            if (mapping.Mapping != null &&
                                lku.Count(k => k.DatabaseID == mapping.Mapping.StartingTemplateDatabaseID) > 0)
                            {
                                selectedTemplate = lku.First(k => k.DatabaseID == mapping.Mapping.StartingTemplateDatabaseID);
                            }


                        }
                    }
                }
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                Templates = lku;
                SelectedTemplate = selectedTemplate;
                TemplatesEnabled = templatesEnabled;

            };

            // run all background tasks
            bw.RunWorkerAsync();
        }
    }

    
}
