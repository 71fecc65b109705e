/*
 * Models one stored translation: its ID, name, description and modify date, the import and export
 * data source IDs with their ExportType kinds, an owner, and an append-date flag.
 */
using System;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.DataSourceTranslation.BusinessObjects
{
    public class TranslationItem
    {
        public int? DatabaseID { get; set; }
        public DateTime ModifyDate { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? ImportID { get; set; }
        public int? ExportID { get; set; }
        public bool AppendDate { get; set; }
        public ExportType ImportDatasourceType { get; set; }
        public ExportType ExportDatasourceType { get; set; }

        public string Owner { get; set; }
        /// <summary>
        /// All three IDs start null and all strings start empty rather than null. Both data source
        /// kinds start at ExportType.None, and ModifyDate keeps DateTime's default value.
        /// </summary>
        public TranslationItem()
        {
            DatabaseID = null;
            ImportID = null;
            ExportID = null;
            Description = "";
            Name = "";
            AppendDate = false;
            ImportDatasourceType = ExportType.None;
            ExportDatasourceType = ExportType.None;
            Owner = "";
        }
    }
}
