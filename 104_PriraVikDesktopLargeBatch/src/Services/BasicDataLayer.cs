/*
 * Keeps one batch job in a password-protected SQL Server Compact (.sdf) file. It creates the file
 * and its tables, holds one shared connection, and stores imported rows for tracking, rating,
 * address-checking and list-manager jobs. It hands back pages of rows that still need work, writes
 * the results, and exports a table to CSV, tab-separated text or an Excel file. OpenConnection
 * must run first: it sets _ConnectionString, _Path and _Connection, which every other method
 * shares, and most queries expect that connection to be open already. Each write is a SQL string
 * built by concatenation and run through RunCommand, and each count goes through RunScaler. A
 * single JobDetails row holds the job's flags, and GetStats and Export use those flags to pick
 * which table to read.
 */
namespace PriraVik.Desktop.LargeBatch.Services
{
    using Client.Infrastructure.Adapters.Logging;
    using Client.Infrastructure.Events;
    using BusinessObjects.Tracking;
    using DataHelper;
    using DataHelper.ImportTemplate;
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.LargeBatch.BusinessObjects.SALM;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows;

    /// <summary>
    /// Create Sql Databse.
    /// </summary>
    public class BasicDataLayer : IDataLayer, IDisposable
    {
        /// <summary>
        /// Used as the Password part of both connection strings built in this class, so the value
        /// that creates a file in CreateEmptyDatabase is the same one that reopens it in
        /// OpenConnection.
        /// </summary>
        private const string DatabasePassword = "DATABASE_PASSWORD";

        /// <summary>
        /// Used by RunCommand to report database errors and by UpdateStatus to send export
        /// progress; both publish events instead of throwing.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Only Export uses the container, to resolve a fresh ExcelFile on each call.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;

        /// <summary>
        /// The one connection that all queries, readers and adapters share. It stays null until
        /// OpenConnection or Open creates it, and Dispose sets it back to null.
        /// </summary>
        private SqlCeConnection _Connection = null;
        /// <summary>
        /// Set by OpenConnection and CreateEmptyDatabase. Open reads it again when it has to build
        /// a replacement connection, so it must be set before Open can recover.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// Full path of the current .sdf file, returned through DatabasePath and used by GetStats
        /// both for the file time and for the job path.
        /// </summary>
        private string _Path;

        #region Constructor

        /// <summary>
        /// Only stores the dependencies; no file or connection exists until OpenConnection is
        /// called.
        /// </summary>
        public BasicDataLayer(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            this._EventAggregator = eventAggregator;
            this._Logger = logger;
            this._Container = container;
        }

        #endregion Constructor

        /// <summary>
        /// The job-type flags are tested in a fixed order: Address, then Rate, then ListManager,
        /// then ReturnsTechnology, with TrackingData as the fallback. If more than one flag is set,
        /// the first one wins; for example, Address and Rate both true gives AddressData counts.
        /// Records is the total row count of the chosen table and Processed is the count of its
        /// finished rows.
        /// </summary>
        private BatchJob GetStats()
        {
            BatchJob job = new BatchJob();
            // The creation date shown for the job is the file's last write time, so every write to
            // the database moves it forward.
            job.CreateDate = File.GetLastWriteTime(DatabasePath);


            // GetJobData reads row 0 of JobDetails and throws if that table is empty, so SetJob
            // must have stored a row before GetStats is called.
            JobData data = GetJobData();
            // JobName is an nchar(150) column and comes back padded with spaces up to its width;
            // Trim removes that padding.
            job.Name = data.JobName.Trim();
            job.Address = data.AddressChecker;
            job.Rate = data.Rate;
            job.SPOD = data.SPOD;
            job.SPODPath = data.SPODPath;
            job.ListManager = data.ListManager;
            job.ReturnsTechnology = data.ReturnsTechnology;
            // LastUpdate is stored as text from DateTime.Now.ToString(). If it does not parse
            // back, the exception is swallowed and job.LastUpdate keeps whatever value BatchJob
            // gives it.
            try
            {
                job.LastUpdate = Convert.ToDateTime(data.LastUpdate);
            }
            catch (Exception) { }

            job.Path = DatabasePath;
            if (job.Address)
            {
                job.Records = RecordCountAV();
                job.Processed = RecordProcessedAV();
            }
            else if (job.Rate)
            {
                job.Records = RecordRateCount();
                job.Processed = RecordRateProcessed();
            }
            else if (job.ListManager)
            {
                job.Records = RecordCountListManager();
                job.Processed = RecordListManagerProcessed();
            } else if(job.ReturnsTechnology) {
                job.Records = RecordCountReturnsTechnology();
                job.Processed = RecordReturnsTechnologyProcessed();
            }
            else
            {
                job.Records = RecordCount();
                job.Processed = RecordProcessed();
            }
            return job;
        }

        #region IDataLayer Members

        /// <summary>
        /// Closes the connection if it is not already closed, then disposes it. Any exception is
        /// swallowed and the field is cleared either way, so a later Open builds a new connection
        /// from _ConnectionString.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_Connection != null)
                {
                    if(_Connection.State != ConnectionState.Closed)
                        _Connection.Close();
                    _Connection.Dispose();
                }
            }
            catch (Exception) { }

            _Connection = null;
        }
        #endregion IDataLayer Members


        /// <summary>
        /// Database path.
        /// </summary>
        public string DatabasePath { get { return _Path; } }

        #region Connection

        /// <summary>
        /// Closes the connection but keeps the object in _Connection, so Open can reopen it. A null
        /// field or a failed close is ignored.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if (_Connection == null) return;
                if (_Connection.State != ConnectionState.Closed)
                    _Connection.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Makes sure _Connection is usable: it creates the connection when the field is null,
        /// leaves it alone when it is already busy, and otherwise reopens it. The catch block
        /// handles the usual failures by matching the exception text.
        /// </summary>
        public void Open()
        {
            try
            {
                if (_Connection == null)
                {
                    _Connection = new SqlCeConnection(_ConnectionString);
                    _Connection.Open();
                }
                else
                {
                    // A connection in any of these four states already counts as usable, so the
                    // method returns without calling Open again, which would throw.
                    if (_Connection.State == ConnectionState.Open
                        || _Connection.State == ConnectionState.Connecting
                        || _Connection.State == ConnectionState.Executing
                        || _Connection.State == ConnectionState.Fetching)
                    {
                        return;
                    }
                    // Reached only for the Closed and Broken states.
                    _Connection.Open();
                }
            }
            catch (Exception ex)
            {
                // The recovery depends on the message text. "The connection is already Open" means
                // nothing is left to do. A null field or a message containing "disposed" means the
                // object cannot be reused, so a new one is built. In any other case Open is tried
                // once more, and a second failure propagates to the caller.
                string message = ex.Message;
                if (message.Contains("The connection is already Open")) return;
                if (_Connection == null || message.Contains("disposed"))
                {
                    _Connection = new SqlCeConnection(_ConnectionString);
                    _Connection.Open();
                }
                else
                {
                    _Connection.Open();
                }
            }
        }

        /// <summary>
        /// The argument is either a full .sdf path, which opens that file and creates it if
        /// missing, or a folder, which always gets a new time-stamped file. Any open connection is
        /// closed first, with errors ignored, and is then replaced by the new one.
        /// </summary>
        public void OpenConnection(string dataFolder)
        {
            try
            {
                if (_Connection != null)
                {
                    if (_Connection.State != ConnectionState.Closed)
                        _Connection.Close();
                }
            }
            catch (Exception) { }

            // ToUpper makes the extension test case-insensitive, so ".sdf" and ".SDF" both take
            // this branch.
            if (dataFolder.ToUpper().EndsWith(".SDF"))
            {
                _ConnectionString = "DataSource='" + dataFolder + "'; Password='" + DatabasePassword + "'; Max Database Size=256; Max Buffer Size=1024";
                // The file's parent folder is created if needed, so that CreateEmptyDatabase can
                // write the new file there.
                string folder = Path.GetDirectoryName(dataFolder) + "\\";
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                // A missing file is created with all tables, and CreateEmptyDatabase returns the
                // connection string for it. An existing file is opened as it is, keeping its rows
                // and its JobDetails row.
                if (!File.Exists(dataFolder))
                {
                    _ConnectionString = CreateEmptyDatabase(dataFolder);
                }
                _Path = dataFolder;
                _Connection = new SqlCeConnection(_ConnectionString);
                _Connection.Open();
            }
            else
            {
                // The folder branch never reuses an existing file: it makes the folder if missing,
                // then builds and creates a new file path.
                if (!Directory.Exists(dataFolder)) Directory.CreateDirectory(dataFolder);
                // The file name is the time to the minute, e.g. a call at 14:05 gives
                // PriraVikBatch_<yyyyMMdd>_1405.SDF. A second call in the same minute gets the same
                // path, and CreateEmptyDatabase deletes and recreates that file. The Replace
                // collapses the doubled backslash that appears when dataFolder already ends in
                // one.
                string path = (dataFolder + "\\PriraVikBatch_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".SDF").Replace("\\\\", "\\");
                _Path = path;
                // The return value is not needed here because CreateEmptyDatabase also sets
                // _ConnectionString, and the next line reads that field.
                CreateEmptyDatabase(path);
                _Connection = new SqlCeConnection(_ConnectionString);
                _Connection.Open();
            }
        }

        /// <summary>
        /// Create a new database file with all tables.
        /// </summary>
        private string CreateEmptyDatabase(string path)
        {
            // An existing file at the path is deleted first, so the new database always starts
            // with empty tables and any rows in the old file are lost.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            _ConnectionString = "DataSource='" + path + "'; Password='" + DatabasePassword + "'; Max Database Size=256; Max Buffer Size=1024";
            // SqlCeEngine.CreateDatabase writes the empty .sdf file using the password and size
            // settings in the connection string.
            using (SqlCeEngine engine = new SqlCeEngine(_ConnectionString))
            {
                engine.CreateDatabase();
            }

            // A separate connection, disposed at the end of the using block, runs the CREATE TABLE
            // statements; the shared _Connection is not touched here.
            using (SqlCeConnection connection = new SqlCeConnection(_ConnectionString))
            {
                if (connection.State == ConnectionState.Closed) connection.Open();

                // Six tables are created on every new file, whatever the job type: TrackingData,
                // RateData, AddressData, Header, JobDetails and ListManagerData.
                string[] tables = new string[] { CreateSQL, CreateRateSQL, CreateAVSQL, CreateHeaderSQL, CreateJobSQL, CreateListManagerSQL };
                foreach (string table in tables)
                {
                    // The line breaks are removed before the statement runs. Each fragment ends or
                    // starts with a bracket, comma, space or column type, so joining them still
                    // gives valid SQL, for example "NOT NULL,[SPOD]".
                    using (SqlCeCommand cmd = new SqlCeCommand(table.Replace(Environment.NewLine, "")))
                    {
                        cmd.Connection = connection;
                        cmd.ExecuteNonQuery();
                    }
                }
                connection.Close();
            }

            // _Path is also set here, so DatabasePath is correct when this method is reached from
            // the .sdf branch of OpenConnection.
            _Path = path;
            return _ConnectionString;
        }

        /// <summary>
        /// Runs one non-query on the shared connection, which the caller must have opened. Any
        /// exception is caught and published to the notification area as "Database Error", with the
        /// message and stack trace as details. Callers therefore never see a failed write as an
        /// exception.
        /// </summary>
        public void RunCommand(string Command)
        {
            try
            {
                using (SqlCeCommand cmd = new SqlCeCommand(Command, _Connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    ReadMoreText = ex.Message + Environment.NewLine + ex.StackTrace,
                    ReadMoreTextTitle = "Details",
                    Text = "Database Error"
                });
            }
        }

        #endregion Connection

        #region Insert Data

        /// <summary>
        /// Wraps one imported line as a TrackData holding its tracking number, its position in the
        /// import and the raw line. A null Account leaves the account number at TrackData's own
        /// default.
        /// </summary>
        public void InsertTrackingData(string TrackingNumber, int index, string originalData, DateTime shipDate, string Account)
        {
            TrackData td = new TrackData(originalData, TrackingNumber, index);
            if (Account != null) td.AccountNumber = Account;
            td.ShipDate = shipDate;
            InsertTrackingData(td);
        }

        public void InsertTrackingData(TrackData td)
        {
            string sql = FormatTrackingInsert(td);
            RunCommand(sql);
        }

        /// <summary>
        /// Works as an upsert keyed on ReferenceID. A new reference is inserted unprocessed with
        /// status 'U'. A reference that already exists is updated to Processed=1 with status "N"
        /// and the current error text. For example, importing reference A1 twice leaves a single
        /// row: first unprocessed 'U', then processed 'N'.
        /// </summary>
        public void InsertListManagerData(ListManagerData ld)
        {
            string sql = "";
            if (ListManagerReferenceExists(ld.Reference.ReferenceID))
            {
                sql = FormatListManagerUpdate(ld, "N");
            }
            else
            {
                sql = FormatListManagerInsert(ld);
            }
            RunCommand(sql);
        }

        /// <summary>
        /// Escapes the ID with SqlValue and counts the matching rows; any count above zero,
        /// duplicates included, means the reference exists.
        /// </summary>
        private bool ListManagerReferenceExists(string referenceID)
        {
            string Command = "Select Count([ReferenceID]) from [ListManagerData] where [ReferenceID]='" + SqlValue(referenceID) + "'";
            int count = RunScaler(Command);
            return count > 0;
        }

        /// <summary>
        /// Deletes only the rows whose status callers set to 'X' through UpdateListmanager; rows
        /// with any other status stay.
        /// </summary>
        public void DeleteListManagerReferences()
        {
            string Command = "DELETE FROM [ListManagerData] where [Status]='X'";
            RunCommand(Command);
        }

        #endregion Insert Data

        #region Export

        /// <summary>
        /// Writes a header line, then one line for each database row. The columns are the stored
        /// import headers from the Header table followed by result fields chosen from the job type.
        /// CSV and TAB go through a StreamWriter; every other ExportType goes to the ExcelFile. An
        /// empty jobID turns off the progress messages.
        /// </summary>
        public void Export(bool exportColumns, string fileName, string jobID = "", ExportType fileType = ExportType.CSV)
        {
            StreamWriter writer = null;
            // The ExcelFile is resolved even for text exports, because CloseDocument is called at
            // the end whatever the file type.
            ExcelFile excel = _Container.Resolve<ExcelFile>();
            try
            {
                try
                {
                    // The writer exists only for CSV and TAB; for Excel it stays null, and the
                    // null checks further down rely on that.
                    if (fileType == ExportType.CSV || fileType == ExportType.TAB) writer = new StreamWriter(fileName, false);
                    JobData data = GetJobData();
                    List<string> header = Header();
                    // For CSV, each value is written as a double quote, the value, then the
                    // separator `",` so values A and B give "A","B", once the last comma is
                    // removed. Clean turns any double quote inside a value into a backtick, so the
                    // quoting cannot break. TAB uses no quotes and a tab between values.
                    string prefix = "\"";
                    string separator = "\",";
                    if (fileType == ExportType.TAB)
                    {
                        prefix = "";
                        separator = "\t";
                    }

                    // Collects the same cleaned column names as the text header line, because the
                    // Excel file receives its headers as an array when it is opened.
                    List<string> columns = new List<string>();
                    string line = "";
                    foreach (string column in header)
                    {
                        line += prefix + Clean(column) + separator;
                        columns.Add(Clean(column));
                    }

                    List<Field> fields = new List<Field>();
                    string sql = "Select * from [TrackingData] ORDER BY [ImportIndex]";
                    if (data.AddressChecker)
                    {
                        sql = "Select * from [AddressData] ORDER BY [RowIndex]";
                        // For address jobs the result columns come from BatchAVReply's fields, and
                        // the rows are read from AddressData in RowIndex order.
                        ObjectsToFields.GetFields(typeof(BatchAVReply), "", ref fields, "", true);
                        // Without exportColumns, only fields whose path contains "Return" or
                        // "Checked" are kept, which are the corrected address and the checked
                        // flag.
                        if (!exportColumns)
                        {
                            foreach (Field field in fields.ToArray())
                            {
                                if (!field.FieldPath.Contains("Return") && !field.FieldPath.Contains("Checked"))
                                {
                                    fields.Remove(field);
                                }
                            }
                        }

                        // Rebuilds the list in the order of the keywords below. A field is added
                        // once for each keyword its description contains, so a field that matches
                        // no keyword is dropped and a field that matches two keywords appears
                        // twice.
                        List<Field> allFields = fields.ToList();
                        fields.Clear();
                        // "Residential " ends with a space, so it matches only descriptions where
                        // that word is followed by a space.
                        string[] order = new string[] { "Address Checked", "Address 1", "Address 2", "City", "State", "Postal", "Country", "Residential " };
                        foreach (string key in order)
                        {
                            fields.AddRange(allFields.Where(k => k.Description.Contains(key)));
                        }
                    }
                    else if (data.Rate)
                    {
                        sql = "Select * from [RateData] ORDER BY [ImportIndex]";
                        ObjectsToFields.GetFields(typeof(RateRequest), "", ref fields, "", true);
                        // Without exportColumns, a rate export keeps only the fields whose path
                        // contains NetCharge, Message or Error.
                        if (!exportColumns)
                        {
                            foreach (Field field in fields.ToArray())
                            {
                                if (!field.FieldPath.Contains("NetCharge") && !field.FieldPath.Contains("Message") && !field.FieldPath.Contains("Error"))
                                {
                                    fields.Remove(field);
                                }
                            }
                        }

                        // Net-charge fields with the NOTIMPORTABLE placeholder in their
                        // description get "Net Charge" instead, and the header loop then removes
                        // "Net Charge ". For example, "NOTIMPORTABLE Ground" becomes "Net Charge
                        // Ground" and then the column "Ground".
                        foreach (Field field in fields.Where(k => k.Description.Contains("NOTIMPORTABLE")))
                        {
                            if (field.FieldPath.Contains("NetCharge"))
                            {
                                field.Description = field.Description.Replace("NOTIMPORTABLE", "Net Charge");
                            }
                        }
                    }
                    else
                    {
                        sql = "Select * from [TrackingData] ORDER BY [ImportIndex]";
                        ObjectsToFields.GetFields(typeof(TrackData), "", ref fields, "", true);
                    }

                    // OriginalData is left out because the raw import values are already written
                    // first, under the Header table's column names.
                    foreach (Field field in fields)
                    {
                        if (field.Description != "OriginalData")
                        {
                            line += prefix + Clean(field.Description).Replace("Net Charge ", "") + separator;
                            columns.Add(Clean(field.Description.Replace("Net Charge ", "")));
                        }
                    }
                    // Removes the last character of the line, which is the trailing comma for CSV
                    // (leaving the closing quote of the last value) or the trailing tab for TAB.
                    // If the line were empty, Substring would throw and the outer catch would end
                    // the export.
                    line = line.Substring(0, line.Length - 1);

                    if (fileType == ExportType.CSV || fileType == ExportType.TAB) writer.WriteLine(line);
                    else excel.OpenFile(fileName, columns.ToArray(), "");

                    int count = 0;
                    // Open is needed because an earlier CloseConnection may have left the shared
                    // connection closed, and ExecuteReader needs it open.
                    Open();
                    using (SqlCeCommand cmd = new SqlCeCommand(sql, _Connection))
                    {
                        using (SqlCeDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    count++;
                                    // Sends a status message for every row, but only when a jobID
                                    // was given.
                                    UpdateStatus("Retrieving Record " + count.ToString(), jobID);
                                    string[] original = new string[0];
                                    object item = null;

                                    // Each row is parsed into the object type that matches the job
                                    // flags. ObjectsToFields later reads the selected field paths
                                    // from that object.
                                    if (data.Rate)
                                    {
                                        RateRequest rate = new RateRequest();
                                        // A rate or address row that only partly parses is still
                                        // exported with whatever was filled in. A tracking row
                                        // whose ParseRow throws is skipped by the row-level catch.
                                        try
                                        {
                                            rate.ParseRow(reader);
                                        }
                                        catch (Exception) { }
                                        original = rate.OriginalDataArray;
                                        item = rate;
                                    }
                                    else if (data.AddressChecker)
                                    {
                                        BatchAVReply address = new BatchAVReply();
                                        try
                                        {
                                            address.ParseRow(reader);
                                        }
                                        catch (Exception) { }
                                        original = address.OriginalDataArray;
                                        item = address;
                                    }
                                    else
                                    {
                                        TrackData track = new TrackData();
                                        track.ParseRow(reader);
                                        original = track.OriginalDataArray;
                                        item = track;
                                    }

                                    List<string> values = new List<string>();
                                    string row = "";
                                    // The raw import values come first in each row, in the same
                                    // order as the Header columns written above.
                                    foreach (string value in original)
                                    {
                                        row += prefix + Clean(value) + separator;
                                        values.Add(Clean(value));
                                    }

                                    foreach (Field field in fields)
                                    {
                                        try
                                        {
                                            string text = "";
                                            object value = ObjectsToFields.GetField(field.FieldPath, item);
                                            if (value != null)
                                            {
                                                // A zero decimal is written as an empty cell. Other
                                                // decimals and doubles get two decimals, so 12.5
                                                // becomes "12.50" and 3.456 becomes "3.46". Other
                                                // types use ToString, and a null value gives an
                                                // empty cell.
                                                if (value is decimal && (decimal)value == decimal.Zero)
                                                {
                                                    text = "";
                                                }
                                                else if (value is decimal)
                                                {
                                                    text = ((decimal)value).ToString("0.00");
                                                }
                                                else if (value is double)
                                                {
                                                    text = ((double)value).ToString("0.00");
                                                }
                                                else
                                                {
                                                    text = value.ToString();
                                                }
                                            }
                                            row += prefix + Clean(text) + separator;
                                            values.Add(Clean(text));
                                        }
                                        catch (Exception)
                                        {
                                            // If reading a field fails, the Excel row gets an
                                            // empty cell for it.
                                            values.Add("");
                                        }
                                    }

                                    row = row.Substring(0, row.Length - 1);
                                    if (fileType == ExportType.CSV || fileType == ExportType.TAB) writer.WriteLine(row);
                                    else excel.WriteRow(values.ToArray());
                                }
                                catch (Exception) { }
                            }
                        }
                    }

                    // The writer is flushed, disposed and set to null here, so the finally block
                    // does not close it a second time after a successful export.
                    UpdateStatus("Closing Export file.  This may take up to 5 minutes.", jobID);
                    if (writer != null)
                    {
                        writer.Flush();
                        writer.Dispose();
                        writer = null;
                    }
                    CloseConnection();
                }
                catch (Exception)
                {
                    UpdateStatus("Closing Export file.  This may take up to 5 minutes.", jobID);
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                    writer.Dispose();
                }
            }

            UpdateStatus("Closing Export file.  This may take up to 5 minutes.", jobID);
            // CloseDocument runs for every export type, because the ExcelFile was resolved at the
            // start either way.
            excel.CloseDocument();
        }

        /// <summary>
        /// Does nothing when the job GUID is null or blank; otherwise it publishes a
        /// StatusDialogUpdate carrying that GUID and the message.
        /// </summary>
        private void UpdateStatus(string msg, string _exportGUID)
        {
            if (string.IsNullOrWhiteSpace(_exportGUID)) return;
            StatusUpdateMessage message = new StatusUpdateMessage();
            message.JobGUID = _exportGUID;
            message.Message = msg;
            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
        }

        #endregion Export

        #region Set Job Data

        /// <summary>
        /// JobDetails holds the job's settings and its type flags; SetJob keeps it to at most one
        /// row, and GetJobData reads that row.
        /// </summary>
        private static string CreateJobSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE [JobDetails] (" + System.Environment.NewLine;
                SQL += "[Details] bit NOT NULL" + System.Environment.NewLine;
                SQL += ",[SPOD] bit NOT NULL" + System.Environment.NewLine;
                SQL += ",[SPODPath] nchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ",[JobName] nchar(150)  NOT NULL" + System.Environment.NewLine;
                SQL += ",[LastUpdate] nchar(150)  NOT NULL" + System.Environment.NewLine;
                SQL += ",[Rate] bit NOT NULL" + System.Environment.NewLine;
                SQL += ",[AddressChecker] bit NOT NULL" + System.Environment.NewLine;
                SQL += ",[ListManager] bit NOT NULL" + System.Environment.NewLine;
                SQL += ",[ReturnsTechnology] bit NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        /// <summary>
        /// Has no WHERE clause, so every JobDetails row is updated. The time is written as
        /// culture-formatted text, and GetStats reads it back with Convert.ToDateTime under the
        /// same culture.
        /// </summary>
        public void UpdateDate()
        {
            string Command = "Update [JobDetails] set [LastUpdate]='" + DateTime.Now.ToString() + "'";
            RunCommand(Command);
        }

        /// <summary>
        /// bool.ToString gives "True" or "False". The Replace calls on the finished statement turn
        /// these into 1 and 0 for the bit columns, while text values are escaped with SqlValue and
        /// quoted with q.
        /// </summary>
        public void SetJob(JobData data)
        {

            string SQL = "";
            SQL += "INSERT INTO [JobDetails] " + Environment.NewLine;
            SQL += "([Details],[SPOD],[SPODPath],[JobName],[Rate],[AddressChecker],[ListManager], [ReturnsTechnology], [LastUpdate]) VALUES " + Environment.NewLine;
            SQL += " (" + data.Details.ToString() + Environment.NewLine;
            SQL += " ," + data.SPOD.ToString() + Environment.NewLine;
            SQL += " ," + q + SqlValue(data.SPODPath) + q + Environment.NewLine;
            SQL += " ," + q + SqlValue(data.JobName) + q + Environment.NewLine;
            SQL += " ," + data.Rate.ToString() + Environment.NewLine;
            SQL += " ," + data.AddressChecker.ToString() + Environment.NewLine;
            SQL += " ," + data.ListManager.ToString() + Environment.NewLine;
            SQL += " ," + data.ReturnsTechnology.ToString() + Environment.NewLine;
            SQL += " ," + q + SqlValue(data.LastUpdate) + q + Environment.NewLine;
            SQL += ");" + Environment.NewLine;

            
            // The old row is deleted before the insert, so JobDetails never holds more than one
            // row; GetJobData always reads row 0.
            RunCommand("Delete from [JobDetails] where 1=1;");
            RunCommand(SQL.Replace("True", "1").Replace("False", "0"));
        }

        #endregion Set Job Data

        #region Queries

        /// <summary>
        /// Returns up to pageSize rows that are unprocessed, have no error and have the given
        /// status; the default 'U' is the status every new insert gets. Each row is marked
        /// Processed=1 once UpdateListmanager runs for it, so repeated calls move on to the next
        /// page.
        /// </summary>
        public List<SALMReference> GetListManager(int pageSize = 1000, string status="U")
        {
            List<SALMReference> items = new List<SALMReference>();

            // SQL Server Compact accepts TOP with a parenthesised number; pageSize is written as a
            // plain integer.
            string Sql = "Select TOP (" + pageSize.ToString() + ") [ReferenceID], [Description],[YourReference],[DeptNumber],[InvoiceNumber],[PONumber], [Status], [Processed] from [ListManagerData] where [Processed]=0 and [Error]='' and [Status]='"+SqlValue(status)+"';";
            DataTable table = GetRows(Sql);

            foreach (DataRow row in table.Rows)
            {
                SALMReference item = new SALMReference();
                item.ReferenceID = row["ReferenceID"].ToString().Trim();
                item.ReferenceDescription = row["Description"].ToString().Trim();
                // The four flag columns hold the Y or N that CleanListManager's bool overload
                // wrote, and ToBool turns them back into bools.
                item.YourReference = ToBool(row["YourReference"].ToString().Trim());
                item.DeptNumber = ToBool(row["DeptNumber"].ToString().Trim());
                item.InvoiceNumber = ToBool(row["InvoiceNumber"].ToString().Trim());
                item.PONumber = ToBool(row["PONumber"].ToString().Trim());
                item.Status = row["Status"].ToString().Trim();
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Case-insensitive and ignores surrounding spaces: YES, Y, TRUE and 1 give true, and
        /// anything else, including null or empty, gives false. For example, " y " gives true and
        /// "N" gives false.
        /// </summary>
        bool ToBool(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;

            s=s.Trim().ToUpper();
            if (s == "YES" || s == "Y" || s=="TRUE" || s=="1")  return true;
            return false;
        }

        /// <summary>
        /// Picks processed rows whose status is blank. ClearListManager blanks every status, which
        /// makes all processed rows appear here.
        /// </summary>
        public List<SALMReference> GetListManagerDeletes(int pageSize = 1000)
        {
            List<SALMReference> items = new List<SALMReference>();

            string Sql = "Select TOP (" + pageSize.ToString() + ") [ReferenceID], [Description],[YourReference],[DeptNumber],[InvoiceNumber],[PONumber], [Status], [Processed] from [ListManagerData] where [Processed]=1 and [Status]='';";
            DataTable table = GetRows(Sql);

            foreach (DataRow row in table.Rows)
            {
                SALMReference item = new SALMReference();
                item.ReferenceID = row["ReferenceID"].ToString().Trim();
                item.ReferenceDescription = row["Description"].ToString().Trim();
                item.YourReference = ToBool(row["YourReference"].ToString().Trim());
                item.DeptNumber = ToBool(row["DeptNumber"].ToString().Trim());
                item.InvoiceNumber = ToBool(row["InvoiceNumber"].ToString().Trim());
                item.PONumber = ToBool(row["PONumber"].ToString().Trim());
                item.Status = row["Status"].ToString().Trim();
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Returns up to pageSize rows that are not yet tracked. The caller must set Tracked=1,
        /// through UpdateShipment, MarkTrackedFlag or UpdateShipmentError, or the same rows come
        /// back on the next call.
        /// </summary>
        public List<TrackData> GetTracking(int pageSize = 1000)
        {
            List<TrackData> items = new List<TrackData>();

            string Sql = "Select TOP (" + pageSize.ToString() + ") [TrackingNumber], [AccountNumber],[ShipDate] from [TrackingData] where [Tracked]=0;";
            DataTable table = GetRows(Sql);

            foreach (DataRow row in table.Rows)
            {
                TrackData item = new TrackData();
                item.TrackingNumber = row["TrackingNumber"].ToString().Trim();
                item.AccountNumber = row["AccountNumber"].ToString().Trim();
                DateTime outDate = new DateTime(1900, 1, 1);


                // ShipDate is assigned only when the text parses, so an unparsable date leaves
                // TrackData's own default.
                if (DateTime.TryParse( row["ShipDate"].ToString().Trim(), out outDate))
                {
                    item.ShipDate = outDate;
                }


                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Returns up to pageSize unrated rows. The text columns that FormatRateItem wrote with
        /// Parse() are read back with Parse(string), and ID is kept so that UpdateRate can target
        /// this exact row.
        /// </summary>
        public List<RateRequest> GetRating(int pageSize = 1000)
        {
            List<RateRequest> items = new List<RateRequest>();

            string Sql = "Select TOP (" + pageSize.ToString() + ") * from [RateData] where [Rated]=0;";
            DataTable table = GetRows(Sql);

            foreach (DataRow row in table.Rows)
            {
                RateRequest item = new RateRequest();
                item.Index = Convert.ToInt32(row["ImportIndex"].ToString().Trim());
                // DatabaseID holds the identity column, which FormatUpdateRateItem uses in its
                // WHERE clause.
                item.DatabaseID = Convert.ToInt32(row["ID"]);
                item.Box1.Parse(row["Box1"].ToString().Trim()) ;
                item.Box2.Parse(row["Box2"].ToString().Trim()) ;
                item.Box3.Parse(row["Box3"].ToString().Trim()) ;
                item.Box4.Parse(row["Box4"].ToString().Trim()) ;
                item.Box5.Parse(row["Box5"].ToString().Trim()) ;
                item.OriginalData = row["OriginalData"].ToString().Trim();
                item.Recipient.Parse(row["Recipient"].ToString().Trim()) ;
                item.Sender.Parse(row["Sender"].ToString().Trim()) ;
                item.SenderAccount = row["SenderAccount"].ToString().Trim();
                item.SenderID = row["SenderID"].ToString().Trim();
                item.SmartPost.Parse(row["SmartPost"].ToString().Trim());

                ServiceType t = ServiceType.NONE;
                Enum.TryParse<ServiceType>(row["Service"].ToString().Trim(), out t);
                item.Service = t;

                PackageTypes p = PackageTypes.NONE;
                Enum.TryParse<PackageTypes>(row["PackageType"].ToString().Trim(), out p);
                item.PackageType = p;

                CurrencyOptions c = CurrencyOptions.USD;
                Enum.TryParse<CurrencyOptions>(row["CurrencyType"].ToString().Trim(), out c);
                item.Currency = c;

                DateTime outDate = DateTime.Now;
                // ShipDate is overwritten only when the stored text parses, otherwise the
                // RateRequest keeps its own value.
                if (DateTime.TryParse(row["ShipDate"].ToString().Trim(), out outDate))
                {
                    item.ShipDate = outDate;
                }
                item.SpecialService.Parse(row["SpecialServices"].ToString().Trim());
                items.Add(item);
            }

            return items;
        }
        #endregion Queries

        /// <summary>
        /// Returns up to pageSize rows that are not yet checked. ID becomes DatabaseID, which
        /// FormatAVUpdate uses in its WHERE clause. RowIndex is copied into ID, LocationNumber and
        /// RowIndex.
        /// </summary>
        public List<BatchAVReply> GetAV(int pageSize = 1000)
        {
            List<BatchAVReply> items = new List<BatchAVReply>();

            string Sql = "Select TOP (" + pageSize.ToString() + ") * from [AddressData] where [Checked]=0;";
            DataTable table = GetRows(Sql);

            foreach (DataRow row in table.Rows)
            {
                BatchAVReply item = new BatchAVReply();

                item.Address1 = row["Address1"].ToString().Trim();
                item.Address2 = row["Address2"].ToString().Trim();
                // The bit columns come back as "True" or "False" text, which Convert.ToBoolean
                // reads.
                item.Checked = Convert.ToBoolean(row["Checked"].ToString().Trim());
                item.City = row["City"].ToString().Trim();
                item.Company = row["Company"].ToString().Trim();
                // AddressData has no contact column, so Contact is always empty.
                item.Contact = "";
                item.Country = row["Country"].ToString().Trim();
                item.DatabaseID = Convert.ToInt32(row["ID"].ToString().Trim());
                item.DatabaseIndex = Convert.ToInt32(row["ID"].ToString().Trim());
                item.Error = Convert.ToBoolean(row["Error"].ToString().Trim());
                item.ID = row["RowIndex"].ToString().Trim();
                item.LocationNumber = row["RowIndex"].ToString().Trim();
                item.Message = row["Message"].ToString().Trim();
                item.PostalCode = row["Postal"].ToString().Trim();
                item.State = row["State"].ToString().Trim();
                item.Residential = Convert.ToBoolean(row["Res"].ToString().Trim());

                item.Returned_address1 = row["CorrectedAddress1"].ToString().Trim();
                item.Returned_address2 = row["CorrectedAddress2"].ToString().Trim();
                item.Returned_city = row["CorrectedCity"].ToString().Trim();




                item.Returned_country = row["CorrectedCountry"].ToString().Trim();
                item.Returned_state = row["CorrectedState"].ToString().Trim();
                item.Returned_zip = row["CorrectedPostal"].ToString().Trim();

                item.RowIndex = Convert.ToInt32(row["RowIndex"].ToString().Trim());

                DeliveryPointValidation d = DeliveryPointValidation.UNKNOWN;
                Enum.TryParse<DeliveryPointValidation>(row["DeliveryPoint"].ToString().Trim(), out d);
                item.Returned_deliveryPointValidation = d;

                ResidentialType rr = ResidentialType.BOTH;
                Enum.TryParse<ResidentialType>(row["CorrectedResidential"].ToString().Trim(), out rr);
              
                item.Returned_residentialStatus = rr;

                items.Add(item);
            }

            return items;
        }

        #region Create SQL



        /// <summary>
        /// Schema for rate jobs. Sender, Recipient, the five Box columns, SpecialServices, Rates
        /// and SmartPost hold the text produced by those objects' Parse() methods.
        /// </summary>
        private string CreateRateSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[RateData] (" + System.Environment.NewLine;
                SQL += "[Id] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Rated] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [Sender] nchar(100)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Recipient] nchar(100)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Box1] nchar(80)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Box2] nchar(80)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Box3] nchar(80)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Box4] nchar(80)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Box5] nchar(80)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Service] nchar(60)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [SpecialServices] nchar(60)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Rates] nchar(500)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [SenderID] nchar(100)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [SenderAccount] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Error] nchar(150)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [OriginalData] nvarchar(4000) NOT NULL" + System.Environment.NewLine;
                SQL += ", [PackageType] nvarchar(60) NOT NULL" + System.Environment.NewLine;
                SQL += ", [CurrencyType] nvarchar(60) NOT NULL" + System.Environment.NewLine;
                SQL += ", [SmartPost] nvarchar(100) NOT NULL" + System.Environment.NewLine;
                SQL += ", [ShipDate] datetime NOT NULL" + System.Environment.NewLine;
                SQL += ", [ImportIndex] int NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        /// <summary>
        /// Schema for list-manager jobs. Status and the four reference flags are single characters,
        /// and ReferenceID is the key that InsertListManagerData and FormatListManagerUpdate match
        /// on.
        /// </summary>
        private string CreateListManagerSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[ListManagerData] (" + System.Environment.NewLine;
                SQL += "[ID] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Processed] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [Status] nchar(1) NOT NULL" + System.Environment.NewLine;
                SQL += ", [ReferenceID] nchar(30)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Description] nchar(35)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [YourReference] nchar(1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [DeptNumber] nchar(1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [InvoiceNumber] nchar(1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [PONumber] nchar(1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Error] nchar(100)  NOT NULL" + System.Environment.NewLine;

                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        /// <summary>
        /// New rows always start with Processed=0 and status 'U'. CleanListManager cuts each text
        /// value to its column width, for example 30 characters for ReferenceID and 35 for
        /// Description.
        /// </summary>
        private string FormatListManagerInsert(ListManagerData ld)
        {

            string SQL = "";
            SQL += "INSERT INTO [ListManagerData] " + System.Environment.NewLine;
            SQL += "([Processed]" + System.Environment.NewLine;
            SQL += ",[Status]" + System.Environment.NewLine;
            SQL += ",[ReferenceID]" + System.Environment.NewLine;
            SQL += ",[Description]" + System.Environment.NewLine;
            SQL += ",[YourReference]" + System.Environment.NewLine;
            SQL += ",[DeptNumber]" + System.Environment.NewLine;
            SQL += ",[InvoiceNumber]" + System.Environment.NewLine;
            SQL += ",[PONumber]" + System.Environment.NewLine;
            SQL += ",[Error])" + System.Environment.NewLine;
            SQL += "VALUES" + System.Environment.NewLine;
            SQL += "(0" + System.Environment.NewLine;
            SQL += ",'U'" + System.Environment.NewLine;
            SQL += "," + q + CleanListManager(ld.Reference.ReferenceID, 30) + q + System.Environment.NewLine;
            SQL += "," + q + CleanListManager(ld.Reference.ReferenceDescription, 35) + q + System.Environment.NewLine;
            // These four values are bools, because GetListManager fills them from ToBool. The bool
            // overload writes Y or N and ignores the width argument.
            SQL += "," + q + CleanListManager(ld.Reference.YourReference, 1) + q + System.Environment.NewLine;
            SQL += "," + q + CleanListManager(ld.Reference.DeptNumber, 1) + q + System.Environment.NewLine;
            SQL += "," + q + CleanListManager(ld.Reference.InvoiceNumber, 1) + q + System.Environment.NewLine;
            SQL += "," + q + CleanListManager(ld.Reference.PONumber, 1) + q + System.Environment.NewLine;
            // The error text is cut to one character in an insert; FormatListManagerUpdate stores
            // up to 100 characters.
            SQL += "," + q + CleanListManager(ld.ErrorMessage, 1) + q + ");";


            return SQL;
        }


        /// <summary>
        /// CREATE TABLE text for returns items: an identity ID, a Processed flag, a one-character
        /// Status, and text, bit and measurement columns.
        /// </summary>
        private string CreateReturnsTechnologySQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[ReturnsTechnologyData] (" + System.Environment.NewLine;
                SQL += "[ID] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Processed] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [Status] nchar(1) NOT NULL" + System.Environment.NewLine;
                SQL += ", [Description] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [HazardousMaterial] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Battery] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [BatteryType] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ShipAlone] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [SKU] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [UPC] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Length] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Width] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Height] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [ShipAlone] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Weight] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Cost] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [RetailPrice] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Returnable] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ReturnDaysLimit] int NOT NULL" + System.Environment.NewLine;
                SQL += ", [Destination] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ShippingService] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Name] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CategoryID] int NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        private string CreateReturnsTechnologyVariantsTable
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[ReturnsTechnologyVariants] (" + System.Environment.NewLine;
                SQL += "[ID] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ReturnsTechnologyItemID] int NOT NULL" + System.Environment.NewLine;
                SQL += ", [Description] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [BatteryType] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        private string CreatReturnsTechnologyCaseDetailsTable
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[ReturnsTechnologyCaseDetails] (" + System.Environment.NewLine;
                SQL += "[ID] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ReturnsTechnologyItemID] int NOT NULL" + System.Environment.NewLine;
                SQL += ", [CaseType] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [BarCode] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Length] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Width] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Height] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [Weight] double NOT NULL" + System.Environment.NewLine;
                SQL += ", [NumberOfUnits] int NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        #endregion Create SQL

        #region Read DAta

        /// <summary>
        /// Reads row 0 of JobDetails into a JobData. If the table has no row, the Rows[0] access
        /// throws, so SetJob must have run for this file.
        /// </summary>
        public JobData GetJobData()
        {
            string Sql = "Select * from [JobDetails]";
            DataSet output = new DataSet();
            using (SqlCeDataAdapter ad = new SqlCeDataAdapter(new SqlCeCommand(Sql, _Connection)))
            {
                ad.Fill(output);
            }
            JobData data=new JobData();
            data.Details = Convert.ToBoolean(output.Tables[0].Rows[0]["Details"]);
            data.SPOD = Convert.ToBoolean(output.Tables[0].Rows[0]["SPOD"]);
            data.SPODPath = output.Tables[0].Rows[0]["SPODPath"].ToString();
            data.JobName = output.Tables[0].Rows[0]["JobName"].ToString();
            data.AddressChecker = Convert.ToBoolean(output.Tables[0].Rows[0]["AddressChecker"].ToString());
            data.Rate = Convert.ToBoolean(output.Tables[0].Rows[0]["Rate"].ToString());
            data.ListManager = Convert.ToBoolean(output.Tables[0].Rows[0]["ListManager"].ToString());
            data.ReturnsTechnology = Convert.ToBoolean(output.Tables[0].Rows[0]["ReturnsTechnology"].ToString());
            data.LastUpdate = output.Tables[0].Rows[0]["LastUpdate"].ToString();
            return data;
        }

        /// <summary>
        /// Fills a DataSet from the shared connection and returns its first table, or an empty
        /// DataTable when the query yields none. DbDataAdapter.Fill opens a closed connection
        /// itself and closes it again afterwards.
        /// </summary>
        private DataTable GetRows(string sql)
        {
            DataSet output = new DataSet();
            using(SqlCeDataAdapter ad=new SqlCeDataAdapter(new SqlCeCommand(sql,_Connection)))
            {
                ad.Fill(output);
            }
            if (output.Tables.Count > 0) return output.Tables[0];

            return new DataTable();
        }
        #endregion Read Data


        #region Helper

        /// <summary>
        /// Remove bad characters.
        /// </summary>
        private string Clean(string input, int size=-1)
        {
            // A null input gives "". Single and double quotes become backticks, so text cleaned
            // here can go between q quotes without SqlValue. The input is trimmed before the size
            // cut and again after it. For example, Clean("O'Neil\r\n", 5) gives "O`Nei".
            if (input == null) return "";
            input = input.Replace("*", "").Replace("'", "`").Replace("\"", "`").Replace("▷", "").Trim();
            // Fixed success messages from the web service replies are removed, so only real
            // messages reach the columns.
            input = input.Replace("Request was successfully processed.;", "");
            input = input.Replace(Environment.NewLine, "");
            input = input.Replace("\n", "");
            input = input.Replace("\r", "");
            input = input.Replace("Address Validation Request Completed.;", "");
            input = input.Replace("\t", "");
            // A size of zero or less, including the default -1, means no length limit.
            if (size > 0 && input.Length > size)
            {
                input = input.Substring(0, size);
            }
            return input.Trim();
        }

        private string CleanListManager(bool input, int size = -1)
        {
            if (input) return "Y";
            else return "N";
        }

        /// <summary>
        /// Remove bad characters.
        /// </summary>
        private string CleanListManager(string input, int size = -1)
        {
            // Each listed punctuation mark becomes a space. Quotes and backticks go too, so the
            // result fits inside q quotes. The input must not be null, and the result is not
            // trimmed.
            input = input.Replace("\\", " ");
            input = input.Replace(":", " ");
            input = input.Replace("%", " ");
            input = input.Replace("|", " ");
            input = input.Replace("'", " ");
            input = input.Replace("`", " ");
            input = input.Replace("‘", " ");
            input = input.Replace("’", " ");
            input = input.Replace("\"", " ");
            // Removes every run of characters outside the range 0 to 127 before the size cut. For
            // example, "Café 'A'" becomes "Caf  A " once the quotes have turned into spaces.
            input = Regex.Replace(input, @"[^\u0000-\u007F]+", string.Empty);
            if (size > 0 && input.Length > size)
            {
                input = input.Substring(0, size);
            }
            return input;
        }

        /// <summary>
        /// Escape a text value for a quoted SQL literal.
        /// </summary>
        private string SqlValue(string value)
        {
            // Doubles each single quote so the value stays inside one SQL literal; for example,
            // O'Brien becomes O''Brien. Null gives an empty string.
            return (value ?? "").Replace("'", "''");
        }


        private string FormatDate(DateTime? d)
        {
            // Dates keep hours and minutes in MM/dd/yyyy HH:mm form. A missing date becomes
            // 01/01/1900, because the date columns other than ShipDate are NOT NULL.
            if (d.HasValue) return d.Value.ToString("MM/dd/yyyy HH:mm");
            return "01/01/1900";
        }

        /// <summary>
        /// Bit columns take a bare 1 or 0 instead of a quoted literal.
        /// </summary>
        private string FormatBool(bool b)
        {
            return b ? "1" : "0";
        }

        #endregion Helper

        #region Import Data


        public TrackData GetShipment(string TrackingNumber)
        {
            // The result starts as a not-found placeholder with index -1 and the error "Shipment
            // Not Found". It is filled from the first matching row only, so when a number has
            // several rows the others are ignored.
            TrackData td = new TrackData("", TrackingNumber, -1);
            td.SetError("Shipment Not Found");

            string Sql = "Select * from [TrackingData] where TrackingNumber='" + SqlValue(TrackingNumber) + "';";

            DataTable table = GetRows(Sql);
            if (table.Rows.Count > 0)
            {
                td.ParseRow(table.Rows[0]);
            }

            return td;
        }

        /// <summary>
        /// Add the duplciate reply line to the database.
        /// </summary>
        public void UpdateDuplicateShipment(TrackReply reply)
        {
            // The stored row supplies the raw import line and index. They are copied onto both the
            // new TrackData and the reply, so the added row exports in the same position as the
            // first one. A tracking number can therefore have several TrackingData rows.
            TrackData td = GetShipment(reply.TrackingNumber);
            TrackData currenTrackData = new TrackData(td.OriginalData, td.TrackingNumber, td.Index);
            currenTrackData.ParseReply(reply);
            reply.OriginalIdentifier = td.OriginalData;
            reply.Index = td.Index;
            InsertTrackingData(currenTrackData);
        }

        /// <summary>
        /// Mark the duplcate flag.
        /// </summary>
        public void UpdateDuplicateTracked(string TrackingNumber)
        {
            // Changes every row with this tracking number: marks it tracked, stamps the current
            // time and sets a fixed duplicate error.
            string SQL = "";
            SQL += "UPDATE[TrackingData]" + Environment.NewLine;
            SQL += "SET [Tracked]=1" + Environment.NewLine;
            SQL += ",[TrackDate]=" + q + FormatDate(DateTime.Now) + q + Environment.NewLine;
            SQL += ",[Error]=" + q + "Error: Duplicate Shipment" + q + Environment.NewLine;
            SQL += "WHERE [TrackingNumber]=" + q + SqlValue(TrackingNumber) + q + ";" + Environment.NewLine;
            RunCommand(SQL);
        }


        /// <summary>
        /// Mark the tracked flag in the database.
        /// </summary>
        public void UpdateShipmentError(string trackingNo, string Error)
        {
            // Marks every row with this number as tracked and stores the cleaned error, cut to 245
            // characters. TrackDate is left unchanged.
            string SQL = "";
            SQL += "UPDATE[TrackingData]" + Environment.NewLine;
            SQL += "SET [Tracked]=1" + Environment.NewLine;
           
            SQL += ",[Error]=" + q + Clean(Error, 245) + q + Environment.NewLine;
            SQL += "WHERE [TrackingNumber]=" + q + SqlValue(trackingNo) + q + ";" + Environment.NewLine;
            RunCommand(SQL);
        }

        /// <summary>
        /// Mark the tracked flag in the database.
        /// </summary>
        public void MarkTrackedFlag(string TrackingNumber, string Message)
        {
            // An empty or null number returns without writing anything, and a null message is
            // stored as empty text. The update changes every row with the number and stamps
            // TrackDate with the current time.
            if (string.IsNullOrEmpty(TrackingNumber)) return;
            string SQL = "";
            SQL += "UPDATE[TrackingData]" + Environment.NewLine;
            SQL += "SET [Tracked]=1"+Environment.NewLine;
            SQL += ",[Error]=" + q + Clean(Message??"", 240) + q + Environment.NewLine;
            SQL += ",[TrackDate]=" + q + FormatDate(DateTime.Now) + q + Environment.NewLine;
            SQL += "WHERE [TrackingNumber]=" + q + SqlValue(TrackingNumber) + q + ";" + Environment.NewLine;
            RunCommand(SQL);
        }


        /// <summary>
        /// Update the tracking Data with the tracking scans.
        /// </summary>
        public void UpdateShipment(TrackReply reply)
        {
            // Turns the reply into a TrackData and writes its results over every row with the same
            // tracking number. The Clean sizes stay one to twenty-five characters under the column
            // widths, for example 39 for nvarchar(40) and 240 for nvarchar(250).
            string SQL = "";
            TrackData td = new TrackData();
            td.ParseReply(reply);

            SQL = "";
            SQL += "UPDATE[TrackingData]" + Environment.NewLine;
            SQL += "SET [Tracked]=1"+Environment.NewLine;

            SQL += ",[MasterTrackingNo]=" + q + SqlValue(td.MasterTrackingNumber) + q + Environment.NewLine;
            SQL += ",[ShipDate]=" + q + FormatDate(td.ShipDate) + q + Environment.NewLine;
            SQL += ",[PickupDate]=" + q + FormatDate(td.PickupDate) + q + Environment.NewLine;
            SQL += ",[DeliveryDate]=" + q + FormatDate(td.DeliveryDate) + q + Environment.NewLine;
            SQL += ",[TrackDate]=" + q + FormatDate(td.TrackDate) + q + Environment.NewLine;
            SQL += ",[Reference]=" + q + Clean(td.Reference, 39) + q + Environment.NewLine;
            SQL += ",[PONumber]=" + q + Clean(td.PONumber, 39) + q + Environment.NewLine;
            SQL += ",[InvoiceNumber]=" + q + Clean(td.InvoiceNumber, 39) + q + Environment.NewLine;
            SQL += ",[Department]=" + q + Clean(td.Department, 39) + q + Environment.NewLine;
            SQL += ",[References]=" + q + Clean(td.References, 225) + q + Environment.NewLine;
            SQL += ",[Weight]=" + q + Clean(td.Weight, 14) + q + Environment.NewLine;
            SQL += ",[Dimensions]=" + q + Clean(td.Dimensions, 15) + q + Environment.NewLine;
            SQL += ",[LastScan]=" + q + Clean(td.LastScan, 240) + q + Environment.NewLine;
            SQL += ",[PickupScan]=" + q + Clean(td.PickupScan, 240) + q + Environment.NewLine;
            SQL += ",[DeliveryScan]=" + q + Clean(td.DeliveryScan, 240) + q + Environment.NewLine;
            SQL += ",[Exception1]=" + q + Clean(td.Exception1, 240) + q + Environment.NewLine;
            SQL += ",[Exception2]=" + q + Clean(td.Exception2, 240) + q + Environment.NewLine;
            SQL += ",[Exception3]=" + q + Clean(td.Exception3, 240) + q + Environment.NewLine;
            SQL += ",[Exception4]=" + q + Clean(td.Exception4, 240) + q + Environment.NewLine;
            SQL += ",[Exception5]=" + q + Clean(td.Exception5, 240) + q + Environment.NewLine;
            SQL += ",[Error]=" + q + Clean(td.Error, 240) + q +Environment.NewLine;
            SQL += ",[Delivered]=" + FormatBool(td.Delivered)+Environment.NewLine;
            SQL += ",[ServiceType]=" + q + Clean(td.ServiceType, 99) + q + Environment.NewLine;
           
            SQL += ",[Signature]=" + q + Clean(td.Signature, 99) + q + Environment.NewLine;
            SQL += ",[SPODAvailable]=" + FormatBool(td.SPODAvailable) + Environment.NewLine;
            SQL += ",[Location]=" + q + Clean(td.Location, 40) + q + Environment.NewLine;
            SQL += ",[DuplicateShipment]=" + FormatBool(td.DuplicateShipment) + Environment.NewLine;
            SQL += ",[UniqueIdentifier]=" + q + Clean(td.UniqueId, 240) + q + Environment.NewLine;
            SQL += "WHERE [TrackingNumber]=" + q + SqlValue(td.TrackingNumber) + q + ";" + Environment.NewLine;
            RunCommand(SQL);

            // This runs after the main update on purpose, so for duplicate shipments its message
            // replaces the Error written above on every row with this number.
            if (td.DuplicateShipment)
            {
                MarkTrackedFlag(td.TrackingNumber, "Error Duplicate Shipment. See additional line items.");
            }

        }

        #endregion Import Data

        #region Header import
        #region Header
        /// <summary>
        /// One Header row per source column. The identity Id grows with each insert, so Header()
        /// returns the columns in the order they were added.
        /// </summary>
        public void InsertHeader(string desc)
        {
            string sql = FormatInsertHeader(desc);
            RunCommand(sql);
        }

        /// <summary>
        /// Reads the import column names in Id order. They come back padded to nchar(150), and
        /// Export removes the padding through Clean.
        /// </summary>
        public List<string> Header()
        {
            string Sql = "Select * from [Header] ORDER BY [Id]";
            DataTable table = GetRows(Sql);
            List<string> items = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                items.Add(row["ColumnName"].ToString());
            }
            return items;
        }

        private static string CreateHeaderSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[Header] (" + System.Environment.NewLine;
                SQL += "[Id] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ColumnName] nchar(150)  NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        /// <summary>
        /// CleanData removes double quotes and turns single quotes into backticks, so the value
        /// fits in the q-quoted literal. The length is not cut here.
        /// </summary>
        private string FormatInsertHeader(string header)
        {
            header = CleanData(header);
            string INSERT_SQL = "";
            INSERT_SQL += "INSERT INTO [Header] " + Environment.NewLine;
            INSERT_SQL += "([ColumnName]) VALUES " + Environment.NewLine;

            INSERT_SQL += " (" + q + header + q + ");" + Environment.NewLine;

            return INSERT_SQL;
        }
        #endregion

        #region Query
        /// <summary>
        /// Each count method below runs a single COUNT through RunScaler. The total and processed
        /// pairs feed GetStats, and the Unrated, Unchecked and Untracked counts give the work left
        /// to do.
        /// </summary>
        public int RecordRateCount()
        {
            string Command = "Select Count([ID]) from [RateData]";

            return RunScaler(Command);
        }

        public int RecordUnrated()
        {
            string Command = "Select Count([ID]) from [RateData] where Rated=0";

            return RunScaler(Command);
        }

        public int RecordRateProcessed()
        {
            string Command = "Select Count([id]) from [RateData] where Rated=1 ";

            return RunScaler(Command);
        }

        public int RecordListManagerProcessed()
        {
            string Command = "Select Count([id]) from [ListManagerData] where Processed=1 ";

            return RunScaler(Command);
        }

        public int RecordReturnsTechnologyProcessed()
        {
            string Command = "Select Count([id]) from [ReturnsTechnologyData] where Processed=1 ";

            return RunScaler(Command);
        }

        public void UpdateRate(RateRequest reply)
        {
            string sql = FormatUpdateRateItem(reply);
            RunCommand(sql);
        }

        /// <summary>
        /// Unlike the other write methods, this one calls Open first, so it works even after an
        /// export or a CloseConnection has closed the shared connection.
        /// </summary>
        public void UpdateListmanager(ListManagerData reply, string status)
        {
            string sql = FormatListManagerUpdate(reply, status);
            Open();
            RunCommand(sql);
        }


        /// <summary>
        /// Counts every row, including the extra duplicate rows added by UpdateDuplicateShipment.
        /// </summary>
        public int RecordCount()
        {
            string Command = "Select Count([TrackingNumber]) from [TrackingData]";

            return RunScaler(Command);
        }

        public int RecordCountAV()
        {
            string Command = "Select Count([RowIndex]) from [AddressData]";

            return RunScaler(Command);
        }

        public int RecordCountListManager()
        {
            string Command = "Select Count([ReferenceID]) from [ListManagerData]";

            return RunScaler(Command);
        } 
        
        public int RecordCountReturnsTechnology()
        {
            string Command = "Select Count([ReferenceID]) from [ReturnsTechnologyData]";

            return RunScaler(Command);
        }

        public int RecordsProcessedListManager()
        {
            string Command = "Select Count([ReferenceID]) from [ListManagerData] where [Processed]=1";

            return RunScaler(Command);
        }

        public int RecordsNotProcessedListManager()
        {
            string Command = "Select Count([ReferenceID]) from [ListManagerData] where Processed=0 ";

            return RunScaler(Command);
        }

        public int RecordsUploadedReturnsTechnology()
        {
            string Command = "Select Count([ReferenceID]) from [ReturnsTechnologyData] where Uploaded=1";

            return RunScaler(Command);
        }

        public int RecordsNotUploadedReturnsTechnology()
        {
            string Command = "Select Count([ReferenceID]) from [ReturnsTechnologyData] where Uploaded=0";

            return RunScaler(Command);
        }

        public int RecordUnchecked()
        {
            string Command = "Select Count([RowIndex]) from [AddressData] where Checked=0";

            return RunScaler(Command);
        }

        public int RecordUntracked()
        {
            string Command = "Select Count([TrackingNumber]) from [TrackingData] where Tracked=0";

            return RunScaler(Command);
        }

        public int RecordProcessed()
        {
            string Command = "Select Count([TrackingNumber]) from [TrackingData] where Tracked=1 ";

            return RunScaler(Command);
        }

        public int RecordProcessedAV()
        {
            string Command = "Select Count([RowIndex]) from [AddressData] where Checked=1 ";

            return RunScaler(Command);
        }

        /// <summary>
        /// Resets every row to untracked with an empty error, so the next GetTracking calls return
        /// the whole file again; the earlier scan columns are kept.
        /// </summary>
        public void ClearTrackedFlag()
        {
            string Command = "Update [TrackingData] SET [Tracked]=0, [Error]='' where 1=1";

            RunCommand(Command);
        }

        /// <summary>
        /// Removes line breaks and casts the scalar result to int, which COUNT returns. Unlike
        /// RunCommand, it does not catch errors, so a failed query or a closed connection throws to
        /// the caller.
        /// </summary>
        private int RunScaler(string Command)
        {
            int count = 0;
            string SQL = Command.Replace(Environment.NewLine, "");
            using (SqlCeCommand cmd = new SqlCeCommand(SQL, _Connection))
            {
                count = (int)cmd.ExecuteScalar();
            }
            return count;
        }
        #endregion
        #region Format
        /// <summary>
        /// Builds the insert for one address row. Text is cleaned and cut to no more than its
        /// column width, and the flags use FormatBool. RowIndex is the order that Export sorts by.
        /// </summary>
        private string FormatAVinsert(BatchAVReply r)
        {
            string SQL = "";
            SQL += "INSERT INTO [AddressData] " + Environment.NewLine;
            SQL += "([RowIndex]" + Environment.NewLine;
            SQL += ", [Checked]" + Environment.NewLine;
            SQL += ", [Company]" + Environment.NewLine;
            SQL += ", [Address1]" + Environment.NewLine;
            SQL += ", [Address2]" + Environment.NewLine;
            SQL += ", [City]" + Environment.NewLine;
            SQL += ", [State]" + Environment.NewLine;
            SQL += ", [Country]" + Environment.NewLine;
            SQL += ", [Postal]" + Environment.NewLine;
            SQL += ", [Res]" + Environment.NewLine;
            SQL += ", [CorrectedAddress1]" + Environment.NewLine;
            SQL += ", [CorrectedAddress2]" + Environment.NewLine;
            SQL += ", [CorrectedCity]" + Environment.NewLine;
            SQL += ", [CorrectedState]" + Environment.NewLine;
            SQL += ", [CorrectedCountry]" + Environment.NewLine;
            SQL += ", [CorrectedPostal]" + Environment.NewLine;
            SQL += ", [CorrectedResidential]" + Environment.NewLine;
            SQL += ", [Message]" + Environment.NewLine;
            SQL += ", [Error]" + Environment.NewLine;
            SQL += ", [DeliveryPoint]" + Environment.NewLine;
            SQL += ", [OriginalData]" + Environment.NewLine;
            SQL += ") VALUES" + Environment.NewLine;

            SQL += " (" + r.RowIndex.ToString() + Environment.NewLine;
            SQL += "," + FormatBool(r.Checked) + Environment.NewLine;
            SQL += "," + q + Clean(r.Company, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Address1, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Address2, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.City, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.State, 4) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Country, 4) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.PostalCode, 20) + q + Environment.NewLine;
            SQL += "," + FormatBool(r.Residential) + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_address1, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_address2, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_city, 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_state, 3) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_country, 3) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_zip, 20) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_residentialStatus.ToString(), 50) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.Message, 200) + q + Environment.NewLine;
            
            SQL += "," + FormatBool(r.Error) + Environment.NewLine;
            SQL += "," + q + Clean(r.Returned_deliveryPointValidation.ToString(), 20) + q + Environment.NewLine;
            SQL += "," + q + Clean(r.OriginalData, 4000) + q + Environment.NewLine;
            SQL += ");" + Environment.NewLine;

            return SQL;
        }




        /// <summary>
        /// Writes the check results to the row whose identity ID GetAV loaded into DatabaseID. The
        /// input address columns are not changed.
        /// </summary>
        private string FormatAVUpdate(BatchAVReply r)
        {
            string SQL = "";
            SQL += "UPDATE [AddressData] SET" + Environment.NewLine;
            SQL += " [Checked]=" + FormatBool(r.Checked) + Environment.NewLine;

            SQL += ", [CorrectedAddress1]=" + q + Clean(r.Returned_address1, 50) + q + Environment.NewLine;
            SQL += ", [CorrectedAddress2]=" + q + Clean(r.Returned_address2, 50) + q + Environment.NewLine;
            SQL += ", [CorrectedCity]=" + q + Clean(r.Returned_city, 50) + q + Environment.NewLine;
            SQL += ", [CorrectedState]=" + q + Clean(r.Returned_state, 4) + q + Environment.NewLine;
            SQL += ", [CorrectedCountry]=" + q + Clean(r.Returned_country, 4) + q + Environment.NewLine;
            SQL += ", [CorrectedPostal]=" + q + Clean(r.Returned_zip, 20) + q + Environment.NewLine;
            SQL += ", [CorrectedResidential]=" + q + Clean(r.Returned_residentialStatus.ToString(), 50) + q + Environment.NewLine;
            SQL += ", [Message]=" + q + Clean(r.Message, 200).Replace(Environment.NewLine, "") + q + Environment.NewLine;
            SQL += ", [Error]=" + FormatBool(r.Error) + Environment.NewLine;
            SQL += ", [DeliveryPoint]=" + q + Clean(r.Returned_deliveryPointValidation.ToString(), 50) + q + Environment.NewLine;
            SQL += " WHERE [ID]=" + r.DatabaseID.ToString() + ";" + Environment.NewLine;
            return SQL;
        }

        public void UpdateAV(BatchAVReply r)
        {
            string sql = FormatAVUpdate(r);
            RunCommand(sql);
        }


        /// <summary>
        /// Builds the insert for one tracking row. Most text is only escaped by SqlValue, not
        /// shortened; OriginalData is the exception, and Clean cuts it to the nvarchar(4000) width.
        /// Missing dates become 01/01/1900 through FormatDate.
        /// </summary>
        private string FormatTrackingInsert(TrackData td)
        {
            string INSERT_SQl = "";
            INSERT_SQl += "INSERT INTO [TrackingData] " + Environment.NewLine;
            INSERT_SQl += "([Tracked]" + Environment.NewLine;
            INSERT_SQl += ",[TrackingNumber]" + Environment.NewLine;
            INSERT_SQl += ",[MasterTrackingNo]" + Environment.NewLine;
            INSERT_SQl += ",[ShipDate]" + Environment.NewLine;
            INSERT_SQl += ",[PickupDate]" + Environment.NewLine;
            INSERT_SQl += ",[DeliveryDate]" + Environment.NewLine;
            INSERT_SQl += ",[TrackDate]" + Environment.NewLine;
            INSERT_SQl += ",[Reference]" + Environment.NewLine;
            INSERT_SQl += ",[PONumber]" + Environment.NewLine;
            INSERT_SQl += ",[InvoiceNumber]" + Environment.NewLine;
            INSERT_SQl += ",[Department]" + Environment.NewLine;
            INSERT_SQl += ",[References]" + Environment.NewLine;
            INSERT_SQl += ",[Weight]" + Environment.NewLine;
            INSERT_SQl += ",[Dimensions]" + Environment.NewLine;
            INSERT_SQl += ",[LastScan]" + Environment.NewLine;
            INSERT_SQl += ",[PickupScan]" + Environment.NewLine;
            INSERT_SQl += ",[DeliveryScan]" + Environment.NewLine;
            INSERT_SQl += ",[Exception1]" + Environment.NewLine;
            INSERT_SQl += ",[Exception2]" + Environment.NewLine;
            INSERT_SQl += ",[Exception3]" + Environment.NewLine;
            INSERT_SQl += ",[Exception4]" + Environment.NewLine;
            INSERT_SQl += ",[Exception5]" + Environment.NewLine;
            INSERT_SQl += ",[Error]" + Environment.NewLine;
            INSERT_SQl += ",[Delivered]" + Environment.NewLine;
            INSERT_SQl += ",[ServiceType]" + Environment.NewLine;
            INSERT_SQl += ",[Signature]" + Environment.NewLine;
            INSERT_SQl += ",[SPODAvailable]" + Environment.NewLine;
            INSERT_SQl += ",[ImportIndex]" + Environment.NewLine;
            INSERT_SQl += ",[OriginalData]" + Environment.NewLine;
            INSERT_SQl += ",[Location]" + Environment.NewLine;
            INSERT_SQl += ",[DuplicateShipment]" + Environment.NewLine;
            INSERT_SQl += ",[UniqueIdentifier]" + Environment.NewLine;
            INSERT_SQl += ",[AccountNumber]" + Environment.NewLine;
            INSERT_SQl += ") VALUES" + Environment.NewLine;

            INSERT_SQl += " (" + FormatBool(td.Tracked) + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.TrackingNumber) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.MasterTrackingNumber) + q + Environment.NewLine;
            INSERT_SQl += "," + q + FormatDate(td.ShipDate) + q + Environment.NewLine;
            INSERT_SQl += "," + q + FormatDate(td.PickupDate) + q + Environment.NewLine;
            INSERT_SQl += "," + q + FormatDate(td.DeliveryDate) + q + Environment.NewLine;
            INSERT_SQl += "," + q + FormatDate(td.TrackDate) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Reference) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.PONumber) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.InvoiceNumber) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Department) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.References) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Weight) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Dimensions) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.LastScan) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.PickupScan) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.DeliveryScan) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Exception1) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Exception2) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Exception3) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Exception4) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Exception5) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Error) + q + Environment.NewLine;
            INSERT_SQl += "," + FormatBool(td.Delivered) + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.ServiceType) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Signature) + q + Environment.NewLine;
            INSERT_SQl += "," + FormatBool(td.SPODAvailable) + Environment.NewLine;
            // Index is the line's position in the import; Export sorts by ImportIndex, so rows
            // come out in their import order.
            INSERT_SQl += "," + td.Index.ToString() + Environment.NewLine;
            INSERT_SQl += "," + q + Clean(td.OriginalData, 4000) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.Location) + q + Environment.NewLine;
            INSERT_SQl += "," + FormatBool(td.DuplicateShipment) + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.UniqueId) + q + Environment.NewLine;
            INSERT_SQl += "," + q + SqlValue(td.AccountNumber) + q + Environment.NewLine;
            INSERT_SQl += ");" + Environment.NewLine;

            return INSERT_SQl;
        }
        #endregion
        /// <summary>
        /// Removes double quotes and turns single quotes into backticks, then trims; the input must
        /// not be null.
        /// </summary>
        private static string CleanData(string data)
        {
            data = data.Replace("\"", "");
            data = data.Replace("'", "`");
            return data.Trim();
        }

        /// <summary>
        /// Blanks the status and error of every list-manager row but leaves Processed as it is, so
        /// every processed row then matches GetListManagerDeletes.
        /// </summary>
        public void ClearListManager()
        {
            string Command = "Update [ListManagerData] SET [Status]='', [Error]=''";

            RunCommand(Command);
        }

        public void ClearReturnManager()
        {
            // As ClearListManager: every returns row's status is cleared, Processed stays.
            string Command = "Update [ReturnsTechnologyData] SET [Status]=''";

            RunCommand(Command);
        }

        /// <summary>
        /// Resets every rate row to unrated with no error or rates, so GetRating hands out the
        /// whole file again.
        /// </summary>
        public void ClearRated()
        {
            string Command = "Update [RateData] SET [Rated]=0, [Error]='', [Rates]='' where 1=1";

            RunCommand(Command);
        }

        /// <summary>
        /// Resets every address row to unchecked and blanks the corrected fields, delivery point
        /// and message, keeping the imported address itself.
        /// </summary>
        public void ClearAV()
        {
            string Command = "Update [AddressData] SET [Checked]=0, [Error]=0, [CorrectedAddress1]='', [DeliveryPoint]='', [CorrectedAddress2]='', [CorrectedCity]='',[CorrectedState]='',[CorrectedCountry]='',[CorrectedPostal]='',[CorrectedResidential]='',[Message]='' where 1=1";

            RunCommand(Command);
        }

      

        public void InsertAddressItem(BatchAVReply r)
        {
            string sql = FormatAVinsert(r);

            RunCommand(sql);
        }

        public void InsertRateItem(RateRequest r)
        {
            string SQL = FormatRateItem(r);

            RunCommand(SQL);
        }

        /// <summary>
        /// Builds the insert for one rate request. Composite values are stored as the text from
        /// their Parse() methods, which GetRating reads back with Parse(string). Service and
        /// PackageType are stored by EnumNames.MemberName, and Currency by ToString.
        /// </summary>
        public string FormatRateItem(RateRequest r)
        {
            string sql = "";
            sql += "INSERT INTO [RateData] " + Environment.NewLine;
            sql += "([Rated]" + Environment.NewLine;
            sql += ",[Sender]" + Environment.NewLine;
            sql += ",[Recipient]" + Environment.NewLine;
            sql += ",[Box1]" + Environment.NewLine;
            sql += ",[Box2]" + Environment.NewLine;
            sql += ",[Box3]" + Environment.NewLine;
            sql += ",[Box4]" + Environment.NewLine;
            sql += ",[Box5]" + Environment.NewLine;
            sql += ",[Service]" + Environment.NewLine;
            sql += ",[SpecialServices]" + Environment.NewLine;
            sql += ",[Rates]" + Environment.NewLine;
            sql += ",[SenderID]" + Environment.NewLine;
            sql += ",[SenderAccount]" + Environment.NewLine;
            sql += ",[OriginalData]" + Environment.NewLine;
            sql += ",[Error]" + Environment.NewLine;
            sql += ",[PackageType]" + Environment.NewLine;
            sql += ",[CurrencyType]" + Environment.NewLine;
            sql += ",[SmartPost]" + Environment.NewLine;
            sql += ",[ShipDate]" + Environment.NewLine;
            sql += ",[ImportIndex]" + Environment.NewLine;
            sql += ") VALUES" + Environment.NewLine;

            sql += " (" + FormatBool(r.Rated) + Environment.NewLine;
            sql += "," + q + SqlValue(r.Sender.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Recipient.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Box1.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Box2.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Box3.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Box4.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.Box5.Parse()) + q + Environment.NewLine;
            sql += "," + q + PriraVik.BusinessObjects.EnumNames.MemberName(r.Service) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.SpecialService.Parse()) + q + Environment.NewLine;
            sql += "," + q + SqlValue(r.NetCharge.Parse()) + q + Environment.NewLine;
            sql += "," + q + Clean(r.SenderID, 50) + q + Environment.NewLine;
            sql += "," + q + Clean(r.SenderAccount, 50) + q + Environment.NewLine;
            sql += "," + q + Clean(r.OriginalData, 4000) + q + Environment.NewLine;
            // The error is cut to 15 characters on insert; FormatUpdateRateItem later allows 100.
            sql += "," + q + Clean(r.Error, 15) + q + Environment.NewLine;
            sql += "," + q + Clean(PriraVik.BusinessObjects.EnumNames.MemberName(r.PackageType), 60) + q + Environment.NewLine;
            sql += "," + q + Clean(r.Currency.ToString(), 60) + q + Environment.NewLine;
            sql += "," + q + Clean(r.SmartPost.Parse(), 100) + q + Environment.NewLine;
            // ShipDate is stored as the date alone in MM/dd/yyyy form, so any time of day is
            // dropped.
            sql += "," + q + r.ShipDate.ToString("MM/dd/yyyy") + q + Environment.NewLine;
            sql += "," + r.Index.ToString() + Environment.NewLine;
            sql += ");" + Environment.NewLine;

            return sql;
        }

        /// <summary>
        /// Writes the rating result to the row with the identity ID that GetRating loaded into
        /// DatabaseID. NetCharge text goes into Rates, cut to 4000 characters.
        /// </summary>
        public string FormatUpdateRateItem(RateRequest r)
        {
            string sql = "";
            sql += "UPDATE [RateData] SET " + Environment.NewLine;

            sql += "[Rated]=" + FormatBool(r.Rated) + Environment.NewLine;
            sql += ",[SenderID]=" + q + Clean(r.SenderID, 50) + q + Environment.NewLine;
            sql += ",[SenderAccount]=" + q + Clean(r.SenderAccount, 60) + q + Environment.NewLine;
            sql += ",[Error]=" + q + Clean(r.Error, 100) + q + Environment.NewLine;
            sql += ",[Rates]=" + q + Clean(r.NetCharge.Parse(), 4000) + q + Environment.NewLine;
            sql += " WHERE [ID]=" + r.DatabaseID.ToString() + ";" + Environment.NewLine;

            return sql;
        }

        /// <summary>
        /// Always sets Processed=1. The WHERE clause runs ReferenceID through the same
        /// CleanListManager call used on insert, so the cleaned key matches the stored one. Every
        /// row with that reference is updated.
        /// </summary>
        public string FormatListManagerUpdate(ListManagerData data, string status)
        {
            string sql = "";
            sql += "UPDATE [ListManagerData] SET " + Environment.NewLine;

            sql += "[Processed]=1" + Environment.NewLine;
            sql += ",[Status]=" + q + SqlValue(status) + q + Environment.NewLine;
            sql += ",[Error]=" + q + Clean(data.ErrorMessage, 100) + q + Environment.NewLine;

            sql += " WHERE [ReferenceID]=" + q + CleanListManager(data.Reference.ReferenceID, 30) + q + Environment.NewLine;

            return sql;
        }

        /// <summary>
        /// Schema for address-check jobs. The input address sits beside the corrected values, and
        /// Checked marks which rows GetAV still returns.
        /// </summary>
        private static string CreateAVSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[AddressData] (" + System.Environment.NewLine;
                SQL += "[Id] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ",[RowIndex] int NOT NULL" + System.Environment.NewLine;
                SQL += ", [Checked] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [Company] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Address1] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Address2] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [City] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [State] nchar(4)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Country] nchar(4)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Postal] nchar(20)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Res] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedAddress1] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedAddress2] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedCity] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedState] nchar(4)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedCountry] nchar(4)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedPostal] nchar(20)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [CorrectedResidential] nchar(20)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [DeliveryPoint] nchar(50)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Message] nchar(200)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Error] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [OriginalData] nvarchar(4000) NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }

        /// <summary>
        /// Schema for tracking jobs. ShipDate is the only nullable date; Tracked drives
        /// GetTracking, and ImportIndex gives the export order.
        /// </summary>
        private static string CreateSQL
        {
            get
            {
                string SQL = System.Environment.NewLine;

                SQL += "CREATE TABLE[TrackingData] (" + System.Environment.NewLine;
                SQL += "[Id] int IDENTITY(1,1)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Tracked] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [TrackingNumber] nchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [MasterTrackingNo] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [ShipDate] datetime NULL" + System.Environment.NewLine;
                SQL += ", [PickupDate] datetime NOT NULL" + System.Environment.NewLine;
                SQL += ", [DeliveryDate] datetime NOT NULL" + System.Environment.NewLine;
                SQL += ", [TrackDate] datetime NOT NULL" + System.Environment.NewLine;
                SQL += ", [Reference] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [PONumber] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [InvoiceNumber] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Department] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [References] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Weight] nvarchar(15)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Dimensions] nvarchar(15)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [LastScan] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [PickupScan] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [DeliveryScan] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Exception1] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Exception2] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Exception3] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Exception4] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Exception5] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Error] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Delivered] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [ServiceType] nvarchar(100)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [Signature] nvarchar(100)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [SPODAvailable] bit NOT NULL" + System.Environment.NewLine;
                SQL += ", [ImportIndex] int NOT NULL" + System.Environment.NewLine;
                SQL += ", [OriginalData] nvarchar(4000) NOT NULL" + System.Environment.NewLine;
                SQL += ", [Location] nvarchar(40)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [DuplicateShipment] bit  NOT NULL" + System.Environment.NewLine;
                SQL += ", [UniqueIdentifier] nvarchar(250)  NOT NULL" + System.Environment.NewLine;
                SQL += ", [AccountNumber] nvarchar(13)  NOT NULL" + System.Environment.NewLine;
                SQL += ");   " + System.Environment.NewLine;

                return SQL;
            }
        }
        #endregion

        
        /// <summary>
        /// Holds the single quote placed around every SQL text literal in this class; the field is
        /// set before the constructor body runs, so every method can use it.
        /// </summary>
        private string q = "'";
    }
}
