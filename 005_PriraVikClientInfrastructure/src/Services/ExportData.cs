using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Export settings that default to the Advanced mapping unless changed.
    /// </summary>
    public class ExportDatabaseSetting : DatabaseSettingItem
    {

        public ExportType ExportMappingType { get; set; }
        public ExportDatabaseSetting()
        {
            ExportMappingType = ExportType.Advanced;
        }
    }

    ///This class is designed to be assigned to an export data package then sent off to an export service provider
    ///This class is deliberately design to allow for non object types export
    ///If it was a object than a couple of things would have to happen. The object type would need to be exported to a separate project and other data would have been lost
    ///
    public class RunExport : ExportData
    {
        public ExportType ExportMappingType
        {
            get;
            set;
        }

        public int? ExportDatabaseID
        {
            get;
            set;
        }

        public bool AppendDateStamp
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to exporting a list of objects, overriding the DataTable default set by the
        /// base constructor, which runs first.
        /// </summary>
        public RunExport()
        {
            ItemToExportType = ExportData.ExportTypes.ObjectList;
            // Null means no database export target has been chosen.
            ExportDatabaseID = null;
            ItemToExport = null;
            AppendDateStamp = false;
            ExportMappingType = PriraVik.Client.Infrastructure.Services.ExportType.Advanced;
        }
    }

    /// <summary>
    /// Carries data to export without the export service needing the concrete type, which is
    /// described by ExportType and ItemToExportType.
    /// </summary>
    public class ExportData
    {
        public Object ItemToExport
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the runtime type of the item; shares its name with the ExportType enum used by
        /// subclasses, so the enum is written fully qualified there.
        /// </summary>
        public Type ExportType
        {
            get;
            set;
        }

        public enum ExportTypes
        {
            Object,
            ObjectList,
            DataTable
        }

        public ExportTypes ItemToExportType
        {
            get;
            set;
        }

        public string ExportTypeSubString
        {
            get;
            set;
        }

        public String DefaultFileName
        {
            get;
            set;
        }

        public String UniqueProcessID
        {
            get;
            set;
        }

        /// <summary>
        /// If true the processing module will wait for the export process to complete
        /// </summary>
        public Boolean BlockingExport
        {
            get;
            set;
        }

        /// <summary>
        /// If true the users will be notified of the results of the export process
        /// </summary>
        public Boolean ReportExportResults
        {
            get;
            set;
        }

        /// <summary>
        /// A list of extended elements to export
        /// </summary>
        public List<AdditionalExportField> AdditionalExportFields
        {
            get;
            set;
        }

        public Boolean GenerateColumnList
        {
            get;
            set;
        }

        /// <summary>
        /// Generic container that wraps the exportable quantity when passed to the export services
        /// </summary>
        public ExportData()
        {
            this.ItemToExport = null;
            this.ExportType = null;
            // DataTable is the default here; RunExport replaces it with ObjectList.
            this.ItemToExportType = ExportTypes.DataTable; 
            this.ExportTypeSubString ="";
            this.DefaultFileName = "";
            // Prefixed so the ID reads as an export job, with a fresh GUID making each one unique.
            this.UniqueProcessID = "Export_" + Guid.NewGuid().ToString();
            this.AdditionalExportFields = new List<AdditionalExportField>();
            this.GenerateColumnList = true;
            // Blocking and reporting both default to on; callers must turn them off explicitly for
            // background exports.
            this.BlockingExport = true;
            this.ReportExportResults = true;
        }
    }

}
