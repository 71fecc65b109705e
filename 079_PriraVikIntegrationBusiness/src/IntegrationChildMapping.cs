using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Integration.Business.Models;
using System.ComponentModel;
using PriraVik.DataHelper.Translation;
using PriraVik.BusinessObjects;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class IntegrationChildMapping : INotifyPropertyChanged
    {
        private bool _DisplayLookupErrors = true;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The live provider is kept out of XML serialization and is only held while it is in use.
        /// </summary>
        [XmlIgnore]    //Load/unload provider &| data source as needed to save memory
        private IDataSource _LoadedProvider;
        [XmlIgnore]    //Load/unload provider &| data source as needed to save memory
        public IDataSource LoadedProvider
        {
            get { return _LoadedProvider; }
            set { _LoadedProvider = value;OnPropertyChanged("LoadedProvider"); }
        }

        /// <summary>
        /// True whenever a provider object is attached; no change event is raised for this
        /// property.
        /// </summary>
        public bool ProviderLoaded
        {
            get
            {
                if (_LoadedProvider == null)
                    return false;
                return true; 
            }
        }

        private List<LogicalMappingItem> _LogicalMappings;

        public List<LogicalMappingItem> LogicalMappings
        {
            get { return _LogicalMappings; }
            set { _LogicalMappings = value; OnPropertyChanged("LogicalMappings"); }
        }


        private string _UserDefinedName = "";

        public string UserDefinedName
        {
            get { return _UserDefinedName; }
            set { _UserDefinedName = value; OnPropertyChanged("UserDefinedName"); }
        }

        private string _InsertSplitValue = "";

        public string InsertSplitValue
        {
            get { return _InsertSplitValue; }
            set { _InsertSplitValue = value; OnPropertyChanged("InsertSplitValue"); }
        }


        public const string SPLIT_START = "~SPLIT:";
        /// <summary>
        /// Mapping that was run and the system returned out of top level mapping.  The image should not be saved.  if the calling method continues, query and save may have unspecified results.
        /// </summary>
        private bool _Linked;
        /// <summary>
        /// Mapping that was run and the system returned out of top level mapping.  The image should not be saved.  if the calling method continues, query and save may have unspecified results.
        /// </summary>
        public bool Linked { get { return _Linked; } set { _Linked = value;OnPropertyChanged("Linked"); } }

        private string _Callers;
        /// <summary>
        /// What IntegrationChild Mapping Unique ID called this?
        /// </summary>
        public string Callers
        {
            get { return _Callers; }
            set { _Callers = value; OnPropertyChanged("Callers"); }
        }
        /// <summary>
        /// If set to true, then the mapping will return an exception and say "No Records Found" in case no records were found during a lookup
        /// otherwise, it will return a null image and continue on.
        /// </summary>
        public bool DisplayLookupErrors
        {
            // Kept on this object separately from Mapping.DisplayLookupErrors; the two can differ.
            get
            {
                return _DisplayLookupErrors;
            }
            set
            {
                _DisplayLookupErrors = value;
            }
        }

        private int? _DatabaseID;
        private DateTime? _ModifyDate;
        private string _Description;
        private string _MappingTypeGUID;
        private IntegrationMappingTemplate _Mapping;
        private ProviderSource _ProviderSource;
        private DataSourceAndRelationships _DataSourceRelationships;
        private bool _DumpPostMapping;
        private ImportExport _MappingType;
        private int? _IntegrationParentID;
        private string _MappingName;
        private SimpleImportFile _SimpleFileFormat;
        private string _MappingUniqueID;
        private List<string> _UpdateKeys;
        private string _ParentDescription;
        private UpdateType _UpdateType;

        public string MappingUniqueID { get { return _MappingUniqueID; } set { _MappingUniqueID = value; } }
        public SimpleImportFile SimpleFileFormat { get { return _SimpleFileFormat; } set { _SimpleFileFormat = value; } }
        public string ParentDescription { get { return _ParentDescription; } set { _ParentDescription = value; } }
        public bool DumpPostMapping { get { return _DumpPostMapping; } set { _DumpPostMapping = value; } }
        public UpdateType UpdateType { get { return _UpdateType; } set { _UpdateType = value; } }
        public List<string> UpdateKeys { get { return _UpdateKeys; } set { _UpdateKeys = value; } }
        public string MappingName { get { return _MappingName; } set { _MappingName = value; } }
        public DataSourceAndRelationships DataSourceRelationships { get { return _DataSourceRelationships; } set { _DataSourceRelationships = value; } }
        public int? IntegrationParentID { get { return _IntegrationParentID; } set { _IntegrationParentID = value; } }
        public ImportExport MappingType { get { return _MappingType; } set { _MappingType = value; } }
        public IntegrationMappingTemplate Mapping { get { return _Mapping; } set { _Mapping = value; } }
        public ProviderSource ProviderSource { get { return _ProviderSource; } set { _ProviderSource = value; } }
        public string MappingTypeGUID { get { return _MappingTypeGUID; } set { _MappingTypeGUID = value; } }
        public string Description { get { return _Description; } set { _Description = value; } }
        public DateTime? ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; } }
        private List<SampleDataItem> _SearchItems;
        /// <summary>
        /// These fields are updated by the system if the setting is on.
        /// </summary>
        public List<SampleDataItem> SearchItems { get { return _SearchItems; } set { _SearchItems = value; OnPropertyChanged("SearchItems"); } }

        /// <summary>
        /// Wait for running integration to complete before starting a new integration
        /// True - Integration will not run if another integration is running, False - Integration will run 
        /// even if another integration is running.
        /// </summary>
        public bool WaitForWriteback
        {
            // Forwards to the template. With no Mapping this reads true, and a write is discarded
            // but still raises the change event.
            get
            {
                if (Mapping == null)
                    return true;
                return Mapping.WaitForWriteBack;
            }
            set
            {
                if (Mapping != null)
                {
                    Mapping.WaitForWriteBack = value;
                }
                OnPropertyChanged("WaitForWriteback");
            }
        }

        public bool WriteBackAfterBatch
        {
            // Also forwards to Mapping, but with no template this reads false.
            get
            {
                if (Mapping == null)
                    return false;
                return Mapping.WriteBackAfterBatch;
            }
            set
            {
                if (Mapping != null)
                {
                    Mapping.WriteBackAfterBatch = value;
                }
                OnPropertyChanged("WriteBackAfterBatch");
            }
        }

        public bool DefaultsOnlyNoDataSource { get; set; }

        /// <summary>
        /// Mapping must be created before WaitForWriteback and WriteBackAfterBatch are set below,
        /// or those setters would have no template to write into.
        /// </summary>
        public IntegrationChildMapping()
        {
            DataSourceRelationships = new DataSourceAndRelationships();                 //Data Source (master)
            DatabaseID = null;                  //The Database Indentity (if null, create a new Integration Wizard) //Null forces a new object to be created
            ModifyDate = DateTime.Now;
            Description = "";                   //Description for loading and showing users
            MappingTypeGUID = "";
            Mapping = new IntegrationMappingTemplate();         //Transformation Mapping
            ProviderSource = new ProviderSource();
            MappingType = ImportExport.None;    //Did the Integration Wizard import data into the system for a Return image or export data from system ?
            UpdateType = UpdateType.None;
            UpdateKeys = new List<string>();
            DumpPostMapping = false;
            ParentDescription = "";
            SimpleFileFormat = new SimpleImportFile();
            // Every new instance gets a distinct ID.
            MappingUniqueID = Guid.NewGuid().ToString();
            Callers = "";
            Linked = false;
            DisplayLookupErrors = true;
            SearchItems = new List<SampleDataItem>();
            // These two lines write into the new template rather than into fields of this object.
            WaitForWriteback = true;
            WriteBackAfterBatch = false;
            // This list is separate from Mapping.LogicalMappings; filling one does not fill the
            // other.
            LogicalMappings = new List<LogicalMappingItem>();
            DefaultsOnlyNoDataSource = false;
        }
    }
}
