using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using System.IO;
using System.Data;
using System.Data.OleDb;


namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// Static helpers that locate the legacy installation and read column names and values from
    /// delimited text files and spreadsheet data sets.
    /// </summary>
    public static class Paths
    {

        #region Properties
        /// <summary>
        /// Common application data folder plus the install folder name; used only when no custom
        /// path file exists.
        /// </summary>
        public static string DefaultDesiredPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Constants.MIBEVIOPathName;

        /// <summary>
        /// Path for custom installs
        /// The install has to let us know where this resides.
        /// Text file is written with installed path through WiX
        /// </summary>
        public static string DefaultCustomPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + Constants.MIBEVIOPathName;

        /// <summary>
        /// File whose text content, when present, is taken as the installation folder for custom or
        /// enterprise installs.
        /// </summary>
        public static string CustomPath = Paths.DefaultCustomPath + Constants.NonDefaultName;

        public static string MIBEVIOMigrationLogPath = PriraVik.Client.Infrastructure.Paths.LoggingPath + Constants.MIBEVIOLogFileName;

        #endregion Properties

        /// <summary>
        /// Returns the installation folder, or an empty string when neither location is found or
        /// any file error occurs. When the custom path file exists but is blank, the default folder
        /// is not tried.
        /// </summary>
        internal static string DatabasePath()
        {
            try
            {
                if (File.Exists(Paths.CustomPath))  //This is for an enterprise or custom target path install
                {
                    using (StreamReader sr = new StreamReader(Paths.CustomPath))
                    {
                        // Surrounding whitespace and newlines are trimmed from the file content.
                        string path = sr.ReadToEnd().Trim();

                        if (!string.IsNullOrWhiteSpace(path))
                            return path;
                    }
                }
                else
                {
                    if (Directory.Exists(Paths.DefaultDesiredPath))
                        return Paths.DefaultDesiredPath;
                }

            }
            catch (Exception)
            {
                
            }

            return string.Empty;
        }

        /// <summary>
        /// This need only write when migration is complete and not
        /// on a per install per user basis.  We need only write one file
        /// to all users on this machine using the same setting.  Moving this all around just for file security.
        /// </summary>
        internal static void WriteMigrationPath()
        {
            try
            {
                // Built from DatabasePath, so when that is empty the marker is written relative to
                // the current directory.
                string output = DatabasePath() + @"\ToolboxInstalled.cfg";

                // Deleting first leaves a fresh file that the permission adjustment below then
                // applies to.
                if (File.Exists(output))
                    File.Delete(output);

                File.WriteAllText(output, DateTime.Now.ToString());
                // Any failure here or in the write is swallowed, so callers cannot tell whether
                // the marker exists.
                PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(output);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Points to the meters xml. special handling for legacy system meter paths.
        /// </summary>
        internal static string MetersPath
        {
            get
            {
                // Unlike DatabasePath, this throws instead of returning empty, so callers must be
                // ready for an exception.
                string dbp = DatabasePath();

                if (string.IsNullOrEmpty(dbp)) throw new Exception("MIBEVIO not installed.");

                else
                {
                    dbp += @"\meters.xml";

                    // Collapses doubled separators, as when the stored folder ends with a
                    // backslash and "\meters.xml" is appended.
                    if (File.Exists(dbp)) return dbp.Replace(@"\\", @"\");
                    else throw new Exception("MIBEVIO meters.xml not present");
                        
                }
            }
        }

        /// <summary>
        /// Evaluate if file path is valid
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool IsFilePathValid(string filePath)
        {
            if (File.Exists(filePath))
                return true;

            return false;
        }

        /// <summary>
        /// Filtered method to read a text file and determine column data (column value) 
        /// </summary>
        /// <param name="filePath">full file path</param>
        /// <param name="delimiter">delimiter character used in text file</param>
        /// <param name="idx">zero based index of which column to parse data</param>
        /// <param name="colHdrs">determines whether the text file has column headers</param>
        /// <returns>List<string></returns>
        internal static List<string> DetermineTextColumnValues(string filePath, string delimiter, int idx, bool colHdrs)
        {
            // Returns distinct values in first-seen order; duplicates are skipped with a linear
            // Contains check.
            List<string> columnValues = new List<string>();
            string[] lines;
            string colValue;

            int cnt = 0;

            // "TAB" in any case means a tab; any other delimiter must be one character or
            // Convert.ToChar throws before the try.
            if (delimiter.ToUpper() == "TAB")
                delimiter = "\t";

            char[] delimiters = new char[] { Convert.ToChar(delimiter) };
            // The file is read outside the try, so a missing or locked file throws to the caller.
            lines = File.ReadLines(filePath).ToArray();

            try
            {
                foreach (string line in lines)
                {
                    // Blank lines are skipped but still counted, so with headers only the very
                    // first line is treated as the header even if it is empty.
                    if (line != string.Empty)
                    {
                        if (colHdrs && cnt != 0)
                        {
                            // Empty fields are kept so columns stay in place:
                            // "a,,c" with idx 1 gives an empty value, not "c".
                            colValue = line.Split(delimiters, StringSplitOptions.None)[idx];

                            if (!columnValues.Contains(colValue))
                                columnValues.Add(colValue);
                        }
                        else if (!(colHdrs))
                        {
                            colValue = line.Split(delimiters, StringSplitOptions.None)[idx];

                            if (!columnValues.Contains(colValue))
                                columnValues.Add(colValue);                        
                        }
                    }

                    // An index past the fields on a line throws, and the outer catch then stops
                    // reading and returns the values gathered so far.
                    cnt++;
                }
            }
            catch (Exception)
            {

            }

            return columnValues;
        }

        /// <summary>
        /// Method to read a text file and determine column names based on delimiter
        /// </summary>
        /// <param name="filePath">full file path</param>
        /// <param name="delimiter">delimiter character used in text file</param>
        /// <returns>List<string></returns>
        internal static List<string> DetermineTextColumnNames(string filePath, string delimiter)
        {
            string[] lines;
            List<string> columns = new List<string>();

            if (delimiter.ToUpper() == "TAB")
                delimiter = "\t";

            char[] delimiters = new char[] { Convert.ToChar(delimiter) };
            lines = File.ReadLines(filePath).ToArray();
            // Only the first line is read as the header; an empty file throws from lines[0].
            columns = lines[0].Split(delimiters, StringSplitOptions.RemoveEmptyEntries).ToList<string>();

            List<string> cols = new List<string>();
            string col = string.Empty;

            foreach (string column in columns)
            {
                col = column.Trim();
                cols.Add(col);
            }

            return cols;
        }

        /// <summary>
        /// Parse Excel worksheet
        /// </summary>
        /// <param name="fileName">Name of spreadsheet file</param>
        /// <param name="workSheetName">Name of worksheet in spreadsheet file</param>
        /// <param name="constr">connection string for worksheet</param>
        /// <returns>DataSet</returns>
        internal static DataSet Parse (string fileName, string workSheetName, string constr)
        {
            // Closing brackets are removed so the name cannot end the bracketed identifier early;
            // a null name becomes an empty table name.
            string query = String.Format("SELECT * FROM [{0}]", (workSheetName ?? string.Empty).Replace("]", string.Empty));
            DataSet dataSet = new DataSet();

            // The connection is disposed after Fill, so the returned DataSet is disconnected from
            // the spreadsheet.
            using (OleDbConnection conn = new OleDbConnection(constr))
            {
                conn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, conn);
                adapter.Fill(dataSet);
            }

            return dataSet;
        }

        /// <summary>
        /// Method to determine the available columns set in the spreadsheet file (worksheet)
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns>List<string></returns>
        internal static List<string> DetermineExcelColumnNames (DataSet dataSet)
        {
            List<string> columns = new List<string>();

            foreach (DataTable table in dataSet.Tables)
            {
                // Names from every table are appended in order, so duplicates across tables are
                // kept.
                columns.AddRange(table.Columns.Cast<DataColumn>().Select(i => i.ColumnName.Trim()).ToList<string>());
            }

            return columns;
        }

        /// <summary>
        /// Reads the Excel Spread sheet column values (Method assumes a header is present)
        /// </summary>
        /// <param name="ds">DataSet containing spreadsheet</param>
        /// <param name="colName">the column name being targeted</param>
        /// <returns></returns>
        internal static List<string> DetermineColumnValues(DataSet ds, string colName)
        {
            List<string> results = new List<string>();
            
            foreach(DataTable dt in ds.Tables)
            {
                // ToTable with distinct set to true keeps one row per value within each table;
                // values repeated across tables appear once per table.
                var sv = dt.DefaultView.ToTable("TBL", true, new string[] { colName });
                var enumerable = sv.AsEnumerable().Select(svc => svc);

                foreach (var row in enumerable)
                {
                    // Null cells become an empty string through ToString and are dropped along
                    // with whitespace-only values.
                    if (!string.IsNullOrWhiteSpace(row.ItemArray[0].ToString()))
                    {
                        results.Add(row.ItemArray[0].ToString());
                    }
                }
            }

            return results;
        }
    }
}
