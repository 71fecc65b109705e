/*
 * Builds the lists of target fields a user can map to in the mapping editor popup, and supplies
 * default-value choices for the chosen field. LoadDataType fills _ImportFields from the
 * integration's object type. It expands key-value-pair fields into one entry per extended-data
 * item, then sorts the list and copies it into AllowedImportFields. The TranslationMappings change
 * handler calls UpdateImportFields or UpdateExportFields, which hide destinations that are already
 * mapped and apply the quick-search terms. Setting OutputField rebuilds DefaultValues from enum
 * values or yes/no. Provider handlers react to data-source edits and parameter entry by warning
 * the user, adding custom command fields and loading sample data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.DataHelper.DatabaseQuery.Generics;
using PriraVik.DataHelper.DatabaseQuery;
using PriraVik.DataHelper.DatabaseQuery.Binders;
using PriraVik.Integration.Business;
using PriraVik.Client.Infrastructure.Metrics;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        /// <summary>
        /// Rebuilds _ImportFields from scratch on each call and ends by assigning a new
        /// AllowedImportFields that holds the same Field objects. When IntegrationType is null it
        /// returns at once and leaves every list as it was.
        /// </summary>
        private void LoadDataType()
        {
            if (IntegrationType == null)
            {
                return;
            }

            _ImportFields = new List<Field>();

            // Insert_Update mode makes sure a script exists and exposes the integration input
            // fields as source fields. Every other mode instead adds two synthetic destination
            // entries ahead of the object fields.
            if (_IntegrationType.IntegrationMappingType == IntegrationImportExportType.Insert_Update)
            {
                #region ....
                if (Script == null)
                {
                    Script = new ScriptItem();
                }
                // A null, empty or whitespace-only method counts as missing and is replaced with
                // BasicScript.
                if (Script.Method == null || Script.Method.Trim() == "")
                {
                    Script.Method = BasicScript;
                }
                if (_AdditionalIntegrationData != null)
                {
                    // Entries containing the ⇒ separator are removed first, so calling this again
                    // does not pile up duplicate integration input entries. ToList takes a
                    // snapshot of the matches, because removing items from the collection while
                    // enumerating the query over it would throw.
                    if (_ImportSourceFields != null)
                    {
                        if (_ImportSourceFields.Where(k => k.FieldName.Contains("⇒")).Count() > 0)
                        {
                            foreach (ComboBoxRequiredField s in _ImportSourceFields.Where(k => k.FieldName.Contains("⇒")).ToList())
                            {
                                _ImportSourceFields.Remove(s);
                            }
                        }
                    }
                    // Each additional field becomes a source entry joined with ⇒. For example, key
                    // Weight with description "Pkg weight" gives "Integration Input
                    // Field⇒Weight⇒Pkg weight". That entry is what the removal step above strips
                    // out on the next call.
                    foreach (AdditionalField f in _AdditionalIntegrationData)
                    {
                        if (f.IntegrationLookupKey == false)
                        {
                            //Lookup fields cannot be exporting and just adds confusion
                            string d = "Integration Input Field⇒" + f.IntegrationKey + "⇒" + f.Description;
                            _ImportSourceFields.Add(new ComboBoxRequiredField(d));
                        }
                    }
                }
                #endregion
            }
            else
            {
                // The paths of both synthetic fields contain "**", and SortImportFields uses that
                // to pin them to the top of the list.
                Field tor = new Field()
                {
                    Description = " *** Concatenated Fields  ***",
                    FieldType = typeof(string),
                    EnumeratedValue = false,
                    FieldPath = " *** Concatenated Fields  ***",
                    KeyValuePairList = false
                };
                Field tor1 = new Field()
                {
                    Description = " *** Logic Field  ***",
                    FieldType = typeof(string),
                    EnumeratedValue = false,
                    FieldPath = " *** Logic Field  ***",
                    KeyValuePairList = false
                };
                // The order of these two adds does not decide their final position.
                // SortImportFields orders by description, so the concatenated entry ends up above
                // the logic entry.
                _ImportFields.Add(tor1);
                _ImportFields.Add(tor);
            }

            #region Get Object Fields

            try
            {
                // _ImportFields is passed by ref, so any synthetic fields added above are already
                // in the list that GetFields receives.
                ObjectsToFields.GetFields(IntegrationType.ObjectType, "", ref _ImportFields, "", true);

                // Only in Insert_Update mode, a field whose description exactly equals this label
                // is renamed to "▷ Integration ID (On Screen) ". A description that already
                // carries the suffix no longer matches.
                string intID = "▷ Integration ID";

                if (_IntegrationType.IntegrationMappingType == IntegrationImportExportType.Insert_Update)
                {
                    if (_ImportFields.Where(k => k.Description == intID).Count() > 0)
                    {
                        foreach (Field k in _ImportFields.Where(k => k.Description == intID).ToList())
                        {
                            k.Description = k.Description + " (On Screen) ";
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                string err = ex.Message.ToString();
            }
            #endregion

            // Changes to key-value-pair fields are collected in two lists and applied after the
            // loop. The ordered query reads _ImportFields lazily, and changing the list during the
            // loop would throw.
            List<Field> listToAdd = new List<Field>();
            List<Field> listToDelete = new List<Field>();

            foreach (Field f in _ImportFields.OrderBy(k => k.FieldPath))
            {
                if (f.KeyValuePairList == true)
                {
                    // The extended data service is resolved from the container separately for each
                    // key-value-pair field.
                    IExtendedData data = _Container.Resolve<IExtendedData>();
                    string name = f.FieldPath;
                    // The grouping key is the last segment of the path. For example,
                    // "->Shipment->Options" gives "Options", while a path without "->" is used
                    // whole.
                    int pos = name.LastIndexOf("->");
                    if (pos > -1)
                    {
                        name = name.Substring(pos + 2);
                    }

                    foreach (ExtendedDataItem e in data.Items.Where(k => k.GroupingKey == name))
                    {
                        #region Construct Key-Value pair field

                        Field newField = new Field();

                        newField.KeyValuePairList = true;
                        // Each child path extends the parent path. For example, an item with
                        // UniqueKey "K1" under "->Shipment->Options" gets the path
                        // "->Shipment->Options->K1".
                        newField.FieldPath = f.FieldPath + @"->" + e.UniqueKey;
                        newField.Description = e.Description;

                        // Items that carry an enumerated type keep that type, so
                        // PopulateDefaultValuesList can list its values when the type is an enum.
                        // All other items are typed as string.
                        if (e.EnumeratedType != null)
                        {
                            newField.FieldType = e.EnumeratedType;
                            newField.EnumeratedValue = true;
                        }
                        else
                        {
                            newField.FieldType = typeof(string);
                        }

                        #endregion

                        listToAdd.Add(newField);
                    }

                    // The parent is removed even when no extended item matches its grouping key.
                    // In that case the field disappears from the list with nothing in its place.
                    listToDelete.Add(f);  //remove after enumeration
                }
            }

            foreach (Field f in listToAdd)
            {
                _ImportFields.Add(f);
            }
            foreach (Field f in listToDelete)
            {
                _ImportFields.Remove(f);
            }

            // AdjustDefaultFields runs on the fully expanded list, before it is sorted and
            // published.
            AdjustDefaultFields();

            // Assigning a fresh collection makes the setter subscribe to its changes. The loop
            // then adds the same Field instances held in _ImportFields, so a change made to a
            // field object shows in both lists.
            AllowedImportFields = new ObservableCollection<Field>();

            SortImportFields();

            //Transfer fields to allowedImport, this way setting is just a reference
            foreach (Field f in _ImportFields)
            {
                AllowedImportFields.Add(f);
            }
        }

        /// <summary>
        /// Rebuilds AllowedExportFields from ImportSourceFields. It drops every source already used
        /// as a mapping destination and every Toolbox⇒ entry. Unlike UpdateImportFields, it applies
        /// no quick-search filter; the QuickSearch defaults below only keep the values non-null.
        /// </summary>
        private void UpdateExportFields()
        {

            #region Update Collections

            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            if (AllowedExportFields == null)
            {
                AllowedExportFields = new ObservableCollection<ComboBoxRequiredField>();
            }

            if (ImportSourceFields == null)
            {
                ImportSourceFields = new ObservableCollection<ComboBoxRequiredField>();
            }
            // Clearing keeps the same collection instance, so bindings and its CollectionChanged
            // subscription stay in place. Each later Add raises a property change through that
            // subscription.
            AllowedExportFields.Clear();

            if (QuickSearch == null)
            {
                QuickSearch = "";
            }
            if (QuickSearch1 == null)
            {
                QuickSearch1 = "";
            }

            foreach (ComboBoxRequiredField fld in ImportSourceFields)
            {
                // A source counts as mapped when any mapping's DestinationPath equals its
                // FieldName exactly, and the comparison is case-sensitive.
                if (TranslationMappings.Count(k => k.DestinationPath == fld.FieldName) < 1)
                {
                    if (fld.FieldName.Contains(@"Toolbox⇒") == false)
                    {
                        AllowedExportFields.Add(fld);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// For four specific rating and transit-time integration GUIDs, passes the given flag to
        /// SetRequied for the sender Zip and Country paths. Any other integration is left
        /// unchanged.
        /// </summary>
        private void SetRatingSender(bool required)
        {
            if (IntegrationType != null)
            {
                //Fixed Sender for Rating
                if (IntegrationType.IntegrationGUID == "BatchRate_All_ID_20151104")
                {
                    SetRequied("->Shipment->Sender->Zip", required);
                    SetRequied("->Shipment->Sender->Country", required);
                }
                if (IntegrationType.IntegrationGUID == "BatchRate_Simple_ID_20151104")
                {
                    SetRequied("->Shipment->Sender->Zip", required);
                    SetRequied("->Shipment->Sender->Country", required);
                }
                if (IntegrationType.IntegrationGUID == "BatchRate_PkgLTL_ID_20170329")
                {
                    SetRequied("->Shipment->Sender->Zip", required);
                    SetRequied("->Shipment->Sender->Country", required);
                }
                if (IntegrationType.IntegrationGUID == "BatchTransitTimes_ID_20151104")
                {
                    SetRequied("->Shipment->Sender->Zip", required);
                    SetRequied("->Shipment->Sender->Country", required);
                }
            }
        }

        /// <summary>
        /// Sorts by description, then moves the required fields and then the "**" synthetic fields
        /// to the front. The result is synthetic fields, then required fields, then the rest, each
        /// group in description order. For example, B, A(required), "** X" and C(required) become
        /// "** X", A, C, B. SetRatingSender is called with true before the grouping and false
        /// after, so the sender Zip and Country fields are placed among the required fields.
        /// </summary>
        private void SortImportFields()
        {
            if (_ImportFields == null)
            {
                _ImportFields = new List<Field>();
            }

            _ImportFields = _ImportFields.OrderBy(k => k.Description).ToList();

            SetRatingSender(true);

            List<Field> requiredFields = _ImportFields.Where(k => k.Required == true).ToList();
            List<Field> descriptionFields = _ImportFields.Where(k => k.FieldPath.Contains("**") == true).ToList();

            // Both groups are removed before being reinserted, so each field is moved rather than
            // copied.
            _ImportFields.RemoveAll(k => k.FieldPath.Contains("**") == true);
            _ImportFields.RemoveAll(k => k.Required == true);

            _ImportFields.InsertRange(0, requiredFields);
            _ImportFields.InsertRange(0, descriptionFields);

            SetRatingSender(false);
        }
        /// <summary>
        /// Re-sorts, then refills AllowedImportFields with the unmapped fields that pass the quick
        /// search. In import mode the terms come from QuickSearch, and from QuickSearch1 when
        /// ExportEnabled is true. A field passes only when its lowercased description contains
        /// every term.
        /// </summary>
        private void UpdateImportFields()
        {
            SortImportFields();

            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            if (AllowedImportFields == null)
            {
                AllowedImportFields = new ObservableCollection<Field>();
            }

            AllowedImportFields.Clear();

            if (QuickSearch == null)
            {
                QuickSearch = "";
            }
            if (QuickSearch1 == null)
            {
                QuickSearch1 = "";
            }

            // The text is lowercased and split on spaces with empty entries removed. For example,
            // "  Sender  ZIP " becomes ["sender","zip"].
            string[] terms = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (ExportEnabled == true)
            {
                terms = QuickSearch1.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            }

            if (this._ImportFields != null)
            {
                AllowedImportFields.Clear();
                foreach (Field fld in _ImportFields)
                {
                    // Import fields are matched against DestinationPath by FieldPath, while export
                    // sources are matched by FieldName.
                    if (TranslationMappings.Count(k => k.DestinationPath == fld.FieldPath) < 1)
                    {
                        // An empty search box for the active mode lets every unmapped field
                        // through without testing terms.
                        if (ImportEnabled == true)
                        {
                            if (QuickSearch == null || QuickSearch.Trim() == "")
                            {
                                AllowedImportFields.Add(fld);
                                continue;
                            }
                        }
                        if (ExportEnabled == true)
                        {
                            if (QuickSearch1 == null || QuickSearch1.Trim() == "")
                            {
                                AllowedImportFields.Add(fld);
                                continue;
                            }
                        }

                        if (terms.Length == 0)
                        {
                            AllowedImportFields.Add(fld);
                            continue;
                        }
                        else
                        {
                            // For example, the terms ["sender","zip"] match "Sender Zip Code" but
                            // not "Sender Country".
                            if (terms.All(s => fld.Description.ToLower().Contains(s)))
                            {
                                AllowedImportFields.Add(fld);
                                continue;
                            }
                        }
                    }
                }
            }

            // The first remaining field becomes OutputField, which rebuilds the default values.
            // When nothing passes the filter, OutputField keeps its previous value.
            if (AllowedImportFields.Count > 0)
            {
                OutputField = AllowedImportFields[0];
            }
        }

        /// <summary>
        /// Refreshes the list for the active mode, and import takes precedence when both modes are
        /// set. It then announces that TranslationMappings changed. Check marks on mapped fields
        /// are not updated while _MappingLoading is true.
        /// </summary>
        private void _TranslationMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ImportEnabled == true)
            {
                UpdateImportFields();
            }
            else if (ExportEnabled == true)
            {
                UpdateExportFields();
            }

            base.OnPropertyChanged("TranslationMappings");

            if (_MappingLoading == false)
            {
                UpdateCheckMarkOnMappedFields();
            }
        }
        /// <summary>
        /// Every assignment, including one with the same field, rebuilds the default value list and
        /// fires the default-mapping events.
        /// </summary>
        public Field OutputField
        {
            get { return _OutputField; }
            set
            {
                _OutputField = value;
                base.OnPropertyChanged("OutputField");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// For an enum field type, each value is keyed by its name and shown with its
        /// DescriptionAttribute text, or with the name when there is no such attribute. A bool
        /// field offers Yes and No. Any other type gets an empty list. The list is sorted by
        /// display text. When OutputField is null, DefaultValues is left untouched, but the events
        /// still fire.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputField != null)
            {
                //Add default items

                List<KeyValuePair<string, string>> fillList = new List<KeyValuePair<string, string>>();

                if (OutputField.FieldType.IsEnum == true)
                {
                    foreach (var nm in Enum.GetValues(OutputField.FieldType))
                    {
                        string s = nm.ToString();

                        // When several attributes are present, the last DescriptionAttribute wins.
                        // When attributes exist but none is a DescriptionAttribute, the display
                        // text stays the value's name.
                        var attribs = OutputField.FieldType.GetField(nm.ToString()).GetCustomAttributes(false);

                        if (attribs.Length == 0)
                        {
                            s = nm.ToString();
                        }
                        else
                        {
                            foreach (var attrib in attribs)
                            {
                                if (attrib is System.ComponentModel.DescriptionAttribute)
                                {
                                    s = ((System.ComponentModel.DescriptionAttribute)attrib).Description;
                                }
                            }
                        }

                        fillList.Add(new KeyValuePair<string, string>(nm.ToString(), s));
                    }
                }
                else if (OutputField.FieldType == typeof(bool))
                {
                    // bool.ToString gives the keys "True" and "False". Sorting by display text
                    // then puts No before Yes.
                    fillList.Add(new KeyValuePair<string, string>(true.ToString(), "Yes"));
                    fillList.Add(new KeyValuePair<string, string>(false.ToString(), "No"));
                }
                fillList = fillList.OrderBy(k => k.Value).ToList();

                // Assigning through the property runs this method again from the setter. That
                // inner call fills the new collection, and this call then clears and refills it,
                // so the final contents are the same.
                if (DefaultValues == null)
                {
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                }

                DefaultValues.Clear();

                foreach (KeyValuePair<string, string> f in fillList)
                {
                    DefaultValues.Add(f);
                }
            }

            // Runs after the list is rebuilt, so listeners see the current default values.
            FireDefaultMappingSelectedEvents();
        }
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                _DefaultValue = value;
                base.OnPropertyChanged("DefaultValue");
            }
        }

        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set
            {
                _DefaultValues = value;
                base.OnPropertyChanged("DefaultValues");
                // Assigning a collection clears it and refills it from the current OutputField
                // whenever OutputField is non-null.
                PopulateDefaultValuesList();
            }
        }

        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get { return _SelectedDefaultValue; }
            set
            {
                _SelectedDefaultValue = value;
                base.OnPropertyChanged("SelectedDefaultValue");
            }
        }
        /// <summary>
        /// The setter moves the CollectionChanged subscription from the old collection to the new
        /// one, so only the current collection raises events. Each add, remove or clear then
        /// re-announces the whole property.
        /// </summary>
        public ObservableCollection<ComboBoxRequiredField> AllowedExportFields
        {
            get
            {
                return _AllowedExportFields;
            }
            set
            {
                if (_AllowedExportFields != null)
                {
                    _AllowedExportFields.CollectionChanged -= _AllowedExportFields_CollectionChanged;
                }
                _AllowedExportFields = value;
                if (_AllowedExportFields != null)
                {
                    _AllowedExportFields.CollectionChanged += _AllowedExportFields_CollectionChanged;
                }
                base.OnPropertyChanged("AllowedExportFields");
            }
        }

        private void _AllowedExportFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnPropertyChanged("AllowedExportFields");
        }

        /// <summary>
        /// The setter subscribes to the assigned collection directly, so callers assign only
        /// non-null collections, as LoadDataType and UpdateImportFields do.
        /// </summary>
        public ObservableCollection<Field> AllowedImportFields
        {
            get
            {
                return _AllowedImportFields;
            }
            set
            {
                if (_AllowedImportFields != null)
                {
                    _AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
                }
                _AllowedImportFields = value;
                _AllowedImportFields.CollectionChanged += _AllowedImportFields_CollectionChanged;
                base.OnPropertyChanged("AllowedImportFields");
            }
        }

        private void _AllowedImportFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnPropertyChanged("AllowedImportFields");
        }

        public object AdditionalSettings
        {
            get { return _AdditionalSettings; }
            set
            {
                _AdditionalSettings = value;
                base.OnPropertyChanged("AdditionalSettings");
            }
        }


        public ObservableCollection<string> DefaultedValues
        {
            get
            {
                return _DefaultedValues;
            }
            set
            {
                _DefaultedValues = value;
                base.OnPropertyChanged("DefaultedValues");
            }
        }
        /// <summary>
        /// A parameterized source forces UpdateInsertRequired to false. Other source types leave it
        /// as it is.
        /// </summary>
        public DataSourceAndRelationships MappingSource
        {
            get { return _MappingSource; }
            set
            {
                _MappingSource = value;
                base.OnPropertyChanged("MappingSource");

                if (value != null && MappingSource.Type == LookupType.Parameterized)
                {
                    UpdateInsertRequired = false;
                }
            }
        }

        public bool ExportInsert
        {
            get { return _ExportInsert; }
            set
            {
                _ExportInsert = value;
                base.OnPropertyChanged("ExportInsert");
            }
        }

        public bool ExportUpdate
        {
            get { return _ExportUpdate; }
            set
            {
                _ExportUpdate = value;
                base.OnPropertyChanged("ExportUpdate");
            }
        }

        public bool InsertAllowed
        {
            get { return _InsertAllowed; }
            set
            {
                _InsertAllowed = value;
                base.OnPropertyChanged("InsertAllowed");
            }
        }

        public bool UpdateAllowed
        {
            get { return _UpdateAllowed; }
            set
            {
                _UpdateAllowed = value;
                base.OnPropertyChanged("UpdateAllowed");
            }
        }



        /// <summary>
        /// Acts only on payloads whose RequestorGUID matches this popup's _UniqueID, so edits
        /// requested by other popups are ignored. The warning runs before MappingSource is
        /// replaced, because it checks whether a previous source existed.
        /// </summary>
        private void EditProviderCompleted(EditProviderSourceRelationshipsPayload p)
        {
            if (_paramaterizedFields == null)
            {
                _paramaterizedFields = new List<string>();
            }

            if (p != null)
            {
                if (p.RequestorGUID == _UniqueID)
                {
                    WarnAboutDataSourceChange();

                    MappingSource = p.Relationships;

                    // Relationships are shown only for sources that are not parameterized. The
                    // parameters then become input fields, and the sample data is reloaded with no
                    // table.
                    if (MappingSource.Type == LookupType.Parameterized)
                    {
                        ShowRelationships = false;
                    }
                    else
                    {
                        ShowRelationships = true;
                    }
                    AddParamaterizedItems(p.Relationships.ParameterizedStrings);
                    LoadSampleData(null);
                }
            }
        }

        /// <summary>
        /// Publishes a warning only when mappings already exist and a data source was set before.
        /// Choosing the first source therefore raises no warning.
        /// </summary>
        private void WarnAboutDataSourceChange()
        {
            if (TranslationMappings == null || TranslationMappings.Count < 1)
            {
                return;
            }

            if (MappingSource == null)
            {
                return;
            }

            Message m = new Message() { Title = "Warning", MessageContents = "After changing the data source some mappings and user entry items may no longer be mapped correctly.  Please verify that all mappings are correctly mapped." };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
        }

        /// <summary>
        /// In import mode, each parameter name s becomes a text field flagged CustomCommand, with
        /// the key "_CustomCommand_" + s and the description s. For example, "OrderNo" gives
        /// "_CustomCommand_OrderNo". Keys that already exist are skipped, so calling it again adds
        /// nothing new.
        /// </summary>
        private void AddParamaterizedItems(ParamterizedString ps)
        {
            if (ps != null)
            {
                if (AdditionalIntegrationData != null)
                {
                    if (ImportEnabled == true)
                    {
                        foreach (string s in ps.Parameters)
                        {
                            string name = "_CustomCommand_" + s;
                            if (_AdditionalIntegrationData.Where(p => p.IntegrationKey == name).Count() < 1)
                            {
                                AdditionalField fld = new AdditionalField();
                                fld.IntegrationKey = name;
                                fld.Description = s;
                                fld.FieldType = AdditionalType.Text;
                                fld.Focused = false;
                                fld.CustomCommand = true;

                                if (AdditionalIntegrationData.Where(kq => kq.IntegrationKey == name).Count() < 1)
                                {
                                    AdditionalIntegrationData.Add(fld);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a Save result from the parameter entry dialog whose GUID matches
        /// _customParameterGUID. It finds the registered provider whose type full name equals the
        /// source's provider type, and the last match wins. It then resolves a live instance from
        /// the container and points it at the mapping's provider settings. For a parameterized
        /// source, it fills in the command and loads the returned records as sample data.
        /// </summary>
        private void CaptureLookupData(AdditionalDataSelectionMadePayload p)
        {
            try
            {
                if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.ProviderType == null)
                {
                    return;
                }

                if (p.GUID == _customParameterGUID)
                {
                    if (p.Status == PriraVik.Desktop.Integration.GUI.Events.Status.Save)
                    {
                        IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();

                        PriraVik.BusinessObjects.DataSource providerInformation = null;

                        foreach (PriraVik.BusinessObjects.DataSource ds in providerService.DataSourceProviders)
                        {
                            if (ds.ProviderType.FullName == MappingSource.Provider.ProviderType)
                            {
                                providerInformation = ds;
                            }
                        }

                        if (providerInformation == null)
                        {
                            // This exception is caught by the outer handler, so no message reaches
                            // the user and no sample data is loaded.
                            throw new Exception("Unable to resolve data provider for the selected source.");
                        }

                        PriraVik.Client.Infrastructure.DataSource.IDataSource RunningProvider
                            = (PriraVik.Client.Infrastructure.DataSource.IDataSource)_Container.Resolve(providerInformation.ProviderType);
                        RunningProvider.Provider = MappingSource.Provider;

                        if (MappingSource.Type == LookupType.Parameterized)
                        {
                            ParamterizedString ps = MappingSource.ParameterizedStrings;

                            // Values are keyed by field description. Two fields with the same
                            // description make Add throw, and the outer handler absorbs that, so
                            // nothing loads.
                            Dictionary<string, string> vals = new Dictionary<string, string>();
                            foreach (var f in p.Fields)
                            {
                                vals.Add(f.Description, f.Value.ToString());
                            }

                            string s = ps.GetString(vals);

                            System.Data.DataTable dt = new System.Data.DataTable();

                            // A failing command publishes an error message containing the
                            // provider's exception text. An empty table is loaded in its place,
                            // which clears the sample data.
                            try
                            {
                                dt = RunningProvider.GetRecords(s);
                            }
                            catch (Exception ex)
                            {
                                dt = new System.Data.DataTable();
                                Message m = new Message() { Title = "SQL Error", MessageContents = "The SQL statement failed.  Please correct your custom command." + Environment.NewLine + ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }

                            LoadSampleData(dt);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // Resets the flag after processing, including when an exception was swallowed. The
            // early return taken when no provider type is set exits before reaching this line.
            _showingCaptureAddlData = false;
        }

        public bool UpdateInsertRequired
        {
            get { return _UpdateInsertRequired; }
            set
            {
                _UpdateInsertRequired = value;
                base.OnPropertyChanged("UpdateInsertRequired");
            }
        }

        public bool Loading
        {
            get { return _Loading; }
            set { _Loading = value; base.OnPropertyChanged("Loading"); }
        }

        public string LoadingMessage
        {
            get { return _LoadingMessage; }
            set { _LoadingMessage = value; base.OnPropertyChanged("LoadingMessage"); }
        }
    }
}
