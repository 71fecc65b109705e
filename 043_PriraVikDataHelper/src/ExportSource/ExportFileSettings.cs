using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    /// <summary>
    /// Serialized inside ExportTemplate, so these property names make up the saved XML layout.
    /// </summary>
    [Serializable]
    public class ExportFileSettings
    {

        public DelimitedFileSettings DelimitedFile { get; set; }

        public bool ColumnHeaders { get; set; }

        public string ExcelTemplateFile { get; set; }

        public ExportFileType ExportType { get; set; }

        public List<ExportColumn> Columns { get; set; }

        /// <summary>
        /// instead of exporting fields based on the users prescribed columns, this will export every field in the source DataTable regards of translations
        /// </summary>
        public bool ExportAllFieldsNoTranslations { get; set; }
        /// <summary>
        /// Defaults are delimited output with a comma delimiter and a single-quote qualifier,
        /// headers on, and no columns.
        /// </summary>
        public ExportFileSettings()
        {
            DelimitedFile = new DelimitedFileSettings();
            ColumnHeaders = true;
            ExportType = ExportFileType.Delimited;
            Columns = new List<ExportColumn>();
            ExportAllFieldsNoTranslations = false;
        }

    }
}
