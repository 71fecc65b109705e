/*
 * Holds everything one export needs: the format, the header flag, the Excel template path, the
 * delimited options and the column list.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    [Serializable]
    public class ExportFileSettings
    {
        public DelimitedFileSettings DelimitedFile { get; set; }
        public bool ColumnHeaders { get; set; }
        /// <summary>
        /// Left null by the constructor, so the Excel exporter falls back to its default template.
        /// </summary>
        public string ExcelTemplateFile { get; set; }
        public ExportFileType ExportType { get; set; }
        public List<ExportColumn> Columns { get; set; }
        public bool ExportAllFieldsNoTranslations { get; set; }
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
