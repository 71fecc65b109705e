/*
 * Reacts to the edit-mapping popup opening and closing, folds concatenation edits back into the
 * mapping list, and supplies the commands that delete a mapping or open the matching editor for
 * it. On open, a stored profile (DatabaseID of 0 or more) is loaded through a BackgroundWorker
 * that ends in LoadIntegration, while a new profile gets batch defaults and an empty template
 * mapping. On close, and only when _ShouldSave is set, the user is asked whether to save, and the
 * answer leads either to Save plus two notification events or to CancelCommand. Editors are opened
 * by publishing payloads on the event aggregator, each carrying the mapping's UniqueMappingID so a
 * reply such as the one ConcatCompleted handles can find the mapping again. Each command is built
 * on first access and cached in its backing field, and its can-execute check always returns true.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.CSV;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using ImportExport = PriraVik.Client.Infrastructure.Events.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region Construction

        /// <summary>
        /// Only changes to WindowState do anything here, and only the Open and Closed states; every
        /// other property name matches neither branch.
        /// </summary>
        private void EditMappingPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                // A null DatabaseID, or a value of -1 or less, is treated as a profile that has
                // not been saved, and the defaults branch runs.
                if (this.DatabaseID != null && this.DatabaseID.Value > -1)
                {
                    try
                    {
                        // DoWork runs on a pool thread and sets the loading status and message,
                        // and RunWorkerCompleted then calls LoadIntegration once DoWork has
                        // finished.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        worker.DoWork += (s, args) =>
                        {
                            this.SetLoadingStatus(true);
                            this.SetLoadingMessage("Loading Integration");
                            // The pause holds back the completed handler, and so LoadIntegration,
                            // for at least 100 ms after the loading status is set.
                            Thread.Sleep(100);
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            LoadIntegration();
                        };
                        worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // This block only sees errors thrown while the worker is created and
                        // started; an exception thrown inside DoWork or inside LoadIntegration
                        // does not reach it.
                        Message msg = new Message
                        {
                            Title = "Profile Error",
                            MessageContents = "Error loading profile. " + ex.Message
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        SetLoadingStatus(false);
                    }
                }
                else
                {
                    // The new template mapping takes its MappingTypeGUID from the current
                    // integration type, so it is tied to that type from the start.
                    AddBatchDefaults();
                    this.SetTemplateMapping(new IntegrationChildMapping { MappingTypeGUID = _IntegrationType.IntegrationGUID });
                }
            }
            else if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Closed)
            {
                // Closing without _ShouldSave set does nothing in this handler: there is no prompt
                // and no save.
                if (this._ShouldSave)
                {
                    // The parent date is updated before the prompt, so it changes whether the user
                    // answers Yes or No.
                    UpdateParentDate();
                    DialogBox db = new DialogBox()
                    {
                        Title = "Save?",
                        Message = "Would you like to save your profile before exiting?"
                    };
                    db.Buttons.Yes = true;
                    db.Buttons.No = true;

                    // Both lambdas capture result. DoWork writes it and the completed handler
                    // reads it after DoWork finishes. If Show throws, result stays Cancel and the
                    // handler takes the else branch, which runs CancelCommand.
                    var result = DialogBoxStatus.Cancel;

                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;

                    worker.DoWork += (s, args) =>
                    {
                        // The dialog service is resolved from the Unity container on the worker
                        // thread, and Show blocks that thread until the user answers.
                        DialogBoxService dbs = _Container.Resolve<DialogBoxService>();
                        result = dbs.Show(db);
                    };
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        // Only Yes saves. No, Cancel, or the Cancel value left by a failed Show
                        // all run CancelCommand with a null parameter.
                        if (result == DialogBoxStatus.Yes)
                        {
                            this.Save();
                            // The Saved event is published before the reload-list event, and both
                            // are published only after Save returns.
                            _EventAggregator.GetEvent<IntegrationMappingSaved>().Publish("Saved");
                            _EventAggregator.GetEvent<IntegrationReloadList>().Publish("save");
                        }
                        else
                        {
                            this.CancelCommand.Execute(null);
                        }
                    };
                    worker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Applies the result of the concatenation editor to the mapping whose UniqueMappingID
        /// equals the payload's TranslationID. A null payload, a null list or an ID with no match
        /// changes nothing.
        /// </summary>
        private void ConcatCompleted(EditDataConcatenationPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count(k => k.UniqueMappingID == p.TranslationID) > 0)
            {
                // The Count guard above ensures that FirstOrDefault finds a mapping here, so idx
                // is a valid index.
                ImportMapping mapping = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.TranslationID);
                int idx = TranslationMappings.IndexOf(mapping);
                // The mapping is removed, changed, and then inserted again as the same object at
                // its old index, so its position stays the same. For example, a mapping at index 3
                // goes back in at index 3.
                TranslationMappings.Remove(mapping);
                Concatenations c = new Concatenations();
                c.Items = p.Mappings;
                // A concatenation replaces the other kinds of source, so the default value and the
                // mapped column are cleared. This leaves ConcatenatedColumns as the only source
                // that is set.
                mapping.Source.ConcatenatedColumns = c;
                mapping.Source.DefaultValue = null;
                mapping.Source.MappedColumn = null;
                // The translation is stored on the new Concatenations object, so it has to be set
                // after ConcatenatedColumns is assigned.
                mapping.Source.ConcatenatedColumns.Translation = p.Translation;
                TranslationMappings.Insert(idx, mapping);
                UpdateCheckMarkOnMappedFields();
            }
        }
        #endregion Construction

        #region Public Properties
        /// <summary>
        /// Deletes the ImportMapping passed as the parameter. A null parameter or any other type is
        /// ignored.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                if (param is ImportMapping)
                                {
                                    ImportMapping i = (ImportMapping)param;
                                    this.TranslationMappings.Remove(i);
                                    // In import mode, when the removed mapping used a source
                                    // column whose name is not blank, that column's entry in
                                    // ImportSourceFields is removed and inserted again at the same
                                    // index. Other mappings are not affected.
                                    if (this.ImportEnabled && i.Source != null && i.Source.MappedColumn != null && i.Source.MappedColumn.SourceColumnName != null)
                                    {
                                        string fld = i.Source.MappedColumn.SourceColumnName.Trim();
                                        if (fld != "")
                                        {
                                            // If no field has that name, ff is null and IndexOf
                                            // returns -1 (provided the list holds no null
                                            // entries), so the remove and reinsert are skipped.
                                            ComboBoxRequiredField ff = this.ImportSourceFields.FirstOrDefault(k => k.FieldName == fld);
                                            int idx = this.ImportSourceFields.IndexOf(ff);
                                            if (idx > -1)
                                            {
                                                this.ImportSourceFields.Remove(ff);
                                                // These pauses block the thread running the command:
                                                // 20 ms after the removal and 14 ms after the
                                                // reinsertion.
                                                Thread.Sleep(20);
                                                this.ImportSourceFields.Insert(idx, ff);
                                                Thread.Sleep(7 * 2);
                                            }
                                        }
                                    }
                                    // Check marks are refreshed after every ImportMapping
                                    // deletion, in both import and export mode.
                                    this.UpdateCheckMarkOnMappedFields();
                                }
                            }
                        },
                        param => { return true; });
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Unlike WritebackAfterBatch, setting this property raises no property-changed
        /// notification.
        /// </summary>
        public bool Batch
        {
            get { return _Batch; }
            set
            {
                _Batch = value;
            }
        }

        public bool WritebackAfterBatch
        {
            get { return _WritebackAfterBatch; }
            set
            {
                _WritebackAfterBatch = value;
                OnPropertyChanged("WritebackAfterBatch");
            }
        }

        /// <summary>
        /// Forwards the mapping to EditCommand unless its source is Direct. A Direct mapping, a
        /// null parameter or a parameter that is not an ImportMapping does nothing.
        /// </summary>
        public ICommand EditMappingCommand
        {
            get
            {
                if (_EditMappingCommand == null)
                {
                    _EditMappingCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                if (param is ImportMapping)
                                {
                                    ImportMapping i = (ImportMapping)param;
                                    TranslationMappingType t = i.Source.ColumnType;
                                    if (t != TranslationMappingType.Direct)
                                    {
                                        this.EditCommand.Execute(param);
                                    }
                                }
                            }
                        },
                        param => { return true; });
                }
                return _EditMappingCommand;
            }
        }

        /// <summary>
        /// Picks an editor from the mapping's Source.ColumnType and publishes a payload for it.
        /// Column types not listed in the switch publish nothing.
        /// </summary>
        public ICommand EditTranslationCommand
        {
            get
            {
                if (_EditTranslationCommand == null)
                {
                    _EditTranslationCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                if (param is ImportMapping)
                                {
                                    ImportMapping mapping = (ImportMapping)param;
                                    TranslationMappingType t = mapping.Source.ColumnType;
                                    switch (t)
                                    {
                                        case TranslationMappingType.AutoIncrement:
                                            // The editor gets a new AutoIncrementItem with values
                                            // copied from the mapping, not the mapping's own item.
                                            // Enabled is set to true whatever the stored value is.
                                            EditAutoIncrementPayload p = new EditAutoIncrementPayload();
                                            p.Item = new AutoIncrementItem();
                                            p.UniqueID = mapping.UniqueMappingID;
                                            p.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                            p.Item.Enabled = true;
                                            p.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                            p.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                            p.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                            p.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;
                                            _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(p);
                                            break;
                                        case TranslationMappingType.Logic:
                                            // For export, the columns offered are the source field
                                            // names and the output type is string, the type of the
                                            // export column, as when the mapping is added.
                                            // For import, the columns come from the sample data
                                            // and the output type comes from the mapping's
                                            // destination type string.
                                            if (this.ExportEnabled)
                                            {
                                                EditLogicStatementPayload ps = new EditLogicStatementPayload();

                                                ps.Columns.AddRange(this.ImportSourceFields.Select(k => k.FieldName).ToArray());

                                                ps.OutputType = typeof(string);
                                                ps.SampleData = this.SampleData;
                                                ps.MappingType = ImportExport.Export;

                                                ps.LogicStatement = mapping.Source.LogicItem;
                                                ps.UniqueID = mapping.UniqueMappingID;
                                                List<Field> objectFields = new List<Field>();
                                                // objectFields is filled through the ref parameter
                                                // with the fields of the integration type's
                                                // ObjectType.
                                                ObjectsToFields.GetFields(this.IntegrationType.ObjectType, "", ref objectFields, "", true);


                                                ps.ObjectFields = objectFields; 

                                                // This replaces the SampleData assigned a few lines
                                                // above, so the export logic editor receives an
                                                // empty table.
                                                ps.SampleData = new DataTable();
                                                _EventAggregator.GetEvent<EditLogicStatement>().Publish(ps);
                                            }
                                            else
                                            {
                                                EditLogicStatementPayload ps = new EditLogicStatementPayload();

                                                // For import, the column list is built from the
                                                // columns of SampleData, so SampleData must not be
                                                // null at this point.
                                                foreach(System.Data.DataColumn c in this.SampleData.Columns)
                                                {
                                                    ps.Columns.Add(c.ColumnName);
                                                }

                                                // The output type is resolved from the mapping's
                                                // DestinationTypeString by this class's GetType
                                                // overload that takes a string.
                                                ps.OutputType = GetType(mapping.DestinationTypeString);
                                                ps.SampleData = this.SampleData;
                                                ps.MappingType = ImportExport.Import;

                                                ps.LogicStatement = mapping.Source.LogicItem;
                                                ps.UniqueID = mapping.UniqueMappingID;
                                                _EventAggregator.GetEvent<EditLogicStatement>().Publish(ps);
                                            }
                                            break;
                                        case TranslationMappingType.Concatenation:
                                            // Both branches offer the names from
                                            // ImportSourceFields as columns. Export also sends
                                            // _ImportFields as object fields, and import sends
                                            // SampleData instead.
                                            if (this.ExportEnabled)
                                            {
                                                EditDataConcatenationPayload ps = new EditDataConcatenationPayload();

                                                ps.Columns.AddRange(this.ImportSourceFields.Select(k => k.FieldName).ToArray());

                                                ps.MappingType = ImportExport.Export;

                                                ps.ObjectFields = _ImportFields;

                                                // When the source has no concatenation yet, Mappings
                                                // and Translation keep the payload's defaults.
                                                if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                {
                                                    ps.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                                }
                                                ps.TranslationID = mapping.UniqueMappingID;
                                                if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                    ps.Translation = mapping.Source.ConcatenatedColumns.Translation;

                                                _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(ps);
                                            }
                                            else
                                            {
                                                EditDataConcatenationPayload ps = new EditDataConcatenationPayload();

                                                // The import concatenation editor is offered the
                                                // same ImportSourceFields names as export, not the
                                                // SampleData columns that the import logic editor
                                                // uses.
                                                ps.Columns.AddRange(this.ImportSourceFields.Select(s => s.FieldName).ToArray());

                                                if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                {
                                                    ps.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                                }

                                                ps.SampleData = this.SampleData;

                                                ps.TranslationID = mapping.UniqueMappingID;
                                                if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                    ps.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                                _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(ps);
                                            }
                                            break;
                                        case TranslationMappingType.Default:
                                            // The default-value editor is typed from the
                                            // destination field. The type is string unless an
                                            // import field's FieldPath equals DestinationPath.
                                            EditDefaultValuePayload pp = new EditDefaultValuePayload();

                                            pp.ID = mapping.UniqueMappingID;

                                            Type defType = typeof(string);
                                            if (_ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                            {
                                                // The first matching field wins. For example, if
                                                // DestinationPath matches a field of type int, the
                                                // editor is given typeof(int).
                                                defType = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                            }

                                            pp.ObjectType = defType;
                                            pp.Value = mapping.Source.DefaultValue;
                                            _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pp);

                                            break;
                                        case TranslationMappingType.Direct:
                                            // In export mode the translation editor always edits
                                            // strings, and no sample values are taken from
                                            // SampleData.
                                            if (this.ExportEnabled)
                                            {
                                                List<string> sampleData = new List<string>();

                                                EditDataTranslationPayload p1 = new EditDataTranslationPayload();

                                                // The flag is passed once and then reset to false at
                                                // the end of the command, so it affects only this
                                                // one opening of the editor.
                                                p1.AutoEditEnumMapping = this._OpenEditTextReplacement;

                                                // The source column name is matched against import
                                                // field paths. When the match is a Boolean field,
                                                // the samples become "false" and "true" after the
                                                // sort, and otherwise the list stays empty.
                                                if (_ImportFields.Count(k => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName) > 0)
                                                {
                                                    Field fff = _ImportFields.FirstOrDefault(k => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName);
                                                    if (!fff.FieldType.IsEnum && fff.FieldType == typeof(Boolean))
                                                    {
                                                        sampleData.Add("true");
                                                        sampleData.Add("false");
                                                    }
                                                    sampleData.Sort();
                                                }
                                                if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                                {
                                                    p1.Translation = mapping.Source.MappedColumn.Manipulations;
                                                }
                                                p1.SampleData = sampleData;
                                                p1.TranslationID = mapping.UniqueMappingID;

                                                p1.ObjectType = typeof(string);
                                                _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(p1);
                                            }
                                            else
                                            {
                                                // In import mode the editor is typed from the
                                                // destination field, and falls back to string when
                                                // no import field path matches DestinationPath.
                                                var objType = typeof(string);
                                                if (_ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                                {
                                                    objType = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                                }

                                                EditDataTranslationPayload p1 = new EditDataTranslationPayload();

                                                p1.AutoEditEnumMapping = this._OpenEditTextReplacement;

                                                if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                                {
                                                    p1.Translation = mapping.Source.MappedColumn.Manipulations;
                                                }

                                                // Sample values are gathered only when the mapped
                                                // source column exists in SampleData. Otherwise
                                                // p1.SampleData keeps the payload's default.
                                                if (mapping.Source != null && mapping.Source.MappedColumn != null && this.SampleData.Columns.Contains(mapping.Source.MappedColumn.SourceColumnName))
                                                {
                                                    List<string> d = new List<string>();
                                                    foreach (DataRow r in this.SampleData.Rows)
                                                    {
                                                        // Null and whitespace-only cells are skipped. A
                                                        // DBNull cell gives an empty string from ToString,
                                                        // so it is skipped as well. Duplicate values are
                                                        // kept.
                                                        if (r[mapping.Source.MappedColumn.SourceColumnName] != null && r[mapping.Source.MappedColumn.SourceColumnName].ToString().Trim() != "")
                                                        {
                                                            d.Add(r[mapping.Source.MappedColumn.SourceColumnName].ToString());
                                                        }
                                                    }
                                                    // Keeps the first 500 values in row order before
                                                    // sorting. For example, 800 values are cut down to
                                                    // those from the earliest 500 qualifying rows, and
                                                    // then those are sorted.
                                                    if (d.Count > 500)
                                                    {
                                                        d = d.GetRange(0, 500);
                                                    }
                                                    d.Sort();
                                                    p1.SampleData = d;
                                                }
                                                p1.TranslationID = mapping.UniqueMappingID;
                                                p1.ObjectType = objType;
                                                _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(p1);
                                            }
                                            break;
                                    }
                                }
                            }

                            // Runs after every execution, including a null parameter or one that
                            // is not an ImportMapping, so the auto-edit flag never carries over to
                            // a later call.
                            _OpenEditTextReplacement = false;
                        },
                        param => { return true; });
                }
                return _EditTranslationCommand;
            }
        }
        #endregion
    }
}
