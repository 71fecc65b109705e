/*
 * Reads rows from an OLE DB or ODBC source into DataTables, driven by a DatabaseSettings object
 * that must be assigned through FileSettings before any load. The private connection-string
 * property turns those settings into a driver string. The private Load overload runs either the
 * configured SQLSelect or a replacement query, with an optional single parameter. LoadByLine loads
 * the whole result and then replays it row by row through RowRead. LoadRows rewrites the
 * configured query with a one-column filter and then uses the same Load path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace PriraVik.DataHelper.ImportSource
{
    public class DatabaseImport : IFileDataSource
    {
        private DatabaseSettings _ConnectionSettings;
        /// <summary>
        /// A connection type whose integer value is 0 builds a DSN string; for example DSN "Db1",
        /// user "u" and password "p" give "DSN=Db1;UID=u;Pwd=p;". The password is added only when a
        /// user name is present. ODBCConnectionString and OLEDB return the stored string as is, and
        /// any other type gives an empty string.
        /// </summary>
        private string _ConnectionString
        {
            get
            {
                // Null strings are replaced with empty ones on the settings object itself, so the
                // Length checks below never see null.
                if (_ConnectionSettings.UserName == null) { _ConnectionSettings.UserName = ""; }
                if (_ConnectionSettings.Password == null) { _ConnectionSettings.Password = ""; }
                if (_ConnectionSettings.DSN == null) { _ConnectionSettings.DSN = ""; }
                if (_ConnectionSettings.ConnectionString == null) { _ConnectionSettings.ConnectionString = ""; }
                string strCon;
                if (_ConnectionSettings == null)
                {
                    return "";
                }
                else if (((int)(_ConnectionSettings.ConnectionType)) == 0)
                {
                    strCon = "DSN=" + _ConnectionSettings.DSN + ";";
                    if (_ConnectionSettings.UserName.Length > 0)
                    {
                        strCon += "UID=" + _ConnectionSettings.UserName + ";";
                        if (_ConnectionSettings.Password.Length > 0)
                        {
                            strCon += "Pwd=" + _ConnectionSettings.Password + ";";
                        }
                    }
                    return strCon;
                }
                else if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.ODBCConnectionString)
                {
                    return _ConnectionSettings.ConnectionString;
                }
                if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.OLEDB)
                {
                    return _ConnectionSettings.ConnectionString;
                }
                return "";
            }
        }
        /// <summary>
        /// Always false: rows are delivered whole or through LoadByLine, not by parsing lines.
        /// </summary>
        public bool ParseByLinesAvailable { get { return false; } }

        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, "");
        }
        private DataTable Load(int? MaxRows = null, string SQL = "", string ParameterValue = null)
        {
            DataTable _outval = new DataTable();
            try
            {
                string dbConnString = _ConnectionString;
                string _SQLSelect = _ConnectionSettings.SQLSelect;
                if (SQL != null && SQL.Trim() != "") { _SQLSelect = SQL; }
                if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.OLEDB)
                {
                    using (OleDbConnection conn = new OleDbConnection(dbConnString))
                    {
                        using (OleDbDataAdapter da = new OleDbDataAdapter(_SQLSelect, conn))
                        {
                            if (ParameterValue != null)
                            {
                                da.SelectCommand.Parameters.AddWithValue("@p1", ParameterValue);
                            }
                            conn.Open();
                            da.Fill(_outval);
                        }
                    }
                }
                else {
                    using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(dbConnString))
                    {
                        using (System.Data.Odbc.OdbcDataAdapter da = new System.Data.Odbc.OdbcDataAdapter(_SQLSelect, conn))
                        {
                            if (ParameterValue != null)
                            {
                                da.SelectCommand.Parameters.AddWithValue("@p1", ParameterValue);
                            }
                            conn.Open();
                            da.Fill(_outval);
                        }
                    }
                   
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception("Database Error: " + ex.Message.ToString());
            }
            return _outval;
        }
        /// <summary>
        /// Each buffered row is copied into a schema-only clone, so handlers get a DataRow in a
        /// table with the same columns holding just that row; the clone is emptied after every
        /// event. RowIndex is one-based because rowNum grows before the args are built. A handler
        /// that sets ContinueReading to false stops the loop after the current row; with no
        /// handlers every row is still walked.
        /// </summary>
        public void LoadByLine()
        {
            DataTable _buffer = Load(null, "");
            DataTable _workingBuffer = _buffer.Clone();//used for passing rows to events
            _workingBuffer.Rows.Clear();
            int rowNum = 0;
            bool DoiNext = true;
            while (rowNum < _buffer.Rows.Count & DoiNext)
            {
                List<object> items = new List<object>();
                for (int i = 0; i < _buffer.Columns.Count; i++)
                {
                    items.Add(_buffer.Rows[rowNum][i]);
                }
                DataRow _row = _workingBuffer.Rows.Add(items.ToArray());
                rowNum += 1;
                RowReadEventArgs e = new RowReadEventArgs();
                e.Line = ""; e.ContinueReading = true; e.Row = _row; e.RowIndex = rowNum;

                #region "Invoke event and clear buffers"
                if (RowRead != null)
                {
                    RowRead(new object(), e);
                }
                DoiNext = e.ContinueReading;
                _workingBuffer.Rows.Clear();
                #endregion
            }
        }
        /// <summary>
        /// Only DatabaseSettings is accepted; any other value, null included, throws.
        /// </summary>
        public IFileSettings FileSettings {
            get { return _ConnectionSettings; }
            set {
                if (value is DatabaseSettings)
                {
                    _ConnectionSettings = (DatabaseSettings)value;
                }
                else { throw new Exception("Database connection settings are expected."); }
            }
        }
        public event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// Database sources have no file name: the getter returns a fixed text and assignments are
        /// ignored.
        /// </summary>
        public string FileName
        {
            get
            {
                return "Not Allowed";
            }
            set
            {
                
            }
        }
        public List<string> ColumnNames
        {
            get { throw new NotSupportedException(); }
        }
        /// <summary>
        /// Reloads only the rows where Column equals value. The filter goes right after the first
        /// WHERE, e.g. "SELECT * FROM T WHERE a=1" becomes "SELECT * FROM T WHERE (Col=?)  AND
        /// (a=1)", and before a GROUP BY or ORDER BY of the query. The match is on the text "WHERE" anywhere in the SQL, even inside a name or a
        /// string.
        /// </summary>
        public DataTable LoadRows(string value, string Column)
        {
            DataTable _outVal = new DataTable();
            string sql = _ConnectionSettings.SQLSelect;
            //we need to find the where clause case insensitive
            if (sql.ToUpper().Contains("WHERE"))
            {
                // pos lies just past the first "WHERE", found case-insensitively. For "SELECT *
                // FROM T WHERE a=1 ORDER BY b", the condition " a=1" between pos and the ORDER BY
                // is bracketed and the filter goes in front of it.
                int pos = sql.ToUpper().IndexOf("WHERE")+5;
                int tail = ClauseTailIndex(sql, pos);
                string npart = sql.Substring(0, pos).Trim() + " ";
                npart = npart + "(" + Column + "=?)  AND ";
                // The closing bracket starts a new line so that a trailing "--" comment in the
                // original condition ends before it.
                npart += "(" + sql.Substring(pos, tail - pos).Trim() + "\n) " + sql.Substring(tail).Trim();
                sql = npart.Trim();
            }
            else
            {
                // Without a WHERE, the filter goes before any top-level GROUP BY, ORDER BY or ';',
                // or at the end; "SELECT * FROM T ORDER BY b" becomes "SELECT * FROM T\nWHERE
                // (Col=?) ORDER BY b".
                int tail = ClauseTailIndex(sql, 0);
                sql = (sql.Substring(0, tail).Trim() + "\nWHERE (" + Column + "=?) " + sql.Substring(tail).Trim()).Trim();
            }

            // A null value is sent as empty text so the parameter is still bound to the "?".
            _outVal = Load(null, sql, value ?? "");
            if (_outVal.Rows.Count == 0)
            {
                throw new Exception("0 rows were returned from the data source using the following SQL:" + sql);
            }
            return _outVal;
        }

        /// <summary>
        /// Index of a GROUP BY or ORDER BY outside brackets from start on, of the bracket that closes
        /// around start, or the length of the query.
        /// </summary>
        private static int ClauseTailIndex(string sql, int start)
        {
            string upper = sql.ToUpper();
            int depth = 0;
            for (int i = start; i < upper.Length; i++)
            {
                // String literals are skipped whole, so brackets, ';' or keywords inside quotes
                // are ignored; an unclosed quote ends the scan at the query length.
                if (upper[i] == '\'')
                {
                    i = upper.IndexOf('\'', i + 1);
                    if (i < 0) { return upper.Length; }
                }
                else if (upper[i] == '-' && i + 1 < upper.Length && upper[i + 1] == '-')
                {
                    // A "--" comment is skipped up to its newline; a comment with no newline ends
                    // the scan.
                    i = upper.IndexOf('\n', i);
                    if (i < 0) { return upper.Length; }
                }
                else if (upper[i] == '(')
                {
                    depth++;
                }
                else if (upper[i] == ')' && --depth < 0)
                {
                    // A ')' that closes a bracket opened before start means the WHERE sits inside
                    // a subquery, so its condition ends here.
                    return i;
                }
                else if (depth == 0 && (upper[i] == ';' || string.CompareOrdinal(upper, i, "GROUP BY", 0, 8) == 0 || string.CompareOrdinal(upper, i, "ORDER BY", 0, 8) == 0))
                {
                    // Clause keywords and ';' count only at depth 0, so an ORDER BY inside a
                    // subquery is passed over.
                    return i;
                }
            }
            return upper.Length;
        }
    }
}
