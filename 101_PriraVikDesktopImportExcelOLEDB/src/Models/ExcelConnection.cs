/*
 * Holds what is needed to open an Excel workbook through OLE DB: file path, version, worksheet
 * name and header flag. Version, WorkSheetName and ColumnHeaders raise PropertyChanged through
 * BaseModel for data binding, while FileName does not. Assigning FileName a path missing from disk
 * shows a file picker instead, so that setter can block on UI. Validate reports empty or invalid
 * fields as text, and ConnectionString builds the provider string from FileName and Version.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;


namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    [Serializable()]
    public class ExcelConnection : BaseModel
    {
        /// <summary>
        /// Delimiters for SQL text: table names in backticks, strings in single quotes, dates
        /// between # marks in DateFormat's month-first layout, numbers and booleans bare.
        /// </summary>
        public const string TableQualifier = "`";
        public const bool TableNameRequiredOnFields = false;

        public const string StringEncloser = "'";
        public const string DateEncoloser = "#";
        public const string NumericEncloser = "";
        public const string DateFormat = "MM/dd/yyyy HH:mm:ss";
        public const string BoolEncloser = "";


        #region --------------------------FIELDS----------------------
        private string _FileName;
        /// <summary>
        /// Physical file name and path
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set
            {
                // Every exception is swallowed, so a failed dialog leaves _FileName as it was.
                try
                {
                    // if physical file does not exist
                    if(File.Exists(value) == false)
                    {
                        // The picked path replaces the value passed in; the original value is
                        // discarded.
                        OpenFileDialog OpenDlg1 = new OpenFileDialog();
                        OpenDlg1.Filter = "Excel 2007+ (*.xlsx)|*.xlsx|Excel 97-2003(*.xls)|*.xls|All files (*.*)|*.*";
                        OpenDlg1.InitialDirectory = @"C:";
                        OpenDlg1.Title = "Select an Excel file";
                        DialogResult result = OpenDlg1.ShowDialog();
                        // On cancel _FileName keeps its previous value, which may still be null.
                        if(result == DialogResult.OK)
                        {
                            _FileName = OpenDlg1.FileName;
                        }
                    }
                    else
                    {
                        _FileName = value;
                    }
                }
                catch(Exception)
                {
                }
            }
        }

        private ExcelVersion _Version;
        /// <summary>
        /// Excel version
        /// </summary>
        public ExcelVersion Version 
        { 
            get { return _Version; }
            set
            {
                _Version = value;
                OnPropertyChanged("Version"); // used for UI binding
            }
        }

        private string _WorkSheetName;
        /// <summary>
        /// WorkSheet name to import row data from must be populated
        /// </summary>
        public string WorkSheetName
        {
            get { return _WorkSheetName; }
            set
            {
                _WorkSheetName = value;
                OnPropertyChanged("WorkSheetName"); // used for UI binding
            }
        }

        private bool _ColumnHeaders;
        /// <summary>
        /// File has a row of column names at the top of the WorkSheet
        /// </summary>
        public bool ColumnHeaders
        {
            get { return _ColumnHeaders; }
            set
            {
                _ColumnHeaders = value;
                OnPropertyChanged("ColumnHeaders"); // used for UI binding
            }
        }
        #endregion


        #region ------------- Validate fields before making a connection ------
        /// <summary>
        /// Make sure no required fields are empty, etc.
        /// </summary>
        /// <returns></returns>
        public string Validate()
        {
            // Messages are appended one per line, so an empty string means both checks passed.
            string _Error = "";

            // Whitespace-only names count as missing, and a path is rejected if the file is not on
            // disk at the moment of the call.
            if(_FileName == null || _FileName.Trim() == "" ||  File.Exists(_FileName) == false)
                _Error += "File name is missing or invalid.\n";

            if(_WorkSheetName == null || _WorkSheetName.Trim() == "")
                _Error += "WorkSheet name must be populated.\n";

            return _Error;
        }

        #endregion


        #region ------------------------- Calculated Fields ----------------------
        /// <summary>
        /// Calculated field, connection string for current connection
        /// </summary>
        public string ConnectionString
        {
            get
            {
                try
                {
                    // A null FileName is not equal to an empty string, so it passes this test and
                    // fails at Trim, landing in the catch below.
                    if (FileName != "")
                    {
                        // Only the 97-2003 version uses Jet 4.0 with Excel 8.0; every other
                        // Version value gets ACE 12.0 with Excel 12.0, and neither adds IMEX or
                        // HDR options.
                        if (_Version == ExcelVersion.xls9x_2003)
                        {
                            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName.Trim() + ";Extended Properties='Excel 8.0;';";
                        }
                        else
                        {
                            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + FileName.Trim() + ";Extended Properties='Excel 12.0;';";
                        }
                    }
                    else
                        return "";   // file is not selected.
                }
                catch(Exception)
                {
                    // Any failure yields an empty string, the same result as having no file
                    // selected.
                    return "";
                }
            }
        }
        #endregion

    }
}
