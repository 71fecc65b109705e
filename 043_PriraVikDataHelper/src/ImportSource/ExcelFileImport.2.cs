/*
 * Reads one worksheet of an Excel workbook into a DataTable through the OLE DB Jet or ACE
 * provider. Load and LoadRows return the sheet as a whole; LoadByLine delivers one row at a time.
 * Both paths run SELECT * on the sheet named in ExcelFileSettings and fill an intermediate table.
 * They then copy rows into an output table of string columns, raising RowRead for each row.
 * ExcelHelper supplies the connection string for the chosen version and can list the sheet names
 * that go in WorkSheetName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Security;
using System.Windows;
using System.IO;

namespace PriraVik.DataHelper.ImportSource
{
    public class ExcelFileImport :
        IFileDataSource
    {
        #region Variables
        private string _fileName;
        private ExcelFileSettings _FileSettings;
        public event EventHandler<RowReadEventArgs> RowRead;
        #endregion

        #region Constructor
        public ExcelFileImport()
        {
            _fileName = "";

            _FileSettings = new ExcelFileSettings();
        }
        #endregion

        #region Public Methods
        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows,false);
        }
        public DataTable LoadRows(string value, string column)
        {
            return Load(null, true, column, value);
        }
        private DataTable Load(int? MaxRows=null, bool seachOnColum=false,string column="",string value="")
        {
            DataTable dt = new DataTable();
            DataTable output = new DataTable();
            string sql = "SELECT * FROM `" + _FileSettings.WorkSheetName.Replace("'","") + "`";
            if (seachOnColum)
            {
                // The column name is bracketed with any ] doubled so that it cannot end the
                // identifier early, and the value goes in as a parameter. OLE DB binds ?
                // placeholders by position, so the @value name plays no part in matching.
                sql = sql + " WHERE [" + (column ?? "").Replace("]", "]]") + "]=?";
            }
            try
            {
                OleDbConnection conn = new OleDbConnection(ExcelHelper.GetConnectionString(FileName, _FileSettings.Version));
                conn.Open();
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, conn);
                if (seachOnColum)
                {
                    oda.SelectCommand.Parameters.AddWithValue("@value", value ?? "");
                }
                // The whole sheet is read here; MaxRows only limits how many rows are copied
                // afterwards.
                oda.Fill(dt);
                conn.Close();
                // The provider has already used the first sheet row as column names. When
                // ColumnHeaders is false, those names are turned back into a data row and the
                // columns become Column1, Column2 and so on.
                if (_FileSettings.ColumnHeaders)
                {
                    foreach (DataColumn c in dt.Columns)
                    {
                        output.Columns.Add(c.ColumnName.Trim());
                    }
                }
                else
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        output.Columns.Add("Column" + (i + 1).ToString());
                    }
                    var fields = new List<string>();
                    foreach (DataColumn c in dt.Columns)
                    {
                        fields.Add(c.ColumnName);
                    }
                    var dr = output.Rows.Add(fields.ToArray() );

                    // RowRead fires for this recovered header row without a RowIndex, and the
                    // handler's ContinueReading is ignored for it.
                    var ae = new RowReadEventArgs();
                    ae.Line = "";
                    ae.ContinueReading = true;
                    ae.Row = dr;
                    if (RowRead != null)
                    {
                        RowRead(new object(), ae);
                        
                    }
                }
                // Rows are copied by position into string columns, with one RowRead each and a
                // 1-based RowIndex. Copying stops when a handler clears ContinueReading or when
                // the output reaches MaxRows.
                var count = 0;
                var readmore = true;
                while (count < dt.Rows.Count && readmore)
                {
                    var list = new List<object>();
                    for (int x = 0; x < dt.Columns.Count; x++)
                    {
                        list.Add(dt.Rows[count][x]);
                    }
                    var dr = output.Rows.Add(list.ToArray());
                    


                    count++;

                    var e = new RowReadEventArgs();
                    e.Line = "";
                    e.ContinueReading = true;
                    e.Row = dr;
                    e.RowIndex = count;
                    if (RowRead != null)
                    {
                        RowRead(new object(), e);
                        readmore = e.ContinueReading;
                    }
                    if (MaxRows != null)
                    {
                        // The count includes the recovered header row. So with ColumnHeaders false
                        // and MaxRows 300, the output holds 299 sheet data rows; a MaxRows of 0
                        // still yields one row.
                        if (output.Rows.Count >= MaxRows)
                        {
                            readmore = false;
                        }
                    }
                }
                foreach (DataColumn c in output.Columns)
                {
                    // Quotes and parentheses are removed from the final names, so Amount (USD)
                    // becomes Amount USD.
                    c.ColumnName = c.ColumnName.Replace("\"", "").Replace("(", "").Replace(")", "");
                }
            }
            catch (Exception ex)
            {
                // The SQL text is appended to the message to show which sheet and filter failed.
                throw new Exception("Error reading XLS document: " + ex.Message.ToString() + "\n\n" + sql);
                
            }
            return output;
        }
        /// <summary>
        /// Streams the sheet as events. The output table holds at most one row at a time and is
        /// cleared after each RowRead, so a handler must copy what it needs before returning. There
        /// is no row limit or search filter on this path.
        /// </summary>
        public void LoadByLine()
        {
            DataTable dt = new DataTable();
            string sql = "SELECT * FROM `" + _FileSettings.WorkSheetName.Replace("'", "") + "`";
            try
            {
                OleDbConnection conn = new OleDbConnection(ExcelHelper.GetConnectionString(FileName, _FileSettings.Version));
                conn.Open();
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, conn);
                oda.Fill(dt);
                conn.Close();

                var output = new DataTable();
                if (_FileSettings.ColumnHeaders)
                {
                    foreach (DataColumn c in dt.Columns)
                    {
                        // Header names are not trimmed here, unlike in Load.
                        output.Columns.Add(c.ColumnName);
                    }
                }
                else
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        output.Columns.Add("Column" + (i + 1).ToString());
                    }
                    var fields = new List<string>();
                    foreach (DataColumn c in dt.Columns)
                    {
                        fields.Add(c.ColumnName);
                    }
                    var dr = output.Rows.Add(fields.ToArray());

                    var ae = new RowReadEventArgs();
                    ae.Line = "";
                    ae.ContinueReading = true;
                    ae.Row = dr;
                    if (RowRead != null)
                    {
                        RowRead(new object(), ae);

                    }
                }
                // Drops the recovered header row once its event has fired.
                output.Rows.Clear();
                var count = 0;
                var readmore = true;
                while (count < dt.Rows.Count && readmore)
                {
                    var list = new List<object>();
                    for (int x = 0; x < dt.Columns.Count; x++)
                    {
                        list.Add(dt.Rows[count][x]);
                    }
                    var dr = output.Rows.Add(list.ToArray());
                    
                    count++;

                    var e = new RowReadEventArgs();
                    e.Line = "";
                    e.ContinueReading = true;
                    e.Row = dr;
                    if (RowRead != null)
                    {
                        RowRead(new object(), e);
                        readmore = e.ContinueReading;
                    }
                    output.Rows.Clear();
                }
                foreach (DataColumn c in output.Columns)
                {
                    c.ColumnName = c.ColumnName.Replace("\"", "").Replace("(", "").Replace(")", "");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error reading XLS document: " + ex.Message.ToString() + "\n\n" + sql);

            }
          
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Copies up to 300 rows through Load only to read the resulting column names, which
        /// reflect ColumnHeaders and the name cleanup. Returns an empty list when no file exists.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                List<string> output = new List<string>();
                if (_fileName != null && File.Exists(_fileName))
                {
                    using (StreamReader sr = new StreamReader(FileName))
                    {
                        if (!sr.EndOfStream)
                        {
                            foreach (DataColumn c in Load(300).Columns)
                            {
                                output.Add(c.ColumnName);
                            }
                        }
                    }
                }
                return output;
            }
        }
        #endregion
        #region Inherit Implementation
        /// <summary>
        /// Throws rather than returning false for a blank or missing file name.
        /// </summary>
        public bool FileFound()
        {
            if (_fileName == null || _fileName == "")
            {
                throw new Exception("File name has not been populated, please populate the file name and try again.");
            }
            else if (File.Exists(_fileName))
            {
                return true;
            }
            else
            {
                throw new Exception("The file `" + _fileName + "` was not found or is inaccessible.");
            }
        }
        #region IFileDataSource Members

        public IFileSettings FileSettings
        {
            get
            {
                return _FileSettings;
            }
            set
            {
                // Only ExcelFileSettings is accepted, and the object itself is stored.
                if (value is ExcelFileSettings)
                {
                    _FileSettings = (ExcelFileSettings)value;
                }
                else
                {
                    throw new Exception("File settings must be delimited file settings.");
                }
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
        /// <summary>
        /// Determines if the Parse By Line event is available
        /// </summary>
        public bool ParseByLinesAvailable
        {
            get
            {
                // Excel sources report false here, while delimited sources report true.
                return false;
            }
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Holds the sheet, provider version and header choice that ExcelFileImport reads.
    /// ColumnHeaders decides only whether the provider's header names are kept, not whether a
    /// header row is read.
    /// </summary>
    [Serializable()]
    public class ExcelFileSettings :
        IFileSettings
    {
        #region Variables
        private bool _Headers;
        private ExcelVersion _Version;
        private string _WorkSheetName;
        #endregion

        #region Properties
        /// <summary>
        /// Name of the Excel worksheet to scan.
        /// </summary>
        public string WorkSheetName
        {
            get
            {
                return _WorkSheetName;
            }
            set
            {
                _WorkSheetName = value;
            }
        }
        /// <summary>
        /// Determines which connection string to use, if this is set incorrectly content may not show up in preview/load.
        /// </summary>
        public ExcelVersion Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }
        /// <summary>
        /// Flags if column headers are available to be shown in settings screens
        /// </summary>
        public bool ColumnHeaders
        {
            get
            {
                return _Headers;
            }
            set
            {
                _Headers = value;
            }
        }
        #endregion

        #region Constructors
        public ExcelFileSettings()
        {
            // Defaults to discarding the header names, the xls_2007Plus version and no sheet.
            // WorkSheetName must be set before loading, or the query fails.
            ColumnHeaders = false;
            Version = ExcelVersion.xls_2007Plus;
            WorkSheetName = "";
        }
        #endregion
    }

    /// <summary>
    /// Builds OLE DB connection strings for workbooks and lists the tables that a workbook exposes.
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// Pass in the excel file name and version and return
        /// a string array of all of the sheets in the file.
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string[] GetWorkSheetNames(string sFileName, ExcelVersion version)
        {
            // Stays empty if the workbook exposes no tables.
            var output = new string[] { };

            try
            {
                OleDbConnection conn = new OleDbConnection(ExcelHelper.GetConnectionString(sFileName, version));
                conn.Open();
                // Each row of the Tables schema describes one table the provider exposes. Its
                // TABLE_NAME is the form that Load expects in WorkSheetName.
                DataTable dt = conn.GetSchema("Tables");
                conn.Close();
                var al = new System.Collections.ArrayList();
                foreach (DataRow r in dt.Rows)
                {
                    // Rows whose TABLE_NAME cannot be read are skipped.
                    try
                    {
                        al.Add(r["TABLE_NAME"].ToString());
                    }
                    catch (Exception)
                    {

                    }
                }
                if (al.Count > 0)
                {
                    output = (string[])al.ToArray(typeof(string));
                }
            }
            catch (Exception ex)
            {

                throw new Exception("Error opening XLS document: " + ex.Message.ToString());
            }
            return output;
        }

        /// <summary>
        /// xls_2003 selects the Jet 4.0 provider with Excel 8.0; every other version falls through
        /// to the ACE 12.0 provider with Excel 12.0 and HDR=Yes. IMEX=1 makes the provider read
        /// mixed-type columns as text, and the path is trimmed before use.
        /// </summary>
        public static string GetConnectionString(string strFile, ExcelVersion version)
        {
            switch (version)
            {
                case ExcelVersion.xls_2003:
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFile.Trim() + ";Extended Properties='Excel 8.0;IMEX=1'";
                    
                default:
                    return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strFile.Trim() + ";Extended Properties='Excel 12.0;IMEX=1;HDR=Yes;';";
                    
            }
        }
    }

}
