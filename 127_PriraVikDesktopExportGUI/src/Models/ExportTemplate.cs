/*
 * Holds one export template as a serializable data object. It keeps the name, export type, update
 * keys, the simple-export flag and file format, mappings, provider source, data-source
 * relationships, modify date and two identifiers. The constructor fills in defaults, and each
 * property reads or writes its backing field with no checks.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.ImportTemplate;
using System;


namespace PriraVik.Desktop.Export.GUI.Models
{
    [Serializable]
    public class ExportTemplate
    {
        DateTime? _ModifyDate;

        private string _Name;
        private UpdateType _ExportType;
        private List<string> _UpdateKeys;
        private bool _SimpleExport;
        private SimpleExportFile _SimpleFileFormat;
        private string _UniqueID;
        /// <summary>
        /// Stays null in a newly built template; nothing in this class assigns it.
        /// </summary>
        private int? _DatabaseID;
        private List<ImportMapping> _Mappings;
        private ProviderSource _ProviderSource;
        private DataSourceAndRelationships _DataSourceRelationships;

        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }

        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }


        public SimpleExportFile SimpleFileFormat
        {
            get { return _SimpleFileFormat; }
            set { _SimpleFileFormat = value; }
        }

        public bool SimpleExport
        {
            get { return _SimpleExport; }
            set { _SimpleExport = value; }
        }

        /// <summary>
        /// A new template has an empty name, export type None and no modify date; it gets new
        /// provider and relationship objects and an empty key list. Mappings is not set here, so it
        /// stays null until assigned.
        /// </summary>
        public ExportTemplate()
        {
            _ExportType = UpdateType.None;
            _Name = "";
            _ModifyDate = null;

            _ProviderSource = new ProviderSource();
            _DataSourceRelationships = new DataSourceAndRelationships();

         
            UpdateKeys = new List<string>();
            SimpleExport = false;
            SimpleFileFormat = new SimpleExportFile();
            // Each new template gets a new GUID in the default hyphenated 36-character form, so
            // two templates built this way never share a UniqueID.
            _UniqueID = System.Guid.NewGuid().ToString();
            _DatabaseID = null;
        }

        public List<string> UpdateKeys
        {
            get { return _UpdateKeys; }
            set { _UpdateKeys = value; }
        }

        public UpdateType ExportType
        {
            get { return _ExportType; }
            set { _ExportType = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public DataSourceAndRelationships DataSourceRelationships
        {
            get { return _DataSourceRelationships; }
            set { _DataSourceRelationships = value; }
        }

        public ProviderSource ProviderSource
        {
            get { return _ProviderSource; }
            set { _ProviderSource = value; }
        }

        public List<ImportMapping> Mappings
        {
            get { return _Mappings; }
            set { _Mappings = value; }
        }

        public DateTime? ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
    }
}
