/*
 * Builds one object of the template's export type from a record in an external source, found by a
 * lookup ID. The constructor picks out the mapping tagged as the integration ID field and loads
 * scripted and saved translations, which later shape both the lookup value and each mapped value.
 * The lookup reads rows from a database, delimited, Excel or fixed-length source chosen by the
 * template. It fills a new instance from the first matching row through the template's mappings,
 * then lets the template's compiled modification script adjust the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.Integration {
    public class IntegrateFromTemplate {
        #region Read only Fields
        readonly IntegrationTemplate _Template;
        readonly ImportMapping _IntegrationField;
        readonly IIntegrateable _IntegrationProvider;
        readonly string _CurrentJobGUID;
        readonly ILogger _Logger;
        readonly IEventAggregator _eventaggregator;
        readonly IUnityContainer _container;
        /// <summary>
        /// Both translation lists go to every value manipulation and to lookup formatting; they are
        /// filled in the constructor, and SavedTranslations can replace the saved list later.
        /// </summary>
        List<CustomTranslation> _ScriptedTranslations;
        List<SavedTranslation> _SavedTranslations;
        #endregion

        #region Public Fields
        private object _AdditionalInformation;
        public object AdditionalInformation {
            get { return _AdditionalInformation; }
            set { _AdditionalInformation = value; }
        }
        public List<SavedTranslation> SavedTranslations {
            get { return _SavedTranslations; }
            set { _SavedTranslations = value; }
        }
        #endregion

        int _currentRow = 0;

        #region Constructor
        public IntegrateFromTemplate(IntegrationTemplate Template, IIntegrateable integrationProvider, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger) {
            _Template = Template;
            _IntegrationProvider = integrationProvider;
            _Logger = logger;
            _eventaggregator = eventaggregator;
            _container = container;
            // The ID mapping is recognised by its reserved destination path; if several carry it
            // the first is used, and if none does the field stays null.
            if (_Template.ImportMappings.Count(k => k.DestinationPath == "#!#!IntegrationIDField!#!#") > 0) {
                _IntegrationField = _Template.ImportMappings.FirstOrDefault(k => k.DestinationPath == "#!#!IntegrationIDField!#!#");
            }
            // Scripted translations are read without a catch, so any exception while loading them
            // propagates out of the constructor.
            LoadScriptedTranslations();
            LoadSavedTranslations();
        }
        #endregion

        #region Load Functions
        private void LoadSavedTranslations() {
            _SavedTranslations = new List<SavedTranslation>();
            if (_container == null) return;
            // Any exception while resolving or loading saved translations leaves the empty list
            // from above in place.
            try {
                ISavedTranslations translations = _container.Resolve<ISavedTranslations>();
                _SavedTranslations = translations.LoadTranslations();
            }
            catch (Exception) { }
        }
        private void LoadScriptedTranslations() {
            _ScriptedTranslations = new List<CustomTranslation>();
            if (_container == null) return;
            ISettingsFileStore fs = _container.Resolve<ISettingsFileStore>();
            if (fs == null) return;
            SettingFile file = new SettingFile();
            // The settings store is queried for the global CustomTranslation entries, keyed by the
            // type's full name as both object type and subtype.
            file.ObjectSubType = typeof(CustomTranslation).FullName;
            file.ObjectType = typeof(CustomTranslation).FullName;
            file.UserLevel = SettingFile.SaveLevel.global;
            var transcripts = fs.GetAll<CustomTranslation>(file);
            foreach (var transcript in transcripts) _ScriptedTranslations.Add(transcript);
        }
        #endregion

        #region Object Loader
        /// <summary>
        /// Returns null when no row matches and no enabled script supplies an object.
        /// </summary>
        private object GetObject(string lookupID) {
            object obj = null;
            string lookupValue = FormatLookupValue(lookupID);
            IFileDataSource ds = new DelimitedFileImport();
            string filename = _Template.ImportFileName;
            // Only file sources are checked for existence; a database source works from its own
            // settings.
            if (_Template.ImportSourceType != ImportType.Database) {
                if (!System.IO.File.Exists(filename)) throw new Exception("Integration file name `" + filename + "` does not exist");
            }
            switch (_Template.ImportSourceType) {
                case ImportType.Database:
                    ds = new DatabaseImport() { FileSettings = _Template.DatabaseSettings };
                    break;
                case ImportType.DelimitedFile:
                    ds = new DelimitedFileImport() { FileSettings = _Template.DelimitedFileSettings, FileName = filename };
                    break;
                case ImportType.Excel:
                    ds = new ExcelFileImport() { FileSettings = _Template.ExcelSettings, FileName = filename };
                    break;
                case ImportType.FixedLengthFile:
                    ds = new FixedLengthImport() { FileSettings = _Template.FixedLengthFileSettings, FileName = filename };
                    break;
                default:
                    throw new Exception("File/Database conection type was not set.");
            }
            // The source returns rows whose ID-field source column holds the formatted lookup
            // value, and only the first of them is used.
            DataTable table = ds.LoadRows(lookupValue, _IntegrationField.Source.SourceColumnName);
            if (table.Rows.Count > 0) {
                return GetObject(table, 0);
            }
            else {
                // With no row, the modification script still runs with a null object and the empty
                // table, so an enabled script can create the result or leave it null.
                if (!_Template.ModificationScriptLoaded) {
                    try { 
                        // Type.GetType needs an assembly-qualified name for types outside this
                        // assembly and mscorlib; any failure to load the script is swallowed.
                        Type tIn = Type.GetType(this._Template.ExportDataTypeAssembly);
                        _Template.LoadCompileModificationScript(new Type[] { tIn });
                    }
                    catch (Exception) { }
                }
                if (_Template.ModificationScriptLoaded && _Template.ModificationScriptEnabled) {
                    _Template.ScriptedModificationObject.ModifyObject(ref obj, table);
                }
                return obj;
            }
        }
        void ScriptCSharp(ref object o) {
            string s = System.IO.File.ReadAllText(@"C:\Integration\Script.txt");
            Microsoft.CSharp.CSharpCodeProvider cv = new Microsoft.CSharp.CSharpCodeProvider();
        }
        /// <summary>
        /// A Default-type ID field ignores the passed value and always searches for its fixed
        /// default; other types run the value through the field's manipulations with both
        /// translation lists.
        /// </summary>
        private string FormatLookupValue(string value) {
            if ((object)_IntegrationField == null) return value;
            else if (_IntegrationField.Source.ColumnType == TranslationMappingType.Default )
                return _IntegrationField.Source.DefaultValue;
            else return _IntegrationField.Source.MappedColumn.Manipulations.Apply(value, _ScriptedTranslations, _SavedTranslations);
        }
        /// <summary>
        /// Creates the export type through its parameterless constructor and builds one
        /// ImportValues entry per mapping, holding the destination path, the destination type
        /// resolved from its name, and the value as text.
        /// </summary>
        object GetObject(DataTable table, int index) {
            System.AppDomain newDomain = System.AppDomain.CurrentDomain;
            Type t = Type.GetType(this._Template.ExportDataTypeAssembly);
            var newobject = Activator.CreateInstance(t);
            List<ImportValues> vals = new List<ImportValues>();
            foreach (ImportMapping m in _Template.ImportMappings) {
                try {
                    String v = "";
                    if (m.Source.ColumnType == TranslationMappingType.Default)
                    {
                        v = m.Source.DefaultValue;
                    } 
                    else {
                        try {
                            // A value that fails to read stays an empty string instead of dropping
                            // the mapping.
                            v = m.Source.GetValue(table.Rows[index],_ScriptedTranslations,_SavedTranslations);
                        }
                        catch (Exception) { }
                    }
                    ImportValues i = new ImportValues();
                    i.Destination = m.DestinationPath;
                    i.DestinationType = Type.GetType(m.DestinationTypeString);
                    i.Value = v;
                    vals.Add(i);
                }
                catch (Exception ex) {
                    // An error anywhere else while building the entry skips only that mapping.
                    var xxx = ex.ToString();
                }
            }
            // SetFields writes the collected values onto the new object by destination path.
            DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref newobject, vals);
            // The script is compiled only while not yet loaded, and then applied to the filled
            // object when enabled.
            if (!_Template.ModificationScriptLoaded) {
                try {
                    Type tIn = Type.GetType(this._Template.ExportDataTypeAssembly);
                    _Template.LoadCompileModificationScript(new Type[] { tIn });
                }
                catch (Exception) { }
            }
            if (_Template.ModificationScriptLoaded && _Template.ModificationScriptEnabled) {
                _Template.ScriptedModificationObject.ModifyObject(ref newobject, table);
            }
            return newobject;
        }
        #endregion
    }
}
