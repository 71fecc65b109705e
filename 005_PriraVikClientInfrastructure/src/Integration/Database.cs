/*
 * Wraps a single ODBC connection and runs SQL through it, returning each outcome as a
 * DatabaseResults instead of throwing. Settings are supplied through properties. Each query method
 * first calls OpenConnection, which reuses, reopens or builds the connection, then runs its
 * command and closes the connection afterward only when LeaveConnectionOpen is false. Failures in
 * the query methods are caught and become an Error flag plus a message that GetException builds
 * from the whole inner-exception chain. Dispose closes and drops the connection, so the next call
 * builds a fresh one.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class Database
    {
        private string _DSN;
        private string _UserID;
        private string _Password;
        private DatabaseConnectionType _Type;
        private string _ConnectionString;
        private Boolean _LeaveConnectionOpen;
        /// <summary>
        /// Created lazily by OpenConnection and shared by every query method; only Dispose sets it
        /// back to null.
        /// </summary>
        private OdbcConnection _connection;

        /// <summary>
        /// Defaults to DSN mode with empty strings rather than nulls, so the Length checks in
        /// OpenConnection work before any property is set. The connection is kept open between
        /// calls by default.
        /// </summary>
        public Database()
        {
            DSN = "";
            UserID = "";
            Password = "";
            Type = DatabaseConnectionType.DSN;
            ConnectionString = "";
            LeaveConnectionOpen = true;
        }

        public Boolean LeaveConnectionOpen
        {
            get
            {
                return (_LeaveConnectionOpen);
            }
            set
            {
                _LeaveConnectionOpen = value;
            }
        }

        public String DSN
        {
            get
            {
                return (_DSN);
            }
            set
            {
                _DSN = value;
            }
        }

        public String UserID
        {
            get
            {
                return (_UserID);
            }
            set
            {
                _UserID = value;
            }
        }

        public String Password
        {
            get
            {
                return (_Password);
            }
            set
            {
                _Password = value;
            }
        }
        public DatabaseConnectionType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
        public OdbcConnection Connection
        {
            get { return _connection; }
            private set { _connection = value; }
        }
        /// <summary>
        /// Maps the ADO.NET ConnectionState by name onto the DatabaseConnectionState member with
        /// the same name. Reports NotCreated before the first OpenConnection and after Dispose.
        /// </summary>
        public DatabaseConnectionState State
        {
            get
            {
                if (Connection == null)
                    return (DatabaseConnectionState.NotCreated);
                else
                {
                    DatabaseConnectionState d = DatabaseConnectionState.Unknown;
                    Enum.TryParse(Connection.State.ToString(), out d);
                    return (d);
                }
            }
        }

        public void OpenConnection()
        {
            if (Connection != null) // check connection state
            {
                // An Open connection is reused. Only a Closed or Broken connection is reopened in
                // place. Any other state falls through, and a new connection is built from the
                // current settings.
                if (Connection.State == System.Data.ConnectionState.Open)
                    return;
                if (Connection.State == System.Data.ConnectionState.Broken || Connection.State == System.Data.ConnectionState.Closed)
                {
                    Connection.Open();
                    return;
                }
            }

            // In ConnectionString mode the DSN, UserID and Password properties are ignored, and
            // the string is handed to ODBC as given.
            if (Type == DatabaseConnectionType.ConnectionString)
            {
                Connection = new OdbcConnection(ConnectionString);
                Connection.Open();
            }
            else
            {
                // Builds the string from parts. For DSN "Sales", UserID "app" and an empty
                // Password the result is "DSN=Sales;UID=app;". A password is added only when a
                // user ID is also present.
                String conString = "DSN=" + DSN + ";";

                if (UserID.Length > 0)
                {
                    conString += "UID=" + UserID + ";";

                    if (Password.Length > 0)
                    {
                        conString += "Pwd=" + Password + ";";
                    }
                }

                Connection = new OdbcConnection(conString);
                Connection.Open();
            }
        }

        /// <summary>
        /// Close errors are swallowed. The connection object is kept, so a later OpenConnection
        /// reopens it in place with its original settings.
        /// </summary>
        public void CloseConnection()
        {
            if (Connection == null)
                return;

            try
            {
                Connection.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Unlike CloseConnection, this drops the reference after closing. The next OpenConnection
        /// then creates a new connection from whatever settings are current at that time.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Connection.Close();
            }
            catch (Exception) { }

            Connection = null;
        }

        /// <summary>
        /// Fills a DataTable with the query's rows. An empty result also sets Error, but with its
        /// own "0 rows" message, which is what tells it apart from a caught exception. With 3 rows
        /// the message reads "3 rows returned from the data source."
        /// </summary>
        public DatabaseResults GetReturnRows(string sql)
        {
            DatabaseResults dr = new DatabaseResults();
            try
            {
                OpenConnection();

                OdbcDataAdapter Adapter = new OdbcDataAdapter(new OdbcCommand(sql, Connection));
                DataTable dt = new DataTable();
                Adapter.Fill(dt);

                // Runs only after Fill has read every row, since the adapter needs the connection
                // open while reading.
                if (!LeaveConnectionOpen)
                    CloseConnection();
                Adapter.Dispose();
                Adapter = null;

                dr.SQL = sql;
                dr.SearchResults = dt;
                if (dt == null || dt.Rows.Count == 0)
                {
                    dr.Error = true;
                    dr.Message = "0 rows returned from data source.";
                }
                else
                {
                    dr.Message = dt.Rows.Count.ToString() + " rows returned from the data source.";
                }
            }
            catch (Exception e)
            {
                // SQL is recorded only on success; a failed result carries just the Error flag and
                // the message chain.
                dr.Error = true;
                string Message = "";
                GetException(e, ref Message);
                dr.Message = Message;
            }

            return (dr);
        }

        /// <summary>
        /// ScalarResults holds the affected-row count from ExecuteNonQuery. For example, 4 affected
        /// rows give the message "4 rows updated."
        /// </summary>
        public DatabaseResults RunNonQuery(string sql)
        {
            DatabaseResults dr = new DatabaseResults();
            int numRows = 0;

            try
            {
                OpenConnection();

                OdbcCommand cmd = new OdbcCommand(sql, Connection);
                numRows = cmd.ExecuteNonQuery();
                dr.Message = numRows.ToString() + " rows updated.";
                dr.ScalarResults = numRows;
                if (!LeaveConnectionOpen)
                    CloseConnection();
                cmd.Dispose();
                cmd = null;

                dr.SQL = sql;
            }
            catch (Exception e)
            {
                dr.Error = true;

                string Message = "";
                GetException(e, ref Message);
                dr.Message = Message;
            }

            return (dr);
        }

        /// <summary>
        /// Strips every single and double quote, backtick, asterisk, parenthesis, comma, hyphen and
        /// full stop from the string in place. For "O'Neil-Smith, Jr." the result is "ONeilSmith
        /// Jr".
        /// </summary>
        public void Remove_Junk(ref string strVal)
        {
            strVal = strVal.Replace("'", "");
            strVal = strVal.Replace("\"", "");
            strVal = strVal.Replace("`", "");
            strVal = strVal.Replace("*", "");
            strVal = strVal.Replace(")", "");
            strVal = strVal.Replace(",", "");
            strVal = strVal.Replace("(", "");
            strVal = strVal.Replace("-", "");
            strVal = strVal.Replace(".", "");
        }

        /// <summary>
        /// ScalarResults receives the first column of the first row from ExecuteScalar. On success
        /// Message is left unset.
        /// </summary>
        public DatabaseResults RunScalar(string sql)
        {
            DatabaseResults dr = new DatabaseResults();

            try
            {
                OpenConnection();

                OdbcCommand cmd = new OdbcCommand(sql, Connection);
                dr.ScalarResults = cmd.ExecuteScalar();
                if (!LeaveConnectionOpen)
                    CloseConnection();
                cmd.Dispose();
                cmd = null;

                dr.SQL = sql;
            }
            catch (Exception e)
            {
                dr.Error = true;

                string Message = "";
                GetException(e, ref Message);
                dr.Message = Message;
            }
            return (dr);
        }

        /// <summary>
        /// Appends the message of ex, then recursively that of each inner exception, separated by
        /// newlines. An outer "A" wrapping "B" yields "A\nB". The ref parameter carries the growing
        /// text through the recursion.
        /// </summary>
        private void GetException(Exception ex, ref string msg)
        {
            msg += ex.Message;

            if (ex.InnerException != null)
            {
                msg += "\n";
                GetException(ex.InnerException, ref msg);
            }
        }
    }
}
