/*
 * Holds the file-format settings for a simple export; by default it is a delimited file with
 * column headers, a comma delimiter, a single-quote qualifier and an empty default file name.
 */
using PriraVik.DataHelper.ExportSource;

namespace PriraVik.Desktop.Export.GUI.Models
{
    public class SimpleExportFile
    {
        public bool ColumnHeaders { get; set; }
        public ExportFileType FileType { get; set; }
        public string Delimiter { get; set; }
        public string Qualifier { get; set; }
        public string DefaultFileName { get; set; }

        public SimpleExportFile()
        {
            ColumnHeaders = true;
            FileType = ExportFileType.Delimited;
            Delimiter = ",";
            Qualifier = "'";
            DefaultFileName = "";
        }
    }
}
