/*
 * Describes a plain import file; the defaults are a delimited file with a header row, a comma
 * delimiter and a single-quote qualifier.
 */
namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public class SimpleImportFile
    {
        public bool ColumnHeaders { get; set; }
        public ImportFileType FileType { get; set; }
        public string Delimiter { get; set; }
        public string Qualifier { get; set; }
        public string DefaultFileName { get; set; }
        public string WorkSheetName { get; set; }

        public SimpleImportFile()
        {
            this.ColumnHeaders = true;
            this.FileType = ImportFileType.Delimited;
            this.Delimiter = ",";
            // Adding the char to an empty string yields the one-character string "'".
            this.Qualifier = '\'' + "";
            this.DefaultFileName = "";
            this.WorkSheetName = "";
        }
    }
}
