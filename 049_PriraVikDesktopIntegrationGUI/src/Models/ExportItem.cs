// One object's values queued for writing back through an export
// mapping's data source (ExposedIntegrationWizardDatabase.SaveObject and ExportItem).
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Integration.Business;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class ExportItem
    {
        public Type DataType { get; set; }
        /// <summary>Destination path to value.</summary>
        public Dictionary<string, object> IntegrationItems { get; set; }
        public IntegrationChildMapping Mapping { get; set; }
        public IDataSource Provider { get; set; }
        public ISavedScriptsAndTranslationService SavedScripts { get; set; }
        public string JobID { get; set; }
        /// <summary>A file name that replaces the data source's own, when set.</summary>
        public string FileName { get; set; }
        public int RowId { get; set; }
    }

    /// <summary>
    /// One field's value as parseMapping reads it from a row, with its trace line.
    /// </summary>
    public class GetObjectResults
    {
        public PriraVik.DataHelper.ImportTemplate.ImportValues Value { get; set; }
        public List<string> DebugOutput { get; set; }
    }
}
