/*
 * Backs the part of a mapping popup where the user adds one field mapping at a time, plus the
 * bound flags that drive that form. Two lazily built commands read the current form state (the
 * selected source label, the chosen output field, the default-value switches) and append a new
 * ImportMapping to TranslationMappings, one command for export and one for import. Mappings that
 * need more detail (logic, concatenation, auto-increment, text conversion) are added first and
 * then handed to an editor, either by publishing an event through the event aggregator with the
 * mapping's UniqueMappingID or by running the edit-translation command. After a mapping is added,
 * ClearColumnAddMapping resets the form and the new mapping becomes the selection. The boolean
 * properties below tell the view which default-value input to show and raise the change
 * notifications the form depends on.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.ImportTemplate.Transform;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Forms;
using ImportExport = PriraVik.Client.Infrastructure.Events.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region Commands
        /// <summary>
        /// Adds an export mapping. Here InputSourceField names the export destination and
        /// OutputField names the object field that supplies the value, which is the reverse of the
        /// import command. The command is created once and cached in its backing field, and its
        /// can-execute delegate always returns true, so the guard checks inside the execute
        /// delegate are the only gate.
        /// </summary>
        public System.Windows.Input.ICommand AddExportMappingCommand
        {
            get
            {
                if (_AddExportMappingCommandCommand == null)
                    _AddExportMappingCommandCommand = new RelayCommand(delegate (object param)
                    {
                        // No mapping is added while the field is null or still shows the
                        // placeholder entry, and these returns also skip the check-mark refresh at
                        // the end.
                        if (_InputSourceField == null) { return; }
                        if (_InputSourceField == "~~ Select Mapping ~~") { return; }
                        try
                        {
                            // In default-value mode the destination is set to a constant, and no
                            // source field or editor is involved.
                            if (DefaultValueMappingExport)
                            {
                                ImportMapping m = new ImportMapping();
                                m.DestinationDescription = InputSourceField;
                                m.DestinationPath = InputSourceField;
                                m.Source.DefaultValue = DefaultValue;
                                TranslationMappings.Add(m);
                            }
                            else
                            {
                                if(InputSourceField == "~~ Select Mapping ~~") { return; }
                                // The output list holds marker entries besides real fields.
                                // Choosing the logic marker adds an empty logic mapping and
                                // publishes an event so a logic editor can fill it in.
                                if (OutputField.FieldPath == " *** Logic Field  ***")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.Source = new TranslationMapping();
                                    m.Source.MappedColumn = new DataColumn();
                                    m.DestinationDescription = InputSourceField;
                                    m.DestinationPath = InputSourceField;
                                    m.Source.LogicItem = new LogicStatements();
                                    m.Source.MappedColumn = new DataColumn();
                                    m.Source.ConcatenatedColumns = new Concatenations();
                                    m.Source.DefaultValue = null;
                                    TranslationMappings.Add(m);
                                    var payload = new EditLogicStatementPayload();
                                    payload.ExportField = true;
                                    payload.ExportFieldName = InputSourceField;
                                    List<Field> fields = new List<Field>();
                                    // Builds the list of object fields the logic editor can refer
                                    // to, based on the integration's object type.
                                    ObjectsToFields.GetFields(IntegrationType.ObjectType, "", ref fields, "",true);
                                    payload.ObjectFields = fields;
                                    payload.SampleData = new System.Data.DataTable();
                                    // Export logic always produces text here, and it has no sample
                                    // rows, so it gets an empty DataTable.
                                    payload.OutputType = typeof(string);
                                    payload.MappingType = ImportExport.Export;
                                    payload.LogicStatement = new LogicStatements();
                                    // The editor gets the mapping's UniqueMappingID so its result
                                    // can be matched to the mapping just added.
                                    payload.UniqueID = m.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditLogicStatement>().Publish(payload);
                                }
                                else if (OutputField.FieldPath == " *** Concatenated Fields  ***")
                                {
                                    var f = ImportSourceFields.Select(s => s.FieldName).ToList();
                                    f.Remove(" *** Concatenated Fields  ***");
                                    ImportMapping m = new ImportMapping();
                                    m.Source = new TranslationMapping();
                                    m.Source.MappedColumn = new DataColumn();
                                    m.DestinationDescription = InputSourceField;
                                    m.DestinationPath = InputSourceField;
                                    m.Source.ConcatenatedColumns = new Concatenations();
                                    m.Source.DefaultValue = "";
                                    TranslationMappings.Add(m);
                                    var payload = new EditDataConcatenationPayload();
                                    payload.Columns.AddRange(ImportSourceFields.Select(s => s.FieldName).ToArray());
                                    payload.MappingType = ImportExport.Export;
                                    payload.ObjectFields = _ImportFields;
                                    payload.TranslationID = m.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(payload);
                                }
                                else
                                {
                                    // For an ordinary object field, the field path becomes the
                                    // source column. This relies on a new ImportMapping already
                                    // carrying a Source with a MappedColumn, since neither is
                                    // created here.
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = InputSourceField;
                                    m.DestinationPath = InputSourceField;
                                    var itm= m.Source.MappedColumn.SourceColumnName = OutputField.FieldPath;
                                    // For an enum field, a text conversion is attached that turns
                                    // each member name into its Description text. For example, a
                                    // member Pending described as "Awaiting®" yields the pair
                                    // ("Pending", "Awaiting"). Members without a description give
                                    // an empty name and are left out of the list.
                                    if (OutputField.FieldType.IsEnum)
                                    {
                                        var translationlists=new List<ConversionItem>();
                                        foreach(var enm in Enum.GetValues(OutputField.FieldType))
                                        {
                                            var friendlyname=GetEnumName(enm);
                                            if (friendlyname != null && friendlyname != "")
                                            {
                                                friendlyname = friendlyname.Replace("®", "");
                                                translationlists.Add(new ConversionItem(enm.ToString(), friendlyname));
                                            }
                                                
                                        }
                                        TranslationItem tlitm = new TranslationItem();
                                        tlitm.ManipulationType = Manipulations.TextConversion;
                                        tlitm.SetObject(translationlists);
                                        m.Source.MappedColumn.Manipulations.TranslationItems.Add(tlitm);
                                    }
                                    TranslationMappings.Add(m);
                                }

                            }
                            // ClearColumnAddMapping resets the form, and Last() then selects the
                            // mapping appended by whichever branch ran.
                            ClearColumnAddMapping();
                            SelectedMapping = TranslationMappings.Last();
                        }
                        catch (Exception ex)
                        {
                            // Any exception during the add is caught here, so the command itself
                            // never throws. The check-mark refresh below still runs.
                            var msg = ex.Message;
                        }
                        // Refreshes the markers that show which fields already have a mapping. It
                        // runs after both success and a caught exception.
                        UpdateCheckMarkOnMappedFields();
                    }, delegate (object param)
                    {
                        return true;
                    });
                return _AddExportMappingCommandCommand;


            }
        }
        /// <summary>
        /// Reads the DescriptionAttribute text of an enum member through reflection. It looks up
        /// the public static field whose name matches value.ToString() and returns the Description
        /// of the first attribute whose runtime type is exactly DescriptionAttribute, so subclasses
        /// of that attribute are not matched. A null value, a value with no matching field, or a
        /// member without the attribute gives "", which the enum branch above treats as "skip this
        /// member".
        /// </summary>
        private string GetEnumName(object value)

        {

                string retVal = "";

                if (value != null)
                {
                    var attributeType = typeof(DescriptionAttribute);
                    FieldInfo fi = value.GetType().GetField(value.ToString());
                    if (fi != null)
                    {
                        foreach (Attribute attribute in fi.GetCustomAttributes(false))
                        {
                            if (attribute.GetType() == attributeType)
                            {
                                return ((DescriptionAttribute)attribute).Description;
                            }
                        }
                    }
                }

                
                return retVal;



        }
        

        /// <summary>
        /// Adds an import mapping. Here OutputField is the destination property and
        /// InputSourceField is the chosen source column or special entry. Like the export command,
        /// it is built once, cached, and always reports that it can execute.
        /// </summary>
        public ICommand AddMappingCommand
        {
            get
            {
                if (_AddMappingCommand == null)
                    _AddMappingCommand = new RelayCommand(delegate (object param)
                    {
                        // An output field is required for every import branch, because each one
                        // reads its description, path or type.
                        if(OutputField==null)
                        {
                            return;
                        }
                        try
                        {
                            // A default-value mapping stores a constant. For bool and enum
                            // destinations the value comes from the key of the selected list
                            // entry, and for all other types it comes from the free-text
                            // DefaultValue, matching the two derived properties further down.
                            if (DefaultValueMapping)
                            {
                                ImportMapping m = new ImportMapping();
                                m.DestinationDescription = OutputField.Description;
                                m.DestinationPath = OutputField.FieldPath;
                                // The destination type is kept as an assembly-qualified name
                                // string.
                                m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                if (DefaultValueMappingList)
                                {
                                    m.Source.DefaultValue = SelectedDefaultValue.Key;
                                }
                                else
                                {
                                    m.Source.DefaultValue = DefaultValue;
                                }                                
                                TranslationMappings.Add(m);
                            }
                            else if (InputSourceField != "~~ Select Mapping ~~")
                            {
                                // These fixed source labels do not name columns. Each one is
                                // stored as an arrow-prefixed token in SourceColumnName in place
                                // of the displayed label.
                                if (InputSourceField == "Sender Account")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->SenderAccountPath";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "Sender Name")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->SenderNamePath";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "Integration ID Unparsed")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->IntegrationIDUnparsed";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "PriraVik Authenticated User")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->PriraVikAuthenticatedUserName";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "PriraVik Authenticated Group")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->PriraVikAuthenticatedGroupName";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "Windows Machine Name")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->WindowsMachineNamePath";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "Windows User Name")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    m.Source.MappedColumn.SourceColumnName = "->WindowsUserNamePath";
                                    TranslationMappings.Add(m);
                                }
                                else if (InputSourceField == "~ Auto-Increment Field Number ~")
                                {
                                    ImportMapping m = new ImportMapping();
                                    m.Source = new TranslationMapping();
                                    m.Source.MappedColumn = null;
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.Source.ConcatenatedColumns = null;
                                    m.Source.LogicItem = null;
                                    m.Source.DefaultValue = "";
                                    m.Source.AutoIncrementItem = new AutoIncrementItem() { StartingIndex = 1, TextAppendingType = TextAppendingType.Front, Enabled = true, UniqueID = Guid.NewGuid().ToString() };
                                    TranslationMappings.Add(m);

                                    var payload = new EditAutoIncrementPayload();
                                    payload.Item = m.Source.AutoIncrementItem;
                                    payload.UniqueID = m.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(payload);

                                }
                                else if (InputSourceField == " *** Logic Field  ***")
                                {
                                    var payload = new EditLogicStatementPayload();
                                    foreach (System.Data.DataColumn c in this.SampleData.Columns)
                                    {
                                        payload.Columns.Add(c.ColumnName);
                                    }
                                    if(OutputField!=null)
                                    {
                                        payload.OutputType = OutputField.FieldType;
                                    }
                                    
                                    payload.SampleData = this.SampleData;
                                    payload.MappingType = ImportExport.Import;
                                    ImportMapping m = new ImportMapping();
                                    m.Source = new TranslationMapping();
                                    m.Source.MappedColumn = new DataColumn();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    // In this branch the destination type is stored as the type's
                                    // FullName, for example "System.Int32", rather than in the
                                    // assembly-qualified form used by the other branches.
                                    m.DestinationTypeString = OutputField.FieldType.FullName;
                                    m.Source.ConcatenatedColumns = new Concatenations();
                                    m.Source.LogicItem = new LogicStatements();
                                    m.Source.DefaultValue = "";
                                    TranslationMappings.Add(m);
                                    payload.LogicStatement = m.Source.LogicItem;
                                    payload.UniqueID = m.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditLogicStatement>().Publish(payload);

                                }
                                else if (InputSourceField == " *** Concatenated Fields  ***")
                                {
                                    List<string> f = ImportSourceFields.Select(s => s.FieldName).ToList();
                                    f.Remove(" *** Concatenated Fields  ***");
                                    f.Remove(" *** Logic Field  ***");
                                    ImportMapping m = new ImportMapping();
                                    m.Source = new TranslationMapping();
                                    m.Source.MappedColumn = new DataColumn();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.Source.ConcatenatedColumns = new Concatenations();
                                    m.Source.DefaultValue = "";
                                    TranslationMappings.Add(m);
                                    var payload = new EditDataConcatenationPayload();
                                    payload.Columns.AddRange(ImportSourceFields.Select(s => s.FieldName).ToArray());
                                    payload.SampleData = SampleData;
                                    payload.TranslationID = m.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(payload);
                                }
                                else
                                {

                                    // An ordinary column maps straight to the destination
                                    // property.
                                    ImportMapping m = new ImportMapping();
                                    m.DestinationDescription = OutputField.Description;
                                    m.DestinationPath = OutputField.FieldPath;
                                    m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    // A bool destination gets a text conversion that turns common
                                    // spellings into "True" or "False". For example, "Y", "1",
                                    // "Yes", "T" and "TRUE" all become "True", and "N", "0", "No",
                                    // "F" and "FALSE" all become "False". Spellings outside the
                                    // list are not covered, and the match depends on how the
                                    // conversion compares text.
                                    if (OutputField.FieldType == typeof(bool))
                                    {
                                        var translationlists = new List<ConversionItem>();
                                        translationlists.Add(new ConversionItem("Y", "True"));
                                        translationlists.Add(new ConversionItem("1", "True"));
                                        translationlists.Add(new ConversionItem("Yes", "True"));
                                        translationlists.Add(new ConversionItem("No", "False"));
                                        translationlists.Add(new ConversionItem("N", "False"));
                                        translationlists.Add(new ConversionItem("0", "False"));
                                        translationlists.Add(new ConversionItem("TRUE", "True"));
                                        translationlists.Add(new ConversionItem("FALSE", "False"));
                                        translationlists.Add(new ConversionItem("F", "False"));
                                        translationlists.Add(new ConversionItem("T", "True"));
                                        TranslationItem tlitm = new TranslationItem();
                                        tlitm.ManipulationType = Manipulations.TextConversion;
                                        tlitm.SetObject(translationlists);
                                        m.Source.MappedColumn.Manipulations.TranslationItems.Add(tlitm);
                                    }
                                    m.Source.MappedColumn.SourceColumnName = InputSourceField;
                               
                                    // Bool and enum destinations then open the text-replacement
                                    // editor right away, so the user can review or extend the
                                    // value conversion.
                                    bool showedit = false;
                                    if(OutputField.FieldType.IsEnum || OutputField.FieldType==typeof(bool))
                                    {
                                        showedit = true;

                                    }
                                    TranslationMappings.Add(m);
                               
                                    var inputsourcefield = InputSourceField;

                                    // Removes the chosen source entry and puts it back at the same
                                    // index. The order does not change, but a collection that
                                    // raises change notifications will report the entry as removed
                                    // and added, so bound lists refresh it. If no entry matches,
                                    // IndexOf gives -1 and Insert throws, which the catch below
                                    // absorbs; the mapping stays added, but the form reset and
                                    // selection are skipped.
                                    var d3 = ImportSourceFields.FirstOrDefault(k => k.FieldName == InputSourceField);
                                    var i3 = ImportSourceFields.IndexOf(d3);
                                    ImportSourceFields.Remove(d3);
                                    ImportSourceFields.Insert(i3, d3);
                                    if (showedit)
                                    {
                                        // This flag is set before the edit command runs so that it
                                        // can tell the edit was opened from a newly added
                                        // text-replacement mapping.
                                        _OpenEditTextReplacement = true;
                                        EditTranslationCommand.Execute(m);
                                    }
                                }
                            }
                            // The form reset and the selection of the new mapping happen only when
                            // no exception occurred above.
                            ClearColumnAddMapping();
                            SelectedMapping = TranslationMappings.Last();
                        }
                        catch (Exception ex)
                        {
                        }

                        return;
                    }, delegate (object param)
                    {

                        return true;
                    });
                return _AddMappingCommand;
            }
        }

        /// <summary>
        /// Puts the add-mapping form back into its starting state: column mode, empty default text,
        /// the first allowed output field, and the placeholder source. If AllowedImportFields is
        /// null it is first replaced with an empty collection, so the count check cannot fail. With
        /// no allowed fields, OutputField keeps its current value.
        /// </summary>
        private void ClearColumnAddMapping()
        {
            try
            {
                // Focus is set to false first and to true at the end, so the bound value really
                // changes. A view that reacts to that change can then move focus back to the
                // source input after each add.
                FocusInputSource = false;
                DefaultValue = "";
                ColumnMapping = true;
                if (AllowedImportFields == null)
                {
                    AllowedImportFields = new ObservableCollection<Field>();
                }
                if (AllowedImportFields.Count > 0)
                {
                    OutputField = AllowedImportFields[0];
                }
                InputSourceField = "~~ Select Mapping ~~";
                FocusInputSource = true;
            }
            catch (Exception ex)
            {

            }
        }


        #endregion
        #region Bindings


        /// <summary>
        /// A focus request for the source input, notified on every set, including when the value
        /// does not change.
        /// </summary>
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


        public bool ColumnMappingExport
        {
            get
            {
                return _ColumnMappingExport;
            }
            set
            {
                _ColumnMappingExport = value;
                OnPropertyChanged("ColumnMappingExport");
            }
        }
        /// <summary>
        /// In export default-value mode there is no object field to choose, so setting this also
        /// hides the output field selector by setting OutputFieldVisible to the opposite of the new
        /// value.
        /// </summary>
        public bool DefaultValueMappingExport
        {
            get
            {
                return _DefaultValueMappingExport;
            }
            set
            {
                _DefaultValueMappingExport = value;
                OnPropertyChanged("DefaultValueMappingExport");
                OutputFieldVisible = !value;                 
            }
        }
        public bool ColumnMapping
        {
            get
            {
                return _ColumnMapping;
            }
            set
            {
                _ColumnMapping = value;
                OnPropertyChanged("ColumnMapping");
            }
        }
        /// <summary>
        /// Switching default-value mode changes both derived properties below, so the setter raises
        /// notifications for all three of them.
        /// </summary>
        public bool DefaultValueMapping
        {
            get
            {
                return _DefaultValueMapping;
            }
            set
            {
                _DefaultValueMapping = value;
                FireDefaultMappingSelectedEvents();
            }
        }
        private void FireDefaultMappingSelectedEvents()
        {
            OnPropertyChanged("DefaultValueMapping");

            OnPropertyChanged("DefaultValueMappingList");
            OnPropertyChanged("DefaultValueMappingString");
           

        }
        /// <summary>
        /// True only in default-value mode with a bool or enum destination, where the value is
        /// picked from a list; AddMappingCommand then reads SelectedDefaultValue.Key. For example,
        /// an int destination gives false here, and DefaultValueMappingString gives true.
        /// </summary>
        public bool DefaultValueMappingList
        {
            get
            {
                if(DefaultValueMapping && OutputField!=null)
                {
                    if(OutputField.FieldType==typeof(bool) || OutputField.FieldType.IsEnum)
                    {
                        return true;
                    }

                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// The text-entry counterpart of DefaultValueMappingList. In default-value mode it is true
        /// unless the destination is bool or enum, and it is also true when no output field is
        /// selected yet. Outside default-value mode both properties are false.
        /// </summary>
        public bool DefaultValueMappingString
        {
            get
            {
                if (DefaultValueMapping)
                {
                    if(OutputField == null)
                    {
                        return true;
                    }
                    if (OutputField.FieldType == typeof(bool) || OutputField.FieldType.IsEnum)
                    {
                        return false;
                    }

                    return true;
                }
                return false;
            }
        }


        public AdditionalField SelectedIntegrationData
        {
            get
            {
                return _SelectedIntegrationData;
            }
            set
            {
                _SelectedIntegrationData = value;
                OnPropertyChanged("SelectedIntegrationData");
            }
        }
        /// <summary>
        /// Replacing the collection moves the CollectionChanged handler. It is detached from the
        /// old collection before the new one is stored, so changes to a discarded collection no
        /// longer reach this view model, and only the new collection is then watched.
        /// </summary>
        public ObservableCollection<AdditionalField> AdditionalIntegrationData
        {
            get
            {
                return _AdditionalIntegrationData;
            }
            set
            {
                if (_AdditionalIntegrationData != null)
                {
                    _AdditionalIntegrationData.CollectionChanged -= _AdditionalIntegrationData_CollectionChanged;
                }
                _AdditionalIntegrationData = value;
                OnPropertyChanged("AdditionalIntegrationData");
                if (_AdditionalIntegrationData != null)
                {
                    _AdditionalIntegrationData.CollectionChanged += _AdditionalIntegrationData_CollectionChanged;
                }
            }
        }

        #endregion
    }
}
