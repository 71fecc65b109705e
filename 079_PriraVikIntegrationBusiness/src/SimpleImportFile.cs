/*
 * Serializable description of a simple import file's layout, such as its type, separators, header
 * row, sheet and text encoding.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class SimpleImportFile
    {
        public bool Enabled { get; set; }
        public bool ColumnHeaders { get; set; }
        public ImportFileType FileType { get; set; }
        public string Delimiter { get; set; }
        public string Qualifier { get; set; }
        public string DefaultFileName { get; set; }
        public string WorkSheetName { get; set; }
        public ExcelVersion ExcelVersion { get; set; }
        public string TextFileFormat { get; set; }

        public SimpleImportFile()
        {
            // Defaults describe a delimited UTF-8 text file with a header row, a comma delimiter
            // and a single-quote qualifier. Enabled is not set and stays false, and ExcelVersion
            // is preset to xls_2007Plus.
            ColumnHeaders = true;
            FileType = ImportFileType.Delimited;
            Delimiter = ",";
            Qualifier = "'";
            DefaultFileName = "";
            WorkSheetName = "";
            ExcelVersion = ExcelVersion.xls_2007Plus;
            TextFileFormat = "UTF-8";
        }
    }
}
