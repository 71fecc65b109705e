/*
 * Keeps the user-entered additional fields, the import source list, the import fields and the
 * translation mappings consistent with one another, and exposes the commands that add, edit and
 * delete those fields and the logical mappings. Field edits come back through SaveField or through
 * changes to the additional-field collection, and both lead to AddAdditionalLookupFieldsToMapping.
 * That method rebuilds the derived lists and then calls UpdateImportFields. Editors are not opened
 * directly: a configured popup view model is published on OpenPopupWindow. Logical mappings are
 * matched by UniqueID, and BasicScript produces a starter script for the integration's object
 * type.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper;
using BOC = PriraVik.BusinessObjects;
using System.Collections.Specialized;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
	public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
	{
        #region [Properties]

        /// <summary>
        /// Brings the derived lists up to date with the additional fields. Non-lookup-key fields
        /// are added to the source choices, the field entries whose path is one of keys are removed
        /// from _ImportFields, and mapping descriptions are refreshed. Mappings that target key
        /// paths no longer present are dropped, and UpdateImportFields runs last.
        /// </summary>
        private void AddAdditionalLookupFieldsToMapping()
        {
            // Skipped while keys are being loaded, so that bulk loading does not trigger a rebuild
            // on every change.
            if (_loadingKeys)
                return;
            if (_AdditionalIntegrationData == null)
                return;

            List<Field> _lookupFields = new List<Field>();
            foreach (var appFld in _AdditionalIntegrationData)
            {
                // Fields flagged as integration lookup keys are left out of the source choices, so
                // they cannot be picked as a mapping source.
                if (!appFld.IntegrationLookupKey)
                {

                    // The first such field creates an empty source list through the property when
                    // none exists yet.
                    if (_ImportSourceFields == null)
                        ImportSourceFields = new ObservableCollection<ComboBoxRequiredField>();

                    // The key is part of the label, so two fields with the same description still
                    // get separate entries. For example, a field with description "Order" and key
                    // "K1" becomes "Order   ~   intg key:K1".
                    string appFldName = appFld.Description + "   ~   intg key:" + appFld.IntegrationKey;
                    // Every entry with the same label is removed before one is added. Re-running
                    // the method therefore never duplicates a label, and the entry moves to the
                    // end of the list.
                    if (_ImportSourceFields.Where(k => k.FieldName == appFldName).Count() > 0)
                    {
                        foreach (var e in _ImportSourceFields.Where(k => k.FieldName == appFldName).ToList())
                        {
                            _ImportSourceFields.Remove(e);
                        }

                    }
                    _ImportSourceFields.Add(new ComboBoxRequiredField(appFldName));
                }
                
            }
            _lookupFields = _lookupFields.OrderBy(k => k.FieldPath).ToList();
            // Each element of keys is a field path. Every import field with that path is removed,
            // and ToList takes a snapshot so the collection is not changed while it is being
            // enumerated.
            foreach (var key in keys)
            {
                if (_ImportFields.Where(k => k.FieldPath == key).Count() > 0)
                {
                    foreach (var mf in _ImportFields.Where(k => k.FieldPath == key).ToList())
                    {
                        _ImportFields.Remove(mf);
                    }
                }
            }

            foreach (var f in _lookupFields)
            {
                _ImportFields.Insert(0, f);
            }

            foreach (Field fld in _ImportFields)
            {
                // The copy is removed and reinserted so that the collection raises a change for
                // the new description. The index comes from the filtered list lannevel, not from
                // _TranslationMappings, so the mapping can move to a different position.
                if (_TranslationMappings.Where(k => k.DestinationPath == fld.FieldPath).Count() > 0)
                {
                    var lannevel = _TranslationMappings.Where(k => k.DestinationPath == fld.FieldPath).ToList();
                    foreach (var m in lannevel)
                    {
                        m.DestinationDescription = fld.Description;
                        var idx = lannevel.IndexOf(m);
                        _TranslationMappings.Remove(m);
                        _TranslationMappings.Insert(idx, m);
                    }
                }
            }
            // Raised once after the loop so that bindings reread the reordered mappings.
            OnPropertyChanged("TranslationMappings");

            // Mappings to drop are collected first and removed afterwards, so _TranslationMappings
            // is never changed while a query over it is running.
            List<ImportMapping> remm = new List<ImportMapping>();

            foreach (var key in keys)
            {
                // A mapping is dropped only when it points at a key path and no import field
                // carries that path. The loop above has just removed such fields.
                if (_TranslationMappings.Where(k => k.DestinationPath == key).Count() > 0 && _ImportFields.Where(k => k.FieldPath == key).Count() == 0)
                {
                    remm.AddRange(_TranslationMappings.Where(k => k.DestinationPath == key).ToList());
                }
            }

            foreach (var rm in remm)
            {
                _TranslationMappings.Remove(rm);
            }
            // Runs after all list changes, so it sees the final state of the mappings and fields.
            UpdateImportFields();
        }

        /// <summary>
        /// Any change to the additional-field collection (add, remove, move or reset) leads to a
        /// full rebuild rather than an update for the changed item.
        /// </summary>
        void _AdditionalIntegrationData_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            AddAdditionalLookupFieldsToMapping();

        }

        #endregion
        #region [Commands]

        /// <summary>
        /// Confirms removal of an AdditionalField and then removes it from
        /// AdditionalIntegrationData. Any other parameter type is ignored. The command is created
        /// on first access and reused afterwards.
        /// </summary>
        public ICommand DeleteKeyCommand
        {
            get
            {
                if (_DeleteKeyCommand == null)
                {
                    _DeleteKeyCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is AdditionalField)
                        {
                            AdditionalField f = (AdditionalField)param;
                            DialogBox db = new DialogBox
                            {
                                Title = "Delete?",
                                Message = "Are you sure you wish to remove the `" + f.Description + "` user entry field?"

                            };

                            db.Buttons.Yes = true;
                            db.Buttons.No = true;

                            // Starts as Ok, so only an explicit Yes from the dialog leads to
                            // removal.
                            DialogBoxStatus dr = DialogBoxStatus.Ok;

                            // The dialog is shown from DoWork and its answer is stored in dr. The
                            // removal happens in RunWorkerCompleted, after the answer is known.
                            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

                            bw.DoWork += (s, args) =>
                            {
                                var display = _Container.Resolve<DialogBoxService>();
                                dr = display.Show(db);
                            };

                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                if (dr == DialogBoxStatus.Yes)
                                {
                                    //remove field
                                    AdditionalIntegrationData.Remove(f);
                                }
                            };

                            bw.RunWorkerAsync();

                        }

                    }, (param) => { return true; });
                }
                return _DeleteKeyCommand;
            }
        }

        /// <summary>
        /// Opens the search-field popup for an existing AdditionalField. It passes the same
        /// instance as Field, not a copy.
        /// </summary>
        public ICommand EditKeyCommand
        {
            get
            {
                if (_EditKeyCommand == null)
                {
                    _EditKeyCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is AdditionalField)
                        {
                            List<string> k = new List<string>();
                            if (_ImportSourceFields != null)
                                k = _ImportSourceFields.ToList().Select(s => s.FieldName).ToList();

                            // List.Remove drops only the first match. The placeholder "~~ Select
                            // Mapping ~~" is therefore removed twice, which clears up to two
                            // copies before a single one is put back at the top.
                            k.Remove(" *** Logic Field  ***");
                            k.Remove("~~ Select Mapping ~~");
                            k.Remove("~ Auto-Increment Field Number ~");
                            k.Remove(" *** Concatenated Fields  ***");
                            k.Remove("~~ Select Mapping ~~");
                            k.Insert(0, "~~ Select Mapping ~~");
                            AdditionalSearchFieldPopupViewModel viewModel = _Container.Resolve<AdditionalSearchFieldPopupViewModel>();


                            viewModel.Columns = k;
                            viewModel.BatchSubPull = BatchSubPull;
                            // The parent object type is only needed when batch sub-pulls are
                            // enabled.
                            if (viewModel.BatchSubPull)
                            {
                                viewModel.BatchSubPullType = IntegrationType.BatchMergeable.ParentObjectType;
                            }
                            // When the source supplies only defaults, the popup disables the
                            // integration field lookup.
                            if (DefaultsOnlySource)
                                viewModel.IntegrationFieldLookup = false;

                            viewModel.Field = (AdditionalField)param;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }

                    }, (param) => { return true; });
                }
                return _EditKeyCommand;
            }
        }

        /// <summary>
        /// Stores the result of the field popup. A field whose IntegrationKey already exists
        /// updates the first matching entry in place, and any other field is appended.
        /// </summary>
        private void SaveField(AdditionalField f)
        {
            if (AdditionalIntegrationData == null)
                AdditionalIntegrationData = new ObservableCollection<AdditionalField>();
            if (AdditionalIntegrationData.Where(k => k.IntegrationKey == f.IntegrationKey).Count() > 0) //edit existing
            {
                AdditionalField old = AdditionalIntegrationData.Where(k => k.IntegrationKey == f.IntegrationKey).First();
                var i = _AdditionalIntegrationData.IndexOf(old);
                // The entry is removed and then re-inserted at index 0 rather than at its old
                // position, so an edited field moves to the top of the list.
                AdditionalIntegrationData.Remove(old);
                old.Description = f.Description;
                old.FieldType = f.FieldType;
                old.IntegrationKey = f.IntegrationKey;
                old.IntegrationLookupKey = f.IntegrationLookupKey;
                old.SelectionValues = f.SelectionValues;
                old.Translations = f.Translations;
                old.DataColumnMapping = f.DataColumnMapping;
                old.Value = f.Value;
                AdditionalIntegrationData.Insert(0, old);
                // The update branch raises the change and rebuilds the mappings explicitly. The
                // add branch only calls Add.
                base.OnPropertyChanged("AdditionalIntegrationData");
                AddAdditionalLookupFieldsToMapping();
                return;
            }
            AdditionalIntegrationData.Add(f);
        }

        /// <summary>
        /// Returns the first entry whose FieldName equals name. When the list is null or has no
        /// match, it returns a new empty ComboBoxRequiredField instead of null.
        /// </summary>
        private ComboBoxRequiredField GetField(string name, List<ComboBoxRequiredField> l)
        {
            if (l != null && l.Where(k => k.FieldName == name).Count() > 0)
                return l.Where(k => k.FieldName == name).FirstOrDefault();
            else
                return new ComboBoxRequiredField { };
        }

        /// <summary>
        /// Opens the popup for a new AdditionalField, assigning it the first element of keys that
        /// no existing field uses yet.
        /// </summary>
        public ICommand AddFieldCommand
        {
            get
            {
                return _AddFieldCommand ?? (_AddFieldCommand = new RelayCommand((param) =>
                {
                    List<string> s = new List<string>();
                    // Builds the list of free keys. For example, with keys A, B and C, where A and
                    // C are already used, s holds only B. If either collection is null, s stays
                    // empty and the error below is shown.
                    if (AdditionalIntegrationData != null && keys != null)
                    {
                        foreach (string key in keys)
                        {
                            if (AdditionalIntegrationData.Where(k => k.IntegrationKey == key).Count() < 1)
                                s.Add(key);
                        }
                    }
                    // No key is free, so the user is told the limit has been reached and no popup
                    // opens.
                    if (s.Count < 1)
                    {
                        Message msg = new Message
                        {
                            Title = "Error",
                            MessageContents = "You have entered the maximum number of user fields.  Please consider using an integration event to capture any additional needed information."
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        return;
                    }

                    AdditionalField f = new AdditionalField();
                    // AdditionalIntegrationData cannot be null here, because a null collection
                    // leaves s empty and the method returns above. The very first field gets the
                    // default description.
                    if (AdditionalIntegrationData.Count < 1)
                        f.Description = "Integration ID";


                    if (_ImportSourceFields == null)
                        _ImportSourceFields = new ObservableCollection<ComboBoxRequiredField>();

                    List<string> lst = _ImportSourceFields.ToList().Select(s1 => s1.FieldName).ToList();
                    lst.Remove(" *** Logic Field  ***");
                    lst.Remove("~~ Select Mapping ~~");
                    lst.Remove("~ Auto-Increment Field Number ~");
                    lst.Remove(" *** Concatenated Fields  ***");
                    lst.Remove("~~ Select Mapping ~~");
                    // Unlike the edit command, the add command offers the parameterized fields as
                    // columns and sorts the list before the placeholder is put first.
                    if (_paramaterizedFields != null)
                        lst.AddRange(_paramaterizedFields);
                    lst.Sort();
                    lst.Insert(0, "~~ Select Mapping ~~");

                    f.IntegrationKey = s[0];
                    AdditionalSearchFieldPopupViewModel viewModel = _Container.Resolve<AdditionalSearchFieldPopupViewModel>();

                    viewModel.Columns = lst;
                    viewModel.BatchSubPull = BatchSubPull;
                    if (viewModel.BatchSubPull)
                    {
                        viewModel.BatchSubPullType = IntegrationType.BatchMergeable.ParentObjectType;
                    }
                    // With a defaults-only source, the new field is not a lookup key, and the
                    // popup's lookup and custom-command options are disabled.
                    if (DefaultsOnlySource)
                    {
                        f.IntegrationLookupKey = false;
                        viewModel.IntegrationFieldLookup = false;
                        viewModel.NotCustomCommandField = false;
                    }
                    viewModel.Field = f;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                }, (param) => { return true; }));
            }
        }

        /// <summary>
        /// Replaces the logical mapping with the same UniqueID, or adds it if none matches. Every
        /// entry with that ID is removed first, and in both branches the mapping ends up last in
        /// the list.
        /// </summary>
        private void UploadLogicalMapping(LogicalMappingItem m)
        {
            if (LogicalMappings == null)
                LogicalMappings = new ObservableCollection<LogicalMappingItem>();

            if (LogicalMappings.Where(k => k.UniqueID == m.UniqueID).Count() > 0)
            {
                foreach (var lm in LogicalMappings.Where(k => k.UniqueID == m.UniqueID).ToList())
                {
                    LogicalMappings.Remove(lm);
                }
                LogicalMappings.Add(m);
            }
            else
                LogicalMappings.Add(m);
        }

        public ICommand AddLogicalMappingCommand
        {
            get
            {
                return _AddLogicalMappingCommand ?? (_AddLogicalMappingCommand = new RelayCommand((param) =>
                {
                    ShowLogicalMapping(new LogicalMappingItem());
                }, (param) => { return true; }));
            }
        }

        /// <summary>
        /// Opens the logical-mapping editor for m. The popup gets the same _ImportFields
        /// collection, but a new list of source field names copied from _ImportSourceFields.
        /// </summary>
        private void ShowLogicalMapping(LogicalMappingItem m)
        {
            EditLogicalMappingPopupViewModel viewModel = _Container.Resolve<EditLogicalMappingPopupViewModel>();
            viewModel.ImportFields = _ImportFields;
            viewModel.IntegrationType = _IntegrationType;
            viewModel.AllowedImportFields = AllowedImportFields;
            ObservableCollection<string> l = new ObservableCollection<string>();
            foreach(ComboBoxRequiredField icbrf in _ImportSourceFields)
            {
                l.Add(icbrf.FieldName);
            }
            viewModel.ImportSourceFields = l;
            viewModel.SampleData = this.SampleData;
            viewModel.Mapping = m;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
        }

        public ICommand EditLogicalCommand
        {
            get
            {
                return _EditLogicalCommand ?? (_EditLogicalCommand = new RelayCommand((param) =>
                {
                    // The existing item itself is passed to the editor, not a copy.
                    LogicalMappingItem m = (LogicalMappingItem)param;
                    ShowLogicalMapping(m);

                }, (param) => { return true; }));
            }
        }
        public ICommand CloneLogicalCommand
        {
            get
            {
                return _CloneLogicalCommand ?? (_CloneLogicalCommand = new RelayCommand((param) =>
                {
                    if (param != null && param is LogicalMappingItem)
                    {
                        // The clone gets an empty description and a new GUID as its UniqueID.
                        // Because of the new ID, UploadLogicalMapping adds it as a new entry
                        // instead of replacing the mapping it was cloned from.
                        LogicalMappingItem m = ((LogicalMappingItem)param).Clone();
                        m.Description = "";
                        m.UniqueID = Guid.NewGuid().ToString();
                        ShowLogicalMapping(m);
                    }
                }, (param) => { return true; }));
            }
        }
        public ICommand DeleteLogicalCommand
        {
            get
            {
                // Removes the given instance from LogicalMappings. Any other parameter type is
                // ignored.
                return _DeleteLogicalCommand ?? (_DeleteLogicalCommand = new RelayCommand((param) =>
                {
                    if (param != null && param is LogicalMappingItem)
                    {
                        LogicalMappingItem m = (LogicalMappingItem)param;
                        LogicalMappings.Remove(m);
                    }

                }, (param) => { return true; }));
            }
        }


        #endregion
        #region [Methods]
        /// <summary>
        /// Builds a C# code template that casts o to the integration's object type. For example, if
        /// ObjectType renders as "Item", the result is "if (o is Item)", an opening brace, "var obj
        /// = (Item)o;" with a placeholder comment, and a closing brace, each on its own line.
        /// </summary>
        private string BasicScript
        {
            get
            {
                string s = "if (o is " + IntegrationType.ObjectType.ToString() + ")" + Environment.NewLine;
                s += "{" + Environment.NewLine;
                s += "\tvar obj = (" + IntegrationType.ObjectType.ToString() + ")o;" + Environment.NewLine;
                s += "\t// do custom modification here " + Environment.NewLine;
                s += "}" + Environment.NewLine;

                return s;
            }
        }

        #endregion

    }
}
