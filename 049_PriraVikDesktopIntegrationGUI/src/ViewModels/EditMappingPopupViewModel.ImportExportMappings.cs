/*
 * Handles the mapping popup's file round trips and several smaller editors. Translation mappings
 * are written to and read from XML files, logical mappings go through a backup service resolved
 * from the container, and worksheet names are reloaded whenever a source file name is set. Edits
 * arrive as event-aggregator payloads (logic statements, auto-increment settings, scripts,
 * selector order) and are written into entries of TranslationMappings, sometimes by removing and
 * re-adding entries so the collection raises change notifications. After such edits,
 * UpdateCheckMarkOnMappedFields recomputes which source or export fields are flagged as used.
 * Dispose detaches the aggregator subscriptions and collection-changed handlers by the same
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Integration.GUI.Controls;
using System.Data;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.DataHelper.ImportSource;
using PriraVik.Desktop.Integration.GUI.DataBinding;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using System.Xml;
using System.Xml.Serialization; 
using Microsoft.Practices.Prism.Commands; 
using Unity;
using Microsoft.Win32;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Enumeration;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure.CommandLinks;
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Integration.Business.Models;
using ExcelVersion = PriraVik.DataHelper.ImportSource.ExcelVersion;
using ImportExport = PriraVik.Client.Infrastructure.Events.ImportExport;
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// EditMappingViewModel
    /// </summary>
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel, IDisposable
    {
        /// <summary>
        /// Chooses the field list to mark: AllowedExportFields in export mode, otherwise
        /// ImportSourceFields. It gathers the names used by the current mappings on a worker task,
        /// then on the UI dispatcher sets each field's Required flag to whether its name was
        /// gathered. In export mode a mapping counts by its DestinationDescription; in import mode
        /// it counts by every source column it reads.
        /// </summary>
        private void UpdateCheckMarkOnMappedFields()
        {
            ObservableCollection<ComboBoxRequiredField> Fields = this.ImportSourceFields;
            if (this.ExportEnabled)
            {
                Fields = this.AllowedExportFields;
            }
            // Returns without touching any flag when the chosen list is null or empty, or when
            // there are no mappings; with zero import source fields, existing Required flags stay
            // as they were.
            if (Fields == null || Fields.Count < 1 || this.TranslationMappings == null) return;

            // Filled on the worker task and read only in the continuation, which starts after the
            // task has finished, so writer and reader do not overlap.
            List<string> MappedFieldNames = new List<string>();
            System.Threading.Tasks.Task.Run(() =>
            {
                foreach (var tm in TranslationMappings)
                {
                    try
                    {
                        if (tm.Source != null)
                        {
                            // Export fields are matched against where a mapping writes, so the
                            // destination description is the key here.
                            if (this.ExportEnabled)
                            {
                               
                                if (!MappedFieldNames.Contains(tm.DestinationDescription))
                                    MappedFieldNames.Add(tm.DestinationDescription);
                            }
                            else
                            {
                                // Mapping types not listed in this switch add no names, so their
                                // fields stay unmarked.
                                switch(tm.Source.ColumnType)
                                {
                                         // A concatenation reads several columns, and each one is
                                         // recorded by its Name; a missing column list adds
                                         // nothing.
                                         case TranslationMappingType.Concatenation:
                                        if (tm.Source.ConcatenatedColumns != null && tm.Source.ConcatenatedColumns.Items != null)
                                        {
                                            foreach (var ci in tm.Source.ConcatenatedColumns.Items)
                                            {
                                                if (!MappedFieldNames.Contains(ci.Name))
                                                    MappedFieldNames.Add(ci.Name);
                                            }
                                        }
                                        break;
                                    case PriraVik.DataHelper.Translation.TranslationMappingType.Direct:
                                        // A direct mapping contributes its single source column
                                        // name, skipped when any link of the chain is null or the
                                        // name is already present.
                                        if (tm.Source != null && tm.Source.MappedColumn != null && tm.Source.MappedColumn.SourceColumnName != null && !MappedFieldNames.Contains(tm.Source.MappedColumn.SourceColumnName))
                                            MappedFieldNames.Add(tm.Source.MappedColumn.SourceColumnName);
                                        break;
                                    case PriraVik.DataHelper.Translation.TranslationMappingType.Logic:
                                        // Every column referenced by any item of any logic
                                        // statement counts as mapped; statements whose Items is
                                        // null are skipped.
                                        if (tm.Source != null && tm.Source.LogicItem != null && tm.Source.LogicItem.Statements != null)
                                        {
                                            foreach (var ls in tm.Source.LogicItem.Statements)
                                            {
                                                if (ls.Items != null)
                                                {
                                                    foreach (var li in ls.Items)
                                                    {
                                                        if (!MappedFieldNames.Contains(li.Column.SourceColumnName))
                                                            MappedFieldNames.Add(li.Column.SourceColumnName);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string s = ex.Message;
                    }
                }
            }).ContinueWith(antedecent =>
            {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
               {
                   // Fields is the list chosen at the top of the method, captured by the closure,
                   // even if ExportEnabled has changed since.
                   foreach (var f in Fields)
                   {
                       // Required is reassigned for every field, so fields no longer used lose the
                       // mark; for example, gathered names {A, C} against fields A, B, C give
                       // true, false, true.
                       f.Required = MappedFieldNames.Contains(f.FieldName);
                   }
                   
                   // Both list properties are raised whichever one was updated, so listeners of
                   // either are refreshed.
                   base.OnPropertyChanged("AllowedExportFields");
                   base.OnPropertyChanged("ImportSourceFields");
               }));
            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);  
        }

        /// <summary>
        /// Detaches each aggregator subscription and collection-changed handler using the same
        /// delegates, so the aggregator and collections stop calling into this instance. Any
        /// exception raised while detaching is swallowed, so Dispose does not surface errors to its
        /// caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this._EventAggregator.GetEvent<UpdateLogicalMappingEvent>().Unsubscribe(UploadLogicalMapping);
                this._EventAggregator.GetEvent<EditCompleteProviderSourceRelationshipsEvent>().Unsubscribe(EditProviderCompleted);
                this._EventAggregator.GetEvent<CustomScriptSavedEvent>().Unsubscribe(SavedScript);
                this._EventAggregator.GetEvent<SaveDataConcatenationEvent>().Unsubscribe(ConcatCompleted);
                this._EventAggregator.GetEvent<SaveDefaultValueEvent>().Unsubscribe(SaveDefaultValue); 
                this._EventAggregator.GetEvent<SaveDataTranslationEvent>().Unsubscribe(SaveTranslation);
                this._EventAggregator.GetEvent<SaveAdditionalDataEvent>().Unsubscribe(SaveAdditionalData);
                this._EventAggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Unsubscribe(CaptureLookupData);
                this._EventAggregator.GetEvent<SaveScriptEvent>().Unsubscribe(SaveScript);
                this._EventAggregator.GetEvent<SaveAdditionalFieldEvent>().Unsubscribe(SaveField);
                this._EventAggregator.GetEvent<SaveLogicStatement>().Unsubscribe(this.SaveLogicStatement);
                this._EventAggregator.GetEvent<SaveAutoIncrementEvent>().Unsubscribe(HandleAutoIncrement);
                this._EventAggregator.GetEvent<RemappingCompleteEvent>().Unsubscribe(this.UpdateMappingEventHandler);
                this._EventAggregator.GetEvent<EditMappingTypeEvent>().Unsubscribe(this.UpdateMappingType);
                this._EventAggregator.GetEvent<SaveSelectorOrder>().Unsubscribe(this.UpdateDisplayedOrder);
                this.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(EditMappingPopupViewModel_PropertyChanged);
                // Each backing collection is checked for null first, since a handler can only be
                // removed from a collection that exists.
                if (this._TranslationMappings != null)
                    this._TranslationMappings.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this._TranslationMappings_CollectionChanged);
                if (this._ImportSourceFields != null)
                    this._ImportSourceFields.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this._ImportSourceFields_CollectionChanged);
                if (this._AdditionalIntegrationData != null)
                    this._AdditionalIntegrationData.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this._AdditionalIntegrationData_CollectionChanged);
                if (this._AllowedExportFields != null)
                    this._AllowedExportFields.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this._AllowedExportFields_CollectionChanged);
                if (this._AllowedImportFields != null)
                    this._AllowedImportFields.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this._AllowedImportFields_CollectionChanged);
                
            }
            catch (Exception)
            {
            }
        }

        #region Import and Export Mapping
       
        /// <summary>
        /// The command parameter is an object array of file name, overwrite flag and status job
        /// GUID, in that order; any other parameter (the view's "overwrite" or "append") lets the
        /// user choose the files first (ImportMappingFiles).
        /// </summary>
        public ICommand ImportMappingsCommand
        {
            // The command is built on the first read and cached, so later reads return the same
            // instance.
            get
            {
                if (_ImportMappingsCommand == null)
                {
                    // The object[] is cast by position, so a wrong element type throws
                    // InvalidCastException and fewer than three elements throws
                    // IndexOutOfRangeException. For example, { path, true, jobId } imports path
                    // with overwrite on under status job jobId.
                    _ImportMappingsCommand = new RelayCommand(
                        (param) => { if (!(param is object[])) this.ImportMappingFiles(param); else
                        this.ImportMappings((string)((object[])param)[0], (bool)((object[])param)[1], (string)((object[])param)[2]); },
                        param => true);
                }
                return _ImportMappingsCommand;
            }
        }

        /// <summary>
        /// Reads a list of ImportMapping from an XML file on the calling thread. On the UI
        /// dispatcher, it then matches each entry to _ImportFields by FieldPath, fills in the
        /// destination description and type from the matched field, and adds the entry to
        /// TranslationMappings. Entries without a matching field are reported and skipped, and all
        /// progress is published as status messages under the given job GUID.
        /// </summary>
        private void ImportMappings(string fileName, bool overwrite, string guid)
        {  
            // A file whose name lacks the export ending is rejected before it is opened; EndsWith
            // here uses a case-sensitive, culture-based comparison.
            if (!fileName.EndsWith(linkExportMappingEnding))
            {
                throw new Exception("Import file does not end with `" + linkExportMappingEnding + "` and can not be imported.");
            }
            List<ImportMapping> items = new List<ImportMapping>();
            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Reading XML file" });
            using (var sr = new StreamReader(fileName))
            using (var reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // The expected root is a List<ImportMapping>; a file with any other root fails in
                // Deserialize, and that exception reaches this method's caller.
                XmlSerializer xml = new XmlSerializer(items.GetType());
                items = (List<ImportMapping>)xml.Deserialize(reader);
            }
            // Everything below runs later on the UI thread, so exceptions thrown inside it, such
            // as the missing-field check, go to the dispatcher rather than to the caller of
            // ImportMappings.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {

                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Loading " + items.Count.ToString() + " mappings" });
                    List<PriraVik.DataHelper.ImportTemplate.Field> intType = _ImportFields;
                    // Without destination fields nothing can be matched, so the whole load stops
                    // here.
                    if (intType == null)
                    {
                        throw new Exception("Invalid IntegrationType");
                    }
                    // With overwrite the current mappings are emptied first; without it, imported
                    // entries are appended to the existing ones.
                    if (overwrite)
                    {
                        TranslationMappings.Clear();
                    }
                    foreach (ImportMapping im in items)
                    {
                        // Matching takes the first field whose FieldPath equals DestinationPath
                        // exactly; an entry with no match takes the else branch.
                        PriraVik.DataHelper.ImportTemplate.Field field = intType.FirstOrDefault(f => f.FieldPath == im.DestinationPath);
                        if (field != null)
                        {
                            try
                            {
                                // Contains decides by ImportMapping's equality, so an entry equal
                                // to an existing mapping is not added a second time.
                                if (!TranslationMappings.Contains(im))
                                {
                                    // mapping is the same object as im. Description and type name
                                    // are overwritten from the current template field, so the
                                    // values stored in the file are replaced.
                                    ImportMapping mapping = im;
                                    mapping.DestinationDescription = field.Description; mapping.DestinationTypeString = field.FieldType.AssemblyQualifiedName;
                                    TranslationMappings.Add(mapping);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing add is reported under the job and the loop continues
                                // with the next entry.
                                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Error loading mapping: " + im.Source.MappedColumn.SourceColumnName  + " --> "+  im.DestinationPath + "' " + ex.Message });
                            }
                            // Published after the try block, whether the entry was added, failed
                            // or was skipped as a duplicate.
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Loading mapping from " + im.Source.MappedColumn.SourceColumnName + " to " + im.DestinationPath });
                        }
                        else
                        {
                            // Three messages explain a skip: which mapping was dropped, which
                            // target was missing, and what to check before retrying.
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Skipping mapping from the source file `" + im.Source.MappedColumn.SourceColumnName + "` to the target `" + im.DestinationPath });
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Cannot find the target field `" + im.DestinationPath + "`" });
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Please ensure that object integrations are ordered properly prior to mapping and the ERP module is on same verison." });
                        }
                    }
                    // Queued last in the same dispatcher action, so it follows every per-entry
                    // message.
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = guid, Message = "Import Completed."});
                }));
        }

        /// <summary>
        /// Saves through SaveMappings and reports the outcome with a DisplayMessageEvent. An empty
        /// path means the dialog was cancelled, and then nothing is shown; any exception becomes an
        /// error message instead of propagating.
        /// </summary>
        public ICommand ExportMappingsCommand
        {
            get
            {
                if (_ExportMappingsCommand == null)
                {
                    _ExportMappingsCommand = new RelayCommand(
                        param =>
                            {
                                try
                                {
                                    var s = this.SaveMappings();
                                    if (s.Length > 0)
                                    {
                                        var m = new Message
                                                    {
                                                        Title = "Export complete",
                                                        MessageContents = " Export complete.  Mapping saved to file `" + s + "`"
                                                    };
                                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    var m = new Message
                                                {
                                                    Title = "Error",
                                                    MessageContents = "Error exporting mappings: " + ex.Message
                                                };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                }
                            },
                        param => true);
                }
                return _ExportMappingsCommand;
            }
        }

        /// <summary>
        /// Hands a LogicalMappingItem parameter to the backup service, which is resolved from the
        /// container on each execution; any other parameter, including null, does nothing.
        /// </summary>
        public ICommand ExportLogicalMappingCommand
        {
            get
            {
                if (_ExportLogicalMappingCommand == null)
                {
                    _ExportLogicalMappingCommand = new RelayCommand(
                        param =>
                            {
                                if (param != null && param is LogicalMappingItem)
                                {
                                    LogicalMappingItem li = (LogicalMappingItem)param;
                                    ILogicalMappingBackup backup = _Container.Resolve<ILogicalMappingBackup>();
                                    backup.Backup(li);
                                }
                            },
                        param => true);
                }
                return _ExportLogicalMappingCommand;
            }
        }
        /// <summary>
        /// Asks the backup service to restore an item and adds it to LogicalMappings under a fresh
        /// GUID, so it does not reuse the ID stored with it. A null result or any exception leaves
        /// the list unchanged.
        /// </summary>
        public ICommand ImportLogicalMappingCommand 
        {
            get
            {
                if (_ImportLogicalMappingCommand == null)
                {
                    _ImportLogicalMappingCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ILogicalMappingBackup backup = _Container.Resolve<ILogicalMappingBackup>();
                                var li = backup.Restore();
                                if (li != null)
                                {
                                    li.UniqueID = Guid.NewGuid().ToString();
                                    LogicalMappings.Add(li);
                                }
                            }
                            catch (Exception) { }
                        },
                        param => true);
                }
                return _ImportLogicalMappingCommand;
            }
        }
        /// <summary>
        /// Shows a save dialog and writes TranslationMappings as XML to a path built from the
        /// chosen name. Returns that path, or an empty string when the dialog is cancelled or
        /// yields no name.
        /// </summary>
        private string SaveMappings()
        {
            string fileName = "";
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "Link Mappings (*.fdb)|*.fdb";
            if (sfd.ShowDialog() == true)
            {
                fileName = sfd.FileName;
                if (string.IsNullOrEmpty(fileName)) return "";


                // The chosen extension is dropped and today's date plus the export ending is
                // appended; for example, dir\orders.fdb becomes dir\orders_ followed by the
                // yyyyMMdd date and the ending.
                fileName = Path.GetFileNameWithoutExtension(fileName);
                fileName = Path.GetDirectoryName(sfd.FileName) + "\\" + fileName + "_" + DateTime.Now.ToString("yyyyMMdd") + linkExportMappingEnding;
                // An export made earlier the same day produces the same name, and that file is
                // deleted so the new one replaces it.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                // Serialized as a List, which is the root type ImportMappings reads back.
                var list = TranslationMappings.ToList();
                using (var sw = new StreamWriter(fileName))
                {
                    XmlSerializer xml = new XmlSerializer(list.GetType());
                    xml.Serialize(sw, list);
                }
            }
            return fileName;
        }

        /// <summary>
        /// Deletes .cfg files, with the extension compared case-insensitively through ToUpper. It
        /// clears files lying directly in the ODBC provider settings folder and in each immediate
        /// subfolder of the provider settings folder. Files directly in ProviderSettings itself and
        /// in deeper folders are not touched, and a file that cannot be deleted is left in place.
        /// </summary>
        private void TryDeleteTableList()
        {
            // delete files in pathfiles ODBCProviderSettings
            string settingsPath = Paths.SettingsPath + "\\ODBCProviderSettings\\";
            if (Directory.Exists(settingsPath))
            {
                foreach (string fileName in Directory.GetFiles(settingsPath))
                {
                    if (fileName.ToUpper().EndsWith(".CFG"))
                    {
                        this.TryDeleteFile(fileName);
                    }
                }
            }

            // delete all *.cfg files under providersettings
            string providerSettingsPath = Paths.SettingsPath + "\\ProviderSettings\\";
            if (Directory.Exists(providerSettingsPath))
            {
                foreach (string subdir in Directory.GetDirectories(providerSettingsPath))
                {
                    foreach (string fileName in Directory.GetFiles(subdir))
                    {
                        if (fileName.ToUpper().EndsWith(".CFG"))
                        {
                            this.TryDeleteFile(fileName);
                        }
                    }
                }
            }

           
        }

        /// <summary>
        /// Deletes the file if it exists and swallows any failure, so callers looping over many
        /// files are not stopped by one error.
        /// </summary>
        private void TryDeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
             catch (Exception)
            {
            }
        }
        #endregion


        /// <summary>
        /// Stores the column order from a SaveSelectorOrder payload; EditSelectorOrderCommand
        /// passes it to the order popup the next time it opens. A null payload keeps the current
        /// order.
        /// </summary>
        private void UpdateDisplayedOrder(SaveSelectorOrderPayload p)
        {
            if (p != null)
            {
                this._DisplayedOrder = p.Columns;
            }
        }

        /// <summary>
        /// Refuses with a message until import source fields exist. Otherwise it resolves the order
        /// popup view model, seeds it with the stored order and the current import mappings, and
        /// publishes it to be opened.
        /// </summary>
        public ICommand EditSelectorOrderCommand
        {
            get
            {
                if (this._EditSaveCommand == null)
                {
                    this._EditSaveCommand = new RelayCommand(
                    param =>
                    {
                        if (ImportSourceFields == null || ImportSourceFields.Count < 1)
                        {
                            var commands = _Container.Resolve<IApplicationCommands>();
                            commands.DisplayMessage("Error", "You must create your import mappings prior to selecting the column display order.");
                            return;
                        }
                        ModifySelectedRecordOrderPopupViewModel p = _Container.Resolve<ModifySelectedRecordOrderPopupViewModel>();
                        p.DisplayedItems = this._DisplayedOrder;
                        p.Mappings = Mapping.Mapping.ImportMappings;
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);   
                    },
                    param => true);
                }
                return this._EditSaveCommand;
            }
        }

        /// <summary>
        /// Moves the selected additional field one place up when the parameter is "UP" (any case,
        /// surrounding spaces ignored) and one place down otherwise, by removing it and reinserting
        /// it at the adjusted index. The index is clamped: with three items and the last one (index
        /// 2) selected, Count is 2 after removal, so moving down leaves i at 2 and the item stays
        /// last; moving up from index 0 stays at 0.
        /// </summary>
        public ICommand UserEntryPositionCommand
        {
            get
            {
                if (this._UserEntryPositionCommand == null)
                {
                    this._UserEntryPositionCommand = new RelayCommand(
                    param =>
                    {
                        // Does nothing when there is no selection or the selection is not in the
                        // list, because IndexOf would otherwise return -1.
                        if (_SelectedIntegrationData == null || !AdditionalIntegrationData.Contains(_SelectedIntegrationData)) return;
                        int i = AdditionalIntegrationData.IndexOf(_SelectedIntegrationData);
                        AdditionalField o = _SelectedIntegrationData;
                        // Selection is cleared before the item is removed and set again after
                        // Insert, so SelectedIntegrationData refers to o once it is back in the
                        // list.
                        SelectedIntegrationData = null;
                        AdditionalIntegrationData.Remove(o);
                        if (param != null && param.ToString().ToUpper().Trim() == "UP")
                        {
                            if (i > 0) i--;
                        }
                        else
                        {
                            if (i < AdditionalIntegrationData.Count) i++;
                        }
                        AdditionalIntegrationData.Insert(i, o);
                        SelectedIntegrationData = o;
                    },
                    param => true);
                }
                return this._UserEntryPositionCommand;
            }
        }

        /// <summary>
        /// Copies helper, method and usings into the existing _Script object instead of replacing
        /// it; a null payload or a null script changes nothing.
        /// </summary>
        private void SaveScript(SaveScriptPayload payload)
        {
            if (payload != null && payload.Script != null)
            {
            _Script.Helper = payload.Script.Helper;
            _Script.Method = payload.Script.Method;
            _Script.Usings = payload.Script.Usings; 
            }
        }

        /// <summary>
        /// Setting either search text reruns UpdateImportFields immediately, even when the value is
        /// unchanged.
        /// </summary>
        public string QuickSearch
        {
            get { return this._QuickSearch; }
            set 
            { 
                this._QuickSearch = value;
                base.OnPropertyChanged("QuickSearch");
                UpdateImportFields();
            }
        }
        public string QuickSearch1
        {
            get
            {
                return this._QuickSearch1;
            }
            set
            {
                this._QuickSearch1 = value;
                base.OnPropertyChanged("QuickSearch1");
                UpdateImportFields();
            }
        }

        public string Delimiter
        {
            get 
            {
                return this._Delimiter; 
            }
            set 
            { 
                this._Delimiter = value;
                base.OnPropertyChanged("Delimiter");
            }
        }

        public string Qualifier
        {
            get 
            {
                return this._Qualifier; 
            }
            set
            {
                this._Qualifier = value;
                base.OnPropertyChanged("Qualifier");
            }
        }

        public bool ColumnHeaders
        {
            get 
            {
                return this._ColumnHeaders; 
            }
            set
            {
                this._ColumnHeaders = value;
                base.OnPropertyChanged("ColumnHeaders");
            }
        }

        /// <summary>
        /// A non-blank name reloads the worksheet list; a null or blank name only raises the
        /// property change.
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
                base.OnPropertyChanged("FileName");
                if (FileName != null && FileName.Trim() != "")
                {
                    this.LoadWorkbooks();
                }
            }
        }

        /// <summary>
        /// Only an existing file whose extension is .XLSX (any case) counts as the newer format.
        /// Any other extension, a blank name or a missing file falls back to the older format.
        /// </summary>
        private ExcelVersion FileVersion
        {
            get
            {
                ExcelVersion ret = ExcelVersion.xls9x_2003;
                if (this._FileName != null && this._FileName.Trim() != "" && System.IO.File.Exists(this._FileName))
                {
                    if (System.IO.Path.GetExtension(this._FileName).ToUpper() == ".XLSX")
                    {
                        ret = ExcelVersion.xls_2007Plus;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Also raises ExportLogicText, because that text is computed from this statement.
        /// </summary>
        public LogicStatements ExportLogicStatement
        {
            get
            {
                return this._ExportLogicStatement;
            }
            set
            {
                this._ExportLogicStatement = value;
                this.OnPropertyChanged("ExportLogicStatement");
                this.OnPropertyChanged("ExportLogicText");
            }
        }

        public ObservableCollection<LogicalMappingItem> LogicalMappings
        {
            get
            {
                return this._LogicalMappings;
            }
            set
            {
                this._LogicalMappings = value;
                this.OnPropertyChanged("LogicalMappings");
            }
        }
        /// <summary>
        /// Shows a fixed notice when there are no statements. Otherwise it shows the statement text
        /// with two literal default-return fragments replaced by run and do-not-run labels; text
        /// that lacks those exact fragments is shown as it is.
        /// </summary>
        public string ExportLogicText
        {
            get
            {
                if (this.ExportLogicStatement == null || this.ExportLogicStatement.Statements.Count < 1)
                {
                    return "Export Logic Not Enabled." + Environment.NewLine + Environment.NewLine + "ALWAYS RUN EXPORT.";
                }
                return this.ExportLogicStatement.ToString().Replace("{ return `Default: True` }", "\t<RUN EXPORT> ").Replace("{ return ``False`` }", "\t<DO NOT RUN EXPORT> ");
            }
        }


        /// <summary>
        /// Opens the logic editor for the export condition. A new GUID is stored in
        /// _EditExportLogicGUID and sent as the payload's UniqueID, so when SaveLogicStatement
        /// later receives that ID it stores the result as the export statement rather than as a
        /// mapping's logic.
        /// </summary>
        public ICommand EditExportLogicCommand
        {
            get
            {
                if (this._LinkEditExportLogicCommand == null)
                {
                    this._LinkEditExportLogicCommand = new RelayCommand(
                    param =>
                    {
                        this._EditExportLogicGUID = Guid.NewGuid().ToString();
                        // Creates an empty statement on first use, so the editor always receives
                        // an object to edit.
                        if (this._ExportLogicStatement == null)
                        {
                            this._ExportLogicStatement = new LogicStatements();
                        }
                        EditLogicStatementPayload p = new EditLogicStatementPayload();
                        // Columns offered in the editor are the import source field names;
                        // ImportSourceFields must be set here, or Select throws.
                        p.Columns.AddRange(this.ImportSourceFields.Select(s => s.FieldName).ToArray());
                        // A boolean result is expected, matching the run and do-not-run labels in
                        // ExportLogicText.
                        p.OutputType = typeof(bool);
                        p.SampleData = this.SampleData;
                        p.MappingType = ImportExport.Export;
                        p.LogicStatement = this._ExportLogicStatement;
                        p.UniqueID = this._EditExportLogicGUID;
                        p.DisplayDefaultOnly = true;
                        List<PriraVik.DataHelper.ImportTemplate.Field> retFields = new List<PriraVik.DataHelper.ImportTemplate.Field>();
                        // Fills retFields by reference with the fields of the integration's object
                        // type.
                        PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(this.IntegrationType.ObjectType, "", ref retFields, "", true);
                        p.ObjectFields = retFields;
                        p.SampleData = new System.Data.DataTable();
                        
                        this._EventAggregator.GetEvent<EditLogicStatement>().Publish(p);
                    },
                    param => true);
                }
                return this._LinkEditExportLogicCommand;
            }
        }
        /// <summary>
        /// Routes an edited statement by UniqueID. The export-logic ID goes to
        /// ExportLogicStatement; any other ID replaces LogicItem on each mapping with that
        /// UniqueMappingID. Marks are recomputed in every case, including a null payload or null
        /// mappings.
        /// </summary>
        private void SaveLogicStatement(EditLogicStatementPayload p)
        {
            if (p != null && this.TranslationMappings != null)
            {
                if (p.UniqueID == this._EditExportLogicGUID)
                {
                    this.ExportLogicStatement = p.LogicStatement;
                }
                else
                {
                    foreach (var tm in this.TranslationMappings.Where(k => k.UniqueMappingID == p.UniqueID))
                    {
                        tm.Source.LogicItem = p.LogicStatement;
                    }
                    // Clearing and re-adding the same items raises collection notifications, since
                    // changing LogicItem on an item does not change the collection itself.
                    var list = this.TranslationMappings.ToList();
                    this.TranslationMappings.Clear();
                    foreach (var tm in list)
                    {
                        this.TranslationMappings.Add(tm);
                    }
                }
            }
            this.UpdateCheckMarkOnMappedFields();
        }

        /// <summary>
        /// Applies an auto-increment setting to the first mapping whose UniqueMappingID matches the
        /// payload; with no match or a null payload, only the marks are recomputed.
        /// </summary>
        private void HandleAutoIncrement(EditAutoIncrementPayload e)
        {
            if (e != null && this.TranslationMappings.Count(k => k.UniqueMappingID == e.UniqueID) > 0)
            {
                ImportMapping tm = this.TranslationMappings.First(k => k.UniqueMappingID == e.UniqueID);
                int index = this.TranslationMappings.IndexOf(tm);
                // The mapping is removed and reinserted at its old index, so the collection
                // reports a change while the order stays the same.
                TranslationMappings.Remove(tm);
                tm.Source.AutoIncrementItem = e.Item;
                // The payload's item is attached and forced to enabled, whatever its incoming
                // Enabled value.
                tm.Source.AutoIncrementItem.Enabled = true;
                tm.Source.AutoIncrementItem.UniqueID = e.Item.UniqueID;
                tm.Source.AutoIncrementItem.AppendLeadingZeros = e.Item.AppendLeadingZeros;
                // A null or blank UniqueID is replaced with a new GUID, so the attached item
                // always carries an ID.
                if (tm.Source.AutoIncrementItem.UniqueID == null || tm.Source.AutoIncrementItem.UniqueID.Trim() == "")
                {
                    tm.Source.AutoIncrementItem.UniqueID = Guid.NewGuid().ToString();
                }
                TranslationMappings.Insert(index, tm);
            }
            this.UpdateCheckMarkOnMappedFields();
        }

        /// <summary>
        /// Refills WorksheetNames when the current file exists and is marked as a spreadsheet
        /// rather than delimited input. It then keeps the previous WorksheetName if it is still
        /// present, else that name with quotes and dollar signs stripped, else the first sheet.
        /// Names come from the registered provider type when
        /// GenerateBasicProviders.Excel_Provider_Type is set, and from ExcelHelper otherwise.
        /// </summary>
        private void LoadWorkbooks()
        {
            if (this._FileName != null && this._FileName.Trim() != "" && System.IO.File.Exists(this._FileName) &&
                this.ExcelFile && !this.DelimitedFile)
            {
                try
                {
                    // Captured before the list is cleared, so the old choice can still be matched
                    // after the refill.
                    string originalName = this.WorksheetName == null ? "" : this.WorksheetName;
                    if (this.WorksheetNames == null)
                    {
                        this.WorksheetNames = new ObservableCollection<string>();
                    }
                    else
                    {
                        this.WorksheetNames.Clear();
                    }

                    
            string[] worksheetNames = null;
                    if (GenerateBasicProviders.Excel_Provider_Type != null)
                    {
                        SimpleImportFile simpleFile = new SimpleImportFile();
                        simpleFile.FileType = ImportFileType.Excel;
                        simpleFile.ColumnHeaders = true;
                        simpleFile.Enabled = true;
                        simpleFile.WorkSheetName = this.WorksheetName == null ? "" : this.WorksheetName;
                        simpleFile.DefaultFileName = FileName;
                        simpleFile.ExcelVersion = PriraVik.Integration.Business.ExcelVersion.xls_2007Plus;
                        // The provider receives the older format only when FileVersion detects it;
                        // every other case is sent as the newer format.
                        if (this.FileVersion == ExcelVersion.xls9x_2003)
                        {
                            simpleFile.ExcelVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                        }
                        // The data source is resolved by the registered type and given a basic
                        // provider built from simpleFile; its table names become the worksheet
                        // list.
                        PriraVik.Client.Infrastructure.DataSource.IDataSource Source = (PriraVik.Client.Infrastructure.DataSource.IDataSource)_Container.Resolve(GenerateBasicProviders.Excel_Provider_Type);
                        Source.Provider = GenerateBasicProviders.GetBasicProvider(simpleFile, "BasicExcel");
                        worksheetNames = Source.TableNames.ToArray();
                    }
                    else
                    {
                        worksheetNames = PriraVik.DataHelper.ImportSource.ExcelHelper.GetWorkSheetNames(this._FileName, FileVersion);
                    }
                    if (worksheetNames != null)
                    {
                        foreach (string s in worksheetNames)
                        {
                            this.WorksheetNames.Add(s);
                        }
                    }
                    // For example, a previous name 'Sheet1$' that is missing from the new list
                    // becomes Sheet1, which is chosen if the list contains it.
                    string strippedName = originalName.Replace("\'", "").Replace("$", "").Trim();
                    if (this.WorksheetNames.Contains(originalName))
                    {
                        this.WorksheetName = originalName;
                    }
                    else if (this.WorksheetNames.Contains(strippedName))
                    {
                        this.WorksheetName = strippedName;
                    }
                    else if (this.WorksheetNames.Count > 0)
                    {
                        this.WorksheetName = this.WorksheetNames[0];
                    }
                }
                catch (Exception ex)
                {
                    string message = "";
                    // The installation hint is added only when the file is detected as the older
                    // format, followed in both cases by the exception text.
                    if (this.FileVersion == ExcelVersion.xls9x_2003)
                    {
                        message = "Please verify that either Microsoft Excel or the Microsoft Access Engine 2010 Redistributable has been installed on your system.  The Access Engine Redistributable can be found in the application feature manager of Toolbox’s control panel.\n\n";
                    }
                    message += "Error: " + ex.Message;
                    Message m = new Message { Title = "Excel File Error", MessageContents = message };
                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
            }
        }
    }
}
