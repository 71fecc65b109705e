/*
 * Backs the mapping-edit popup's commands and its checks before saving. EditCommand works out
 * which editor fits the chosen mapping: a pending _EditTypeValue, unless None, overrides the
 * mapping's own column type and is used only once. It then publishes the matching editor event, or
 * for Direct mappings opens a column-mapping popup. UpdateMappingEventHandler later puts the
 * edited mapping back at its old position. ClearCommand resets the wizard state, and CancelCommand
 * either closes the popup or deletes the stored event on a background worker. ValidateMapping and
 * CheckRequiredFieldsAreMapped return user-facing text, where an empty string means nothing was
 * found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Integration.Business;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Integration.Business.Models;
using PriraVik.Integration.Business.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Events;
using System.Windows.Controls;
using PriraVik.BusinessObjects;
using System.Reflection;
using Unity;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using System.Threading;
using PriraVik.DataHelper.Translation;
using DataColumn = System.Data.DataColumn;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region commands
        /// <summary>
        /// Opens the editor that fits the ImportMapping passed as the command parameter. It hands
        /// the mapping's UniqueMappingID to each editor so the result can be matched back to the
        /// same entry in TranslationMappings.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                // The command is built on first access and cached, so bindings get the same
                // RelayCommand instance each time.
                if (_EditCommand == null)
                    _EditCommand = new RelayCommand(param =>
                    {
                        // Any parameter that is null or not an ImportMapping is ignored and
                        // nothing opens.
                        if (param != null && param is ImportMapping)
                        {
                            var mapping = (ImportMapping)param;

                            // Starts from the mapping's own column type. If a pending edit type is
                            // set, it wins: for example, a Direct column with _EditTypeValue of
                            // Logic opens the logic editor instead.
                            TranslationMappingType ttype = mapping.Source.ColumnType;
                            switch (_EditTypeValue)
                            {
                                case EditMappingTypes.AutoIncrement:
                                    ttype = TranslationMappingType.AutoIncrement;
                                    break;
                                case EditMappingTypes.Concatenation:
                                    ttype = TranslationMappingType.Concatenation;
                                    break;
                                case EditMappingTypes.Direct:
                                    ttype = TranslationMappingType.Direct;
                                    break;
                                case EditMappingTypes.Default:
                                    ttype = TranslationMappingType.Default;
                                    break;
                                case EditMappingTypes.Logic:
                                    ttype = TranslationMappingType.Logic;
                                    break;
                                default:
                                    break;

                            }
                            
                            // Reset before dispatch, so the override applies to this one edit only
                            // and the next edit falls back to the mapping's column type.
                            _EditTypeValue = EditMappingTypes.None;
                            
                            switch (ttype)
                            {
                                case TranslationMappingType.AutoIncrement:
                                    // The editor gets a new AutoIncrementItem filled field by
                                    // field from the source, with Enabled forced to true, rather
                                    // than the source's own item.
                                    EditAutoIncrementPayload e = new EditAutoIncrementPayload();
                                    e.Item = new AutoIncrementItem();
                                    e.UniqueID = mapping.UniqueMappingID;
                                    e.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                    e.Item.Enabled = true;
                                    e.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                    e.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                    e.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                    e.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(e);
                                    break;
                                case TranslationMappingType.Logic:

                                    // In export mode the editor is given the source field names as
                                    // columns and the destination object's fields, which
                                    // ObjectsToFields.GetFields collects from
                                    // IntegrationType.ObjectType.
                                    if (ExportEnabled)
                                    {
                                        var p = new EditLogicStatementPayload();
                                        p.Columns.AddRange(ImportSourceFields.Select(s =>s.FieldName).ToArray());
                                        p.OutputType = typeof(string);
                                        p.SampleData = SampleData;
                                        p.MappingType = PriraVik.Client.Infrastructure.Events.ImportExport.Export;
                                        p.LogicStatement = mapping.Source.LogicItem;
                                        p.UniqueID = mapping.UniqueMappingID;
                                        List<Field> fields = new List<Field>();
                                        ObjectsToFields.GetFields(this.IntegrationType.ObjectType, "", ref fields, "", true);                                       
                                        p.ObjectFields = fields;
                                        // This replaces the SampleData set a few lines above, so
                                        // the export logic editor always receives an empty table.
                                        p.SampleData = new DataTable();
                                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);
                                    }
                                    else
                                    {
                                        EditLogicStatementPayload p = new EditLogicStatementPayload();
                                        // For import, the available columns are the sample data's
                                        // column names. With no sample data the column list stays
                                        // empty.
                                        if (SampleData != null)
                                        {
                                            foreach (DataColumn col in SampleData.Columns)
                                            {
                                                p.Columns.Add(col.ColumnName);
                                            }
                                        }
                                        // First guess at the output type: the destination type
                                        // name resolved through GetType below, which may give null
                                        // if no loaded assembly knows the name.
                                        p.OutputType = GetType(mapping.DestinationTypeString);

                                        // A destination field whose FieldPath equals the mapping's
                                        // DestinationPath overrides that guess with its own
                                        // FieldType.
                                        if (_ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                        {

                                            var fld = _ImportFields.FirstOrDefault(k => k.FieldPath == mapping.DestinationPath);
                                            p.OutputType = fld.FieldType;
                                        }
                                        // The editor never receives a null SampleData; an empty
                                        // DataTable stands in when none is loaded.
                                        if (SampleData == null)
                                        {
                                            p.SampleData = new DataTable();
                                        }
                                        else
                                        {
                                            p.SampleData = SampleData;
                                        }

                                        p.MappingType = PriraVik.Client.Infrastructure.Events.ImportExport.Import;
                                        p.LogicStatement = mapping.Source.LogicItem;
                                        p.UniqueID = mapping.UniqueMappingID;

                                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);
                                    }
                                    break;
                                case TranslationMappingType.Concatenation:
                                    // Export and import differ only in what accompanies the
                                    // columns. Export passes the destination object fields
                                    // (_ImportFields); import passes SampleData instead.
                                    if (ExportEnabled)
                                    {
                                        EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                                        p.Columns.AddRange(ImportSourceFields.Select(s => s.FieldName).ToArray());
                                        p.MappingType = PriraVik.Client.Infrastructure.Events.ImportExport.Export;
                                        p.ObjectFields = _ImportFields;
                                        // Mappings stays unset when the source has no
                                        // concatenation data, so the editor opens with no existing
                                        // pieces.
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        {
                                            p.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                        }
                                        p.TranslationID = mapping.UniqueMappingID;
                                        // Reads ConcatenatedColumns only when present, as in the
                                        // check just above, so a mapping with no concatenation
                                        // data leaves Translation unset.
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                            p.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);
                                    }

                                    else
                                    {
                                        EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                                        p.Columns.AddRange(ImportSourceFields.Select(s => s.FieldName).ToArray());
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        {
                                            p.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                        }

                                        // Passed as is here, so the concatenation editor may
                                        // receive null when no sample data is loaded.
                                        p.SampleData = SampleData;
                                        p.TranslationID = mapping.UniqueMappingID;
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                            p.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);
                                    }



                                    break;
                                case TranslationMappingType.Default:
                                    // The default-value editor needs the destination's type so the
                                    // value can be entered in the right form.
                                    EditDefaultValuePayload df = new EditDefaultValuePayload();
                                    df.ID = mapping.UniqueMappingID;
                                    // Falls back to string unless a destination field matches the
                                    // mapping's path. For example, a matching field of type int
                                    // makes the editor an int editor.
                                    Type p2 = typeof(string);
                                    if (_ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        p2 = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                    }
                                    df.ObjectType = p2;
                                    df.Value = mapping.Source.DefaultValue;
                                    _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(df);
                                    break;

                                case TranslationMappingType.Direct:


                                    // Direct mappings use a separate popup view model, taken from
                                    // the Unity container and filled in before it is published for
                                    // opening.
                                    EditColumnMappingPopupViewModel vm = _Container.Resolve<EditColumnMappingPopupViewModel>();
                                    if (ExportEnabled)
                                    {
                                        vm.MappingType = EditColumnMappingPopupViewModel.EditMappingType.Export;
                                    }
                                    else
                                    {
                                        vm.MappingType = EditColumnMappingPopupViewModel.EditMappingType.Import;
                                    }
                                    vm.ImportFields = _ImportFields;
                                    vm.Mapping = mapping;
                                    vm.ImportSourceFields = ImportSourceFields.Select(s => s.FieldName).ToList();
                                    // ToList gives the popup its own list of the current
                                    // translation mappings rather than the observable collection
                                    // itself.
                                    vm.TranslationMappings = _TranslationMappings.ToList();
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                                    break;
                                default:
                                    break;
                            }
                           
                        }
                    }, param => true);
                return _EditCommand;
            }
        }

        /// <summary>
        /// Puts an edited mapping back where it came from, matching on UniqueMappingID. Nothing
        /// happens if the list is null or no entry has that ID.
        /// </summary>
        private void UpdateMappingEventHandler(RemappingCompletePayload p)
        {

            if (this.TranslationMappings == null)
                return;
            if (this.TranslationMappings.Count(k=>k.UniqueMappingID == p.Mapping.UniqueMappingID) > 0)
            {
                // Remove then Insert at the same index keeps the row order. For example, an entry
                // at index 2 is removed and its replacement lands at index 2, and the observable
                // collection reports both changes.
                var item = TranslationMappings.First(k=>k.UniqueMappingID == p.Mapping.UniqueMappingID);
                int idx = TranslationMappings.IndexOf(item);
                TranslationMappings.Remove(item);
                TranslationMappings.Insert(idx,p.Mapping);
                // The check marks on mapped fields depend on TranslationMappings, so they are
                // refreshed after each replacement.
                UpdateCheckMarkOnMappedFields();
            }
        }
        
        /// <summary>
        /// Resolves a type from its name by trying Type.GetType first. It then tries each assembly
        /// loaded in the current AppDomain and returns the first match, or null when none has that
        /// name.
        /// </summary>
        public static Type GetType(string typeName)
        {
            var type = Type.GetType(typeName);
            if (type != null) return type;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = a.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
        #endregion

        #region properties
        /// <summary>
        /// Raises PropertyChanged on each set, even when the value is unchanged.
        /// </summary>
        public bool ShowRelationships
        {
            get
            {
                return _ShowRelationships;
            }
            set
            {
                _ShowRelationships = value;
                OnPropertyChanged("ShowRelationships");
            }
        }
        #endregion

        /// <summary>
        /// Adds the fixed integration-key field as a lookup-key additional field, only for
        /// import-enabled wizards whose integration type's process type is Import. An existing
        /// entry with the same IntegrationKey makes this a no-op, so repeated calls add it at most
        /// once.
        /// </summary>
        private void AddInitialKey()
        {
            if (AdditionalIntegrationData == null)
            {
                AdditionalIntegrationData = new ObservableCollection<AdditionalField>();
            }
          

            if (AdditionalIntegrationData.Count(k => k.IntegrationKey == "IntegrationKey1_018779C2-D8679ADC64") > 0)
            {
                return;
            }
            if (this.ImportEnabled)
            {
                if (this.IntegrationType.ProcessType == PriraVik.Client.Infrastructure.Integration.IntegrationProcessType.Import)
                {
                    AdditionalField addIntKey = new AdditionalField();
                    addIntKey.Description = "Integration ID";
                    addIntKey.FieldType = AdditionalType.Text;
                    // Marking it as a lookup key counts toward the IntegrationLookupKey checks in
                    // ValidateMapping.
                    addIntKey.IntegrationLookupKey = true;
                    addIntKey.IntegrationKey = "IntegrationKey1_018779C2-D8679ADC64";
                    // The key is taken out of keys, when that list exists and holds it, before it
                    // is added as an additional field.
                    if (keys != null)
                    {
                        if (keys.Contains(addIntKey.IntegrationKey))
                            keys.Remove(addIntKey.IntegrationKey);
                    }

                    if (AdditionalIntegrationData == null)
                    {
                        AdditionalIntegrationData = new ObservableCollection<AdditionalField>();
                    }

                    AdditionalIntegrationData.Add(addIntKey);
                }
            }

        }

        #region commands
        /// <summary>
        /// Each execution resets the whole wizard state through Clear.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        this.Clear();
                    }, param => true);
                return _ClearCommand;

            }
        }

        /// <summary>
        /// After this runs, TranslationMappings is always a non-null empty collection.
        /// LogicalMappings and Script are replaced with new empty instances, and MappingSource is
        /// set to null.
        /// </summary>
        private void Clear()
        {
            this.LogicalMappings = new ObservableCollection<LogicalMappingItem>();
            SelectRecordsForProcessing = false;
            SortBatchRecords = false;
            this.MappingSource = null;
            this.Script = new ScriptItem();
            this.WelcomeScreen = true;
            this.SetButtons();            
            this.TakeADump = false;
            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            this.TranslationMappings.Clear();
        }

        /// <summary>
        /// Cancelling always turns off _ShouldSave first. Then it either closes the popup straight
        /// away or, when DeleteEventOnCancel is set, deletes the stored event.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                      {
                          _ShouldSave = false;
                          if (!DeleteEventOnCancel)
                          {
                              // For a batch that has no DatabaseID but does have a parent, the
                              // data provider is asked to delete that parent when it is unlinked,
                              // before the popup closes.
                              if (this.Batch)
                              {
                                  if (!this.DatabaseID.HasValue)
                                  {
                                      if (this.IntegrationParentID.HasValue)
                                      {
                                          IIntegrationProvider dataProvider = _Container.Resolve<IIntegrationProvider>();
                                          dataProvider.DeleteIfUnlinked(this.IntegrationParentID.Value);
                                      }

                                  }
                              }

                              base.WindowState = PopupWindowState.Closed;
                              return;
                          }

                          // When _EventID has no value, DeleteEvent does nothing, so on this path
                          // the window stays open.
                          DeleteEvent();
                      }, param => true);
                return _CancelCommand;
            }
        }
        
        /// <summary>
        /// Deletes the stored wizard event on a background worker while a status dialog is shown,
        /// then closes the popup and asks the batch list and any parent integration to reload.
        /// </summary>
        private void DeleteEvent()
        {
            if (_EventID.HasValue)
            {
                IIntegrationWizardEventProvider eventDataProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
                IIntegrationWizardEventSubItemProvider eventSubDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                    
                BackgroundWorker bw = new BackgroundWorker
                    {
                        WorkerReportsProgress = true,
                        WorkerSupportsCancellation = true
                    };

                // The same GUID opens the status dialog here and closes it in the completion
                // handler, so the dialog is tied to this one job.
                string processID = Guid.NewGuid().ToString();

                PriraVik.Client.Infrastructure.Events.OpenStatusEvent loadingEvent = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Removing Event",
                        Title = "Removing Event"
                    };

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(loadingEvent);


                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                {

                    // Sub-items are deleted before the event itself.
                    eventSubDataProvider.DeleteEvent(_EventID.Value);
                    eventDataProvider.Delete(_EventID.Value);
                    Thread.Sleep(200);
                };

                // BackgroundWorker raises RunWorkerCompleted on the context that started it, so
                // when started from the UI thread these UI updates run there.
                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    base.WindowState = PopupWindowState.Closed;
                    _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Saved Batch");
                    // The parent integration is reloaded only when this mapping has a parent ID.
                    if (this._ParentID.HasValue)
                    {
                        _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(this._ParentID.Value);
                    }


                };
                bw.RunWorkerAsync();
            }

        }

        #endregion

        /// <summary>
        /// Returns true when any logical mapping item has a mapping whose DestinationPath equals
        /// the field's FieldPath. A null collection, null inner lists or any exception while
        /// scanning give false.
        /// </summary>
        private bool ItemInLogicalMappings(Field fld)
        {
            try
            {
                if (LogicalMappings != null)
                {
                    foreach (LogicalMappingItem itm in LogicalMappings)
                    {
                        if (itm.Mappings != null)
                        {
                            int t = itm.Mappings.Count(k => k.DestinationPath == fld.FieldPath);
                            if (t > 0)
                                return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Lists required allowed fields that no logical mapping targets, one description per line,
        /// under a header. This only happens when import is enabled. An empty result means every
        /// required field is mapped or no check ran. If an exception occurs partway, the lines
        /// gathered so far are still returned.
        /// </summary>
        private string CheckRequiredFieldsAreMapped()
        {
            string msg = "";
            try
            {

                string reqTagIndicator = "▷ ";
                if (this.ImportEnabled)
                {
                    if (this.AllowedImportFields != null)
                    {
                        List<Field> lst = this.AllowedImportFields.Where(l => l.Required).ToList();
                        // The loop walks a copy of the list, since removing from lst while
                        // enumerating it directly would throw.
                        foreach (Field req in lst.ToArray<Field>())
                        {
                            if (this.ItemInLogicalMappings(req))
                            {
                                lst.Remove(req);
                            }
                        }
                        foreach (Field fld in lst)
                        {
                            if (fld.Description != null && fld.Description.StartsWith(reqTagIndicator))
                            {
                                // Descriptions that start with the required-field marker lose
                                // their first character and then the following space, so "▷
                                // Account" becomes "Account".
                                msg = msg + fld.Description.Substring(1).Trim() + Environment.NewLine;
                            }
                            else
                            {
                                msg = msg + fld.Description.Trim() + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (!string.IsNullOrEmpty(msg))
            {
                // The header is prepended only when at least one field is listed.
                return "The following required fields were not mapped which may result in a batch or integration failure." + Environment.NewLine + msg;
            }
            return msg;
        }

        /// <summary>
        /// Builds one message from every failed check, each part ending in line breaks; an empty
        /// string means the mapping passed. Besides returning text, it sets WelcomeScreen when the
        /// description is empty.
        /// </summary>
        private string ValidateMapping()
        {
            string msg = "";
            if (this.Description == null || this.Description.Trim() == "")
            {
                msg += "The description field is empty.\n\n";
            }
            // Source checks are skipped for defaults-only sources. Otherwise a simple file source
            // needs a default file name, and a provider source needs a provider with a DatabaseID.
            if (!DefaultsOnlySource)
            {
                if (this.SimpleDataSource)
                {
                    if (Mapping.SimpleFileFormat.DefaultFileName == null || Mapping.SimpleFileFormat.DefaultFileName.Trim() == "")
                    {
                        if (this.ImportEnabled)
                            msg += "An import file has not been selected.\n\n";
                        else
                            msg += "An export file has not been selected\n\n";
                    }
                }
                else
                {
                    if (Mapping.ProviderSource == null || Mapping.ProviderSource.DatabaseID.HasValue == false)
                    {
                        if (this.ImportEnabled)
                            msg += "A data provider to import from has not been selected.\n\n";
                        else
                            msg += "A data provider to export to has not been selected\n\n";
                    }
                }
            }
            // An export that neither reads all records nor runs as a batch needs at least one
            // lookup-key user entry field, unless CheckUserEntryItems(false) passes.
            if (Mapping.MappingType == PriraVik.Integration.Business.ImportExport.Export)
            {
                if (!this.ReadAllRecords && !this.Batch)
                {
                    if (this.CheckUserEntryItems(false) == false)
                    {
                        if (!this.Batch)
                        {
                            if (!this._ReadAllRecords)
                            {
                                if (this.AdditionalIntegrationData.Count(k => k.IntegrationLookupKey) < 1)
                                {
                                    msg += "You have not created a user entry field to map to the database lookup key.  To correct this error please select the `User Entry Items` tab and press the `Add Custom Field` button.\n\n";
                                }
                            }
                        }
                    }
                }

            }
            if (AdditionalIntegrationData != null)
            {
                if (AdditionalIntegrationData.Count > 0)
                {
                    // Groups user entry items by description. For example, two items both called
                    // "Code" add the duplicate message once, however many duplicate groups there
                    // are.
                    if (AdditionalIntegrationData.GroupBy(x => x.Description).Where(x => x.Count() > 1).Select(x => x.Key).Count() > 0)
                    {
                        msg += "There are multiple user entry items with the same description.\n\n";
                    }
                    foreach (AdditionalField itm in this.AdditionalIntegrationData)
                    {
                        if (itm.IntegrationLookupKey)
                        {
                            if (!itm.CustomCommand)
                            {
                                // Lookup keys that are not custom commands must be mapped. ToLower
                                // makes the check for the select-mapping placeholder ignore case.
                                if (itm.DataColumnMapping != null && itm.DataColumnMapping.ToLower().Contains("select mapping"))
                                {
                                    msg += "User entry item: " + itm.Description + " is not mapped to a field in the database.\n";
                                }
                            }
                        }
                    }
                }
            }

            // The same empty-description test as at the top also sends the wizard back to its
            // welcome screen.
            if (this.Description == null || this.Description.Trim() == "")
            {
                this.WelcomeScreen = true;
            }

            if (this.Batch)
            {
                // Mergeable batches that export without reading all records need a lookup-key user
                // entry field to carry the first imported item into the second pull.
                if (this.IntegrationType.BatchMergeable != null && this.IntegrationType.BatchMergeable.Enabled)
                {
                    if (Mapping.MappingType == PriraVik.Integration.Business.ImportExport.Export)
                    {
                        if (!this.ReadAllRecords)
                        {
                            if (this.AdditionalIntegrationData.Count(k => k.IntegrationLookupKey) < 1)
                            {
                                msg += "You have not created a user entry field to map the initial imported item into the secondary database pull.  To correct this error please select the `User Entry Items` tab and press the `Add Custom Field` button.\n\n";
                            }
                        }
                    }
                }
            }

            if (Mapping.MappingType == PriraVik.Integration.Business.ImportExport.Import)
            {
                if (Mapping.UpdateType == UpdateType.Update)
                {
                    // An update import fails this check when the update key list is missing or
                    // empty, or when its first entry is still the placeholder text.
                    if (Mapping.UpdateKeys == null || Mapping.UpdateKeys.Count < 1 || Mapping.UpdateKeys[0] == "~~ Select Mapping ~~")
                    {
                        msg += "An update key must be selected for the selected export type.\n\n";
                    }
                }
            }
            // At least one translation mapping is required; the message names import or export to
            // match the mode.
            if (this.TranslationMappings == null || this.TranslationMappings.Count < 1)
            {
                if (this.ImportEnabled)
                {
                    msg += "An import field mapping has not been created. \n\n";
                }
                else
                {
                    msg += "An export field mapping has not been created. \n\n";
                }
            }

            if (Mapping.MappingType == PriraVik.Integration.Business.ImportExport.Import)
            {
                if (Mapping.UpdateType == UpdateType.Update)
                {
                    if (Mapping.UpdateKeys != null && Mapping.UpdateKeys.Count > 0)
                    {

                        // The first update key must also appear as a DestinationPath in the column
                        // mappings. For example, UpdateKeys of ["Customer.ID"] with no mapping to
                        // "Customer.ID" adds this message.
                        if (Mapping.Mapping.ImportMappings.Count(k => k.DestinationPath == Mapping.UpdateKeys[0]) < 1)
                        {
                            msg += "The update key must be mapped in the column mapping list.\n\n";
                        }
                    }
                }
            }

            return msg;
        }

    }
}
