/*
 * Describes one import request: where the data goes, how it is mapped, who owns it, and how the
 * run behaves.
 */
using System;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.Services
{
    public class RunImport
    {
       #region Public Properties
        public bool ReturnDataTable { get; set; }

        public int? DatabaseID{get;set;}

        public ExportType ImportMappingType { get; set; }

        public string DefaultFileName { get; set; }

        public bool PurgeDatabaseOnImport { get; set; }

        public string ProcessUniqueID { get; set; }

        public Type ImportDataType { get; set; }

        public IImportableProvider StorageProvider { get; set; }

        public object AdditionalDatasouceDataType { get; set; }

        public ImportSecuirtyLevel GroupUserGlobal { get; set; }

        public int? GroupUserId { get; set; }

        public bool BlockingImport { get; set; }

        public bool ReportErrors { get; set; }
        #endregion

        #region Constructors
        public RunImport()
        {
            // Defaults ask for a blocking run that reports errors, keeps existing data, returns no
            // data table and is owned globally, with no database, provider or data type set.
            DatabaseID = null;
            ImportMappingType = ExportType.Basic;
            DefaultFileName = "";
            PurgeDatabaseOnImport = false;
            // Each instance gets a distinct id made of 'Import_' followed by a new GUID string.
            ProcessUniqueID = "Import_" + Guid.NewGuid().ToString();
            ImportDataType = null;
            StorageProvider = null;
            AdditionalDatasouceDataType = null;
            GroupUserGlobal = ImportSecuirtyLevel.Global;
            GroupUserId = null;
            BlockingImport = true;
            ReportErrors = true;
            ReturnDataTable = false;
        }
        #endregion
    }
}
