/*
 * Carries the options and the outcome of a file-open dialog: title, filter, starting folder and
 * whether several files may be picked, plus the chosen file names and whether any file was chosen.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    #region OpenFile

    public class OpenFile
    {
        public string Title { get; set; }
        public string Filter { get; set; }

        /// <summary>
        /// A filter string is a list of display-text and pattern pairs joined by '|'; for example
        /// "Text Files (*.txt)|*.txt" is one entry.
        /// </summary>
        public const string DelimitedFilter = "Comma Separated File (*.csv)|*.csv|Text Files (*.txt)|*.txt|Tab Files (*.tab)|*.tab|All Files (*.*)|*.*";
        public const string TextFileTilter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
        public const string ExcelFileFilter = "Excel 2007+ Files (*.xlsx)|*.xlsx|Excel Files (*.xls)|*.xls|All Files (*.*)|*.*";

        public string StartingPath { get; set; }
        /// <summary>
        /// Starts empty, with FileSelected false, until a selection is stored.
        /// </summary>
        public List<string> SelectedFileName { get; set; }
        public bool FileSelected { get; set; }

        public bool MultiSelect { get; set; }

        public OpenFile()
        {
            this.Title = "Open File";
            this.Filter = "All files (*.*)|*.*";
            this.StartingPath = @"C:\";
            this.SelectedFileName = new List<string>();
            this.FileSelected = false;
            this.MultiSelect = false;
        }
    }

    #endregion
}
