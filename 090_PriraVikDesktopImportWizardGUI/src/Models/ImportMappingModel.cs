/*
 * Holds one import mapping while the wizard edits it. It keeps the ImportTemplate with its field
 * mappings, the data source and relationships it reads from, the provider source, and naming,
 * database and simple-file settings. The constructor creates empty objects for the template, data
 * source, provider source and simple-file format, and a new GUID string for UniqueID; MappingName
 * stays null. The private SelectionCriteria property turns stored-procedure parameters whose
 * mappings name a source column as table⇒column into lookup selection values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Client.Infrastructure.DataSource;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    /// <summary>
    /// Binary serialization copies fields rather than properties, so the backing fields, including
    /// the compiler-generated ones of auto-properties, are what gets persisted.
    /// </summary>
    [Serializable()]
    // This class is used to manage settings and data of an Import Mapping, it creates simpler path for peristance
    // Methods from ImportTemplateSet do not have to be retyped when accessing the Mapping loaded to the GUI
    // However Mapping must be set back into the set class before saving 
    public class ImportMappingModel : INotifyPropertyChanged
    {
        private string _MappingName;

        private int? _DatabaseID;
        private DateTime? _ModifyDate;
        private string _Description;

        private string _MappingTypeGUID;

        // Stream Links
        private ImportTemplate _Mapping;
        private ProviderSource _ProviderSource;
        private DataSourceAndRelationships _DataSourceRelationships;


        /// <summary>
        /// Each instance gets its own GUID string in the constructor, independent of DatabaseID, so
        /// an unsaved model with a null DatabaseID still has an identifier.
        /// </summary>
        public string UniqueID { get; set; }

        // Simple Import File Source
        public SimpleImportFile SimpleFileFormat { get; set; }
        /// <summary>
        /// Defaults to false; SimpleFileFormat is created whatever this flag holds.
        /// </summary>
        public bool SimpleImport { get; set; }

        private List<PriraVik.Client.Infrastructure.DataSource.SelectionValue> SelectionCriteria
        {
            // Returns an empty list when there is no template, the template has no import
            // mappings, or there is no data source. Otherwise it builds fields only for
            // stored-procedure sources and returns one SelectionValue per matched field whose
            // mapping has a non-blank source column.
            get
            {
                if (_Mapping == null) return new List<PriraVik.Client.Infrastructure.DataSource.SelectionValue>();

                if (_Mapping.ImportMappings == null || _Mapping.ImportMappings.Count < 1) return new List<PriraVik.Client.Infrastructure.DataSource.SelectionValue>();

                if (_DataSourceRelationships == null) return new List<PriraVik.Client.Infrastructure.DataSource.SelectionValue>();

                List<PriraVik.Client.Infrastructure.DataSource.SelectionValue> tmpList = new List<PriraVik.Client.Infrastructure.DataSource.SelectionValue>();

                // Add integration fields
                List<AdditionalField> integrationFields = new List<AdditionalField>();
                if(DataSourceRelationships.Type == LookupType.Stored_Procedure)
                {
                    // Each parameter name of the stored procedure is a candidate for a text-typed
                    // AdditionalField whose Description is the parameter name.
                    foreach(string paramName in DataSourceRelationships.ParameterizedStrings.Parameters )
                    {
                        string fullFieldName = "_CustomCommand_" + paramName;
                        // see if it already exists
                        if (integrationFields.Count((k) => k.IntegrationKey == fullFieldName) < 1)
                        {
                            AdditionalField tmpField = new AdditionalField();
                            tmpField.Description = paramName;
                            tmpField.FieldType = AdditionalType.Text;
                            integrationFields.Add(tmpField);
                        }
                    }
                }

                

                foreach (AdditionalField map in integrationFields)
                {
                    // A mapping matches when its DestinationPath equals the field's
                    // IntegrationKey; only the first match's Source is used.
                    if (_Mapping.ImportMappings.Count((k) => k.DestinationPath == map.IntegrationKey) > 0)
                    {
                        TranslationMapping customMapping = _Mapping.ImportMappings.FirstOrDefault((k) => k.DestinationPath == map.IntegrationKey).Source;
                        // A null, empty or whitespace-only source column counts as unmapped and
                        // adds nothing.
                        if (customMapping.SourceColumnName != null && customMapping.SourceColumnName.Trim() != "")
                        {
                            // mapping is set
                            // split column source name and load selectionvalue
                            string[] splits = customMapping.SourceColumnName.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                            if (splits.Length != 2) throw new Exception("Integration lookup field (" + map.Description + ") does not contain column/table separator:⇒ Column name: " + customMapping.SourceColumnName);

                            // load selection value
                            PriraVik.Client.Infrastructure.DataSource.SelectionValue sel = new PriraVik.Client.Infrastructure.DataSource.SelectionValue();
                            sel.ColumName = splits[1];
                            sel.DataSourceName = splits[0];
                            // The field's Value, converted with ToString, becomes the single
                            // filter value.
                            sel.Values.Add(map.Value.ToString());
                            tmpList.Add(sel);
                        }
                    }
                }

                return tmpList;
            }
        }

        /// <summary>
        /// A plain get/set with no change notification; assigning it replaces the template that
        /// SelectionCriteria reads.
        /// </summary>
        public ImportTemplate Mapping { get { return _Mapping; } set { _Mapping = value; } }
        public string MappingName { get { return _MappingName; } set { _MappingName = value; } }
        public DataSourceAndRelationships DataSourceRelationships { get { return _DataSourceRelationships; } set { _DataSourceRelationships = value; } }
        public ProviderSource ProviderSource { get { return _ProviderSource; } set { _ProviderSource = value; } }


        public string Description { get { return _Description; } set { _Description = value; } }
        public DateTime? ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; } }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when there is at least one subscriber.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        public ImportMappingModel()
        {
            this.DataSourceRelationships = new DataSourceAndRelationships();
            this.DatabaseID = null;
            // The creation time is recorded in local time.
            this.ModifyDate = DateTime.Now;
            this.Description = "";
            this.Mapping = new ImportTemplate();
            this.ProviderSource = new ProviderSource();

            _Mapping = new ImportTemplate();
            SimpleFileFormat = new SimpleImportFile();
            SimpleImport = false;
            UniqueID = Guid.NewGuid().ToString();
        }
    }






}
