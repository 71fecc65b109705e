/*
 * Reads rows from a database over OLE DB or ODBC, as chosen by the DatabaseSettings supplied
 * through FileSettings; those settings must be set before any load. Load runs the configured
 * SELECT and returns every row in one table, and LoadByLine replays that table to RowRead handlers
 * one row at a time. LoadRows rewrites the configured query to filter one column by a single
 * parameter, using ClauseTailIndex to place the condition before any trailing clause. Every query
 * goes through the private Load overload.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// A simple class for loading data from a database.
    /// </summary>
    public class DatabaseImport : IFileDataSource
    {
        #region Private Members
        /// <summary>
        /// The only settings object; the connection-string builder also replaces its null fields
        /// with empty strings, so it is changed in place.
        /// </summary>
        private DatabaseSettings _ConnectionSettings;
        #endregion

        public event EventHandler<RowReadEventArgs> RowRead;

        public bool ParseByLinesAvailable
        {
            get { return false; }
        }

        #region Public Read-only properties
        /// <summary>
        /// Retrieves all data from the database based on the database settings
        /// </summary>
        /// <param name="MaxRows">The maximum number of rows to retrieve; not used.</param>
        public System.Data.DataTable Load(int? MaxRows = new int?())
        {
            // An empty SQL argument makes the private overload run the configured SQLSelect with
            // no parameter.
            return Load(MaxRows, "");
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Retrieves all data from the database based on the database settings
        /// </summary>
        /// <param name="MaxRows">The maximum number of rows to retrieve; not used.</param>
        /// <param name="SQL">A query to run instead of the configured one, if not empty</param>
        /// <param name="FilterValue">Value for the query's single parameter, if any</param>
        private System.Data.DataTable Load(int? MaxRows = new int?(), string SQL = "", string FilterValue = null)
        {
            System.Data.DataTable ret = new System.Data.DataTable();
            try
            {
                string connString = _ConnectionString;

                string sql = _ConnectionSettings.SQLSelect;

                // A non-blank SQL argument replaces the configured query entirely; null or
                // whitespace keeps SQLSelect.
                if ((SQL != null) && (SQL.Trim() != ""))
                {
                    sql = SQL;
                };

                // Only OLEDB uses the OLE DB classes; ODBC, ODBCConnectionString and any other
                // type fall through to the ODBC branch.
                if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.OLEDB)
                {
                    using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connString))
                    {
                        using (System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn))
                        {
                            if (FilterValue != null)
                            {
                                // OLE DB and ODBC providers bind parameters by position, so "@p1"
                                // is not matched against the query text; the value fills the
                                // single "?" placeholder that LoadRows inserts.
                                adapter.SelectCommand.Parameters.AddWithValue("@p1", FilterValue);
                            }
                            conn.Open();
                            adapter.Fill(ret);
                        }
                    }
                }
                else
                {
                    using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(connString))
                    {
                        using (System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter(sql, conn))
                        {
                            if (FilterValue != null)
                            {
                                adapter.SelectCommand.Parameters.AddWithValue("@p1", FilterValue);
                            }
                            conn.Open();
                            adapter.Fill(ret);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Every failure is rethrown as a plain Exception that carries only the message
                // with a "Database Error: " prefix, so callers cannot catch provider-specific
                // types.
                throw new System.Exception("Database Error: " + ex.Message.ToString());
            }
            return ret;
        }


        /// <summary>
        /// Loads all data from the database and raises RowRead for each row until a handler stops the reading
        /// </summary>
        public void LoadByLine()
        {
            // The whole result is loaded first; the per-row events replay it rather than streaming
            // it from the database.
            System.Data.DataTable tSource = Load(null, "");
            // Clone copies only the schema, giving each replayed row a table to belong to, so
            // handlers receive a DataRow with the source columns.
            System.Data.DataTable tDestination = tSource.Clone();
            tDestination.Rows.Clear();
            int i = 0;
            bool CONTINUE = true;
            while ((i < tSource.Rows.Count) && (CONTINUE != false))
            {
                System.Collections.Generic.List<object> NewRow = new System.Collections.Generic.List<object>();
                for (int col = 0; col <= tSource.Columns.Count - 1; col++)
                {
                    NewRow.Add(tSource.Rows[i][col]);
                }
                System.Data.DataRow row;
                row = tDestination.Rows.Add(NewRow.ToArray());
                // RowIndex is 1-based because i is incremented before the event: the first row is
                // reported as 1.
                i++;
                RowReadEventArgs e = new RowReadEventArgs();
                e.Line = "";
                e.ContinueReading = true;
                e.Row = row;
                e.RowIndex = i;
                if (RowRead != null)
                {
                    RowRead(new object(), e);
                }
                // A handler that sets ContinueReading to false stops the loop after the current
                // row; without handlers every row is replayed.
                CONTINUE = e.ContinueReading;
                // The row is removed right after its event, so handlers must copy any values they
                // need before returning.
                tDestination.Rows.Clear(); //Don't keep it so you don't loose memory
            }
        }

        /// <summary>
        /// Based on the connection settings, returns an appropriate Connection string
        /// </summary>
        private string _ConnectionString
        {
            get
            {
                if (_ConnectionSettings.UserName == null)
                {
                    _ConnectionSettings.UserName = "";
                }
                if (_ConnectionSettings.Password == null)
                {
                    _ConnectionSettings.Password = "";
                }
                if (_ConnectionSettings.DSN == null)
                {
                    _ConnectionSettings.DSN = "";
                }
                if (_ConnectionSettings.ConnectionString == null)
                {
                    _ConnectionSettings.ConnectionString = "";
                }

                if (_ConnectionSettings == null)
                {
                    return "";
                }
                else if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.ODBC)
                {
                    // Builds a DSN string, adding UID only when there is a user name and Pwd only
                    // when there is both a user name and a password. DSN "Sales", user "u" and an
                    // empty password give "DSN=Sales;UID=u;".
                    string retStr = "DSN=" + _ConnectionSettings.DSN + ";";
                    if (_ConnectionSettings.UserName.Length > 0)
                    {
                        retStr = retStr + "UID=" + _ConnectionSettings.UserName + ";";
                        if (_ConnectionSettings.Password.Length > 0)
                        {
                            retStr = retStr + "Pwd=" + _ConnectionSettings.Password + ";";
                        }
                    }
                    return retStr;
                }
                else if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.ODBCConnectionString)
                {
                    // The stored connection string is used as it is for ODBCConnectionString and
                    // OLEDB; any other type yields an empty string.
                    return _ConnectionSettings.ConnectionString;
                }
                else if (_ConnectionSettings.ConnectionType == DatabaseConnectionType.OLEDB)
                {
                    return _ConnectionSettings.ConnectionString;
                }                
                else
                {
                    return "";
                }
            }
        }
        #endregion

        public IFileSettings FileSettings
        {
            get { return _ConnectionSettings; }
            set
            {
                // Only DatabaseSettings is accepted; any other settings type throws and leaves the
                // previous settings in place.
                if ((value is DatabaseSettings))
                {
                    _ConnectionSettings = (DatabaseSettings)value;
                }
                else
                {
                    throw new Exception("Database connection settings are expected.");
                }
            }
        }

        public string FileName
        {
            get { return "Not Allowed"; }
            set { }
        }

        public List<string> ColumnNames
        {
            get { throw new NotImplementedException(); }
        }

        public DataTable LoadRows(string value, string Column)
        {
            System.Data.DataTable ret = new System.Data.DataTable();

            //We can only load the rows that we want if we have a query.
            string sql = _ConnectionSettings.SQLSelect;
            // If the configured query already contains WHERE, the filter is ANDed in front of the
            // existing condition; otherwise a new WHERE clause is inserted. For "SELECT * FROM T
            // WHERE A=1 ORDER BY B" and column Id the result is "SELECT * FROM T WHERE (Id=?)  AND
            // (A=1\n) ORDER BY B".
            if (sql.ToUpper().Contains("WHERE"))
            {
                int newIdx = sql.ToUpper().IndexOf("WHERE") + 5; //'where' length
                int tailIdx = ClauseTailIndex(sql, newIdx);
                string s = sql.Substring(0, newIdx).Trim() + " ";
                s = s + "(" + Column + "=?)" + " " + " AND ";
                // The closing bracket goes on a new line, so a trailing -- comment in the old
                // condition cannot swallow it.
                s = s + "(" + sql.Substring(newIdx, tailIdx - newIdx).Trim() + "\n) " + sql.Substring(tailIdx).Trim();
                sql = s.Trim();
            }
            else
            {
                int tailIdx = ClauseTailIndex(sql, 0);
                // Without WHERE, "SELECT * FROM T ORDER BY B" becomes "SELECT * FROM T\nWHERE
                // (Id=?) ORDER BY B".
                sql = (sql.Substring(0, tailIdx).Trim() + "\nWHERE " + "(" + Column + "=?) " + sql.Substring(tailIdx).Trim()).Trim();
            }
            // value ?? "" makes sure a parameter is always bound for the "?" placeholder; a null
            // value is sent as an empty string.
            ret = Load(null, sql, value ?? "");
            if (ret.Rows.Count == 0)
            {
                Exception ex = new Exception("0 rows were returned from the data source using the following SQL:" + sql);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Returns the index where a GROUP BY or ORDER BY clause starts after the given position, or where the bracket
        /// around that position closes, or the length of the query. Clauses inside brackets (sub queries) are skipped.
        /// </summary>
        private static int ClauseTailIndex(string sql, int start)
        {
            // Scans forward while tracking bracket depth. Quoted text and -- comments are skipped,
            // so brackets or keywords inside them are ignored. An unclosed quote, or a comment
            // with no newline after it, ends the scan at the query's length.
            string upper = sql.ToUpper();
            int depth = 0;
            for (int i = start; i < upper.Length; i++)
            {
                if (upper[i] == '\'')
                {
                    i = upper.IndexOf('\'', i + 1);
                    if (i < 0) { return upper.Length; }
                }
                else if (upper[i] == '-' && i + 1 < upper.Length && upper[i + 1] == '-')
                {
                    i = upper.IndexOf('\n', i);
                    if (i < 0) { return upper.Length; }
                }
                else if (upper[i] == '(')
                {
                    depth++;
                }
                else if (upper[i] == ')' && --depth < 0)
                {
                    // A closing bracket with no matching opener after start means the position is
                    // inside a sub query, so the clause ends there.
                    return i;
                }
                else if (depth == 0 && (upper[i] == ';' || string.CompareOrdinal(upper, i, "GROUP BY", 0, 8) == 0 || string.CompareOrdinal(upper, i, "ORDER BY", 0, 8) == 0))
                {
                    // Only at depth zero does a semicolon, or a GROUP BY or ORDER BY written with
                    // a single space, mark the end.
                    return i;
                }
            }
            return upper.Length;
        }
    }
}
