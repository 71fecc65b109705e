/*
 * Stores and retrieves setting files in the DataSourceSettingsFiles table through a data context
 * that each public method builds on a fresh connection from the Connection property. The
 * constructor reads the provider name and connection string once from the global
 * "DatabaseConnection" setting. Writes turn plain XML (text starting with "<?xml") into base64
 * before saving, GetItem turns it back, and Backup exports it as base64. The list queries merge
 * global, per-user and per-group rows, skip repeated IDs and sort by Name. Failures are wrapped in
 * a new Exception, logged through LogItem and thrown after the context block ends.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using PriraVik.BusinessObjects;
using System.Linq;
using System.Text;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Data-access provider for setting files; every method except Restore opens its own
    /// short-lived context, so no database state is kept between calls.
    /// </summary>
    public class DataSourceSettingsFileProvider : IDataSourceSettingFileProvider
    {
        /// <summary>
        /// Connection string and provider invariant name copied from the "DatabaseConnection"
        /// setting at construction; later changes to that setting are not seen by an existing
        /// instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// May be null; loggingEnabled then reports false and LogItem writes nothing, so a null
        /// logger turns logging off without further checks.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// Subtype value that Insert stores when the subtype is blank, and that GetItems searches
        /// for when given a blank subtype.
        /// </summary>
        private string _NoType = "NONE";

        /// <summary>
        /// Loads the connection settings at global level before anything else, so every later call
        /// to Connection uses the same provider and connection string.
        /// </summary>
        public DataSourceSettingsFileProvider(ILogger logger) 
        {
            DatabaseConnection connectSetting = new DatabaseConnection();            
            connectSetting.Load(SettingsImplementationLevel.Global, "DatabaseConnection");
            _connectionString = connectSetting.ConnectionString;
            _provider = connectSetting.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Builds a new connection on every read, using the factory registered for _provider, and
        /// returns it unopened; each method hands this new object to its own context, so calls
        /// never share a connection.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Guards LogItem: false when no logger was given, otherwise whatever the logger reports at
        /// the time of the call.
        /// </summary>
        private bool loggingEnabled 
        {
            get {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Removes every row whose ID matches and logs one line per removed row. If no row matches,
        /// nothing is removed, nothing is logged and no error is raised.
        /// </summary>
        public void Delete(int ID)
        {
            Exception toret = null;
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    var items = ctx.DataSourceSettingsFiles.Where(k => k.ID == ID);
                    foreach (var item in items)
                    {
                        ctx.DataSourceSettingsFiles.Remove(item);
                        LogItem("DataSource Settings ID `" + ID.ToString() + "` deleted.");
                    }
                    // Called once after the loop, so all removals are committed together; an error
                    // here goes to the catch block.
                    ctx.SaveChanges();
                }
                catch (Exception ex)
                {
                    // The original exception becomes the inner exception, and its message is
                    // appended after a fixed prefix so the log entry shows the cause.
                    toret = new Exception("Error deleting datasource settings Item: " + ex.Message.ToString(), ex);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            // Thrown after the using block, so the context is disposed and the error already
            // logged when the caller receives it.
            if (toret != null) throw toret;
        }

        /// <summary>
        /// Sends a message under the source name "SQL Data Provider". The defaults (Low priority,
        /// Information, event id 1) are used for normal events; the error paths pass High, Error
        /// and id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Returns one setting file with its XML as plain text. Stored text that does not start
        /// with "&lt;?xml" is taken to be base64 and decoded as UTF-8.
        /// </summary>
        public DatabaseDataSourceSettingFile GetItem(int id)
        {
            Exception toret = null;
            DatabaseDataSourceSettingFile item = new DatabaseDataSourceSettingFile();
            DataSourceSettingsFile set;
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has this ID; that is caught
                    // below and rethrown as "Database Error: ...", so a missing ID never yields an
                    // empty item.
                    set = ctx.DataSourceSettingsFiles.Single(k => k.ID == id);
                    item.DatabaseID = id;
                    item.GroupID = set.GroupID;
                    item.Name = set.Name;
                    item.SettingSubType = set.SubType;
                    item.SettingType = set.SettingType;
                    item.UserID = set.UserID;
                    item.XML = set.XML;
                    item.DataSourceID = set.DataSourceID;
                    // Plain XML is left as it is. Anything else, including null, goes to the
                    // base64 branch.
                    if (item.XML != null && item.XML.StartsWith("<?xml"))
                    {
                    }
                    else
                    {
                        // Null XML makes FromBase64String throw ArgumentNullException, and text
                        // that is not valid base64 makes it throw FormatException; both are
                        // reported as a database error.
                        byte[] datBytes = Convert.FromBase64String(set.XML);
                        item.XML = Encoding.UTF8.GetString(datBytes);
                    }
                }
                catch (Exception exc)
                {
                    toret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            // Only reached without an exception, so the item is always filled from a real row.
            return item;
        }

        /// <summary>
        /// Lists setting files of type t without loading their XML. It gathers up to three groups
        /// of rows: global rows (no user, no group) when returnGlobals is set, rows of User that
        /// have no group, and group rows with no user whose GroupID is in Groups. A row that has
        /// both a user and a group is never returned. Example: User=5, Groups=[2,3],
        /// returnGlobals=true and rows 10 (no user, no group), 11 (user 5), 12 (group 3) and 13
        /// (user 5, group 2) gives 10, 11 and 12.
        /// </summary>
        private List<DatabaseDataSourceSettingFile> GetItemNames(string t, int? User, List<int> Groups, bool returnGlobals)
        {
            Exception toret = null;
            List<DatabaseDataSourceSettingFile> toretm = new List<DatabaseDataSourceSettingFile>();
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        // The projection leaves out the XML column, so the query does not read it
                        // and the returned items have XML unset.
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                //Check if exists based on previous setting types
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    // A null User or any negative value, such as -1, skips the per-user rows.
                    if (User.HasValue && User.Value > -1)
                    {
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    // A null or empty Groups list skips group rows. Contains on the captured list
                    // goes into the query's filter.
                    if (Groups != null && Groups.Count > 0)
                    {
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        // Enumerated directly, without ToList, while the context is still open
                        // inside the using block.
                        foreach (var item in built)
                        {
                            //Check if exists based on previous setting types
                            if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    DataSourceID = item.DataSourceID
                                };
                                toretm.Add(sets);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    toret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            // OrderBy is a stable sort, so rows with the same Name keep the order they were
            // gathered in: globals first, then user rows, then group rows.
            return toretm.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Same scopes as the private overload, with subType as an extra filter. A null, empty or
        /// whitespace-only subType hands over to that overload, which ignores the subtype. Rows
        /// stored with the "NONE" subtype are then included as well.
        /// </summary>
        public List<DatabaseDataSourceSettingFile> GetItemNames(string t,string subType, int? User, List<int> Groups, bool returnGlobals)
        {
            if (subType == null || subType.Trim() == "")
                return GetItemNames(t, User, Groups, returnGlobals);

            Exception toret = null;
            List<DatabaseDataSourceSettingFile> toretm = new List<DatabaseDataSourceSettingFile>();
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        // The subtype comparison is an exact match on the given value; the subType
                        // is not trimmed here.
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t && a.SubType == subType).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                //Check if exists based on previous setting types
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    // Same rule as the other overloads: a null User or any negative value leaves
                    // out per-user rows.
                    if (User.HasValue && User.Value > -1)
                    {
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t && a.SubType == subType).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    // Group rows must have no user and a GroupID from Groups, and must match both
                    // the type and the subtype.
                    if (Groups != null && Groups.Count > 0)
                    {
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t && a.SubType == subType).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        foreach (var item in built)
                        {
                            //Check if exists based on previous setting types
                            if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    DataSourceID = item.DataSourceID
                                };
                                toretm.Add(sets);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    toret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            // Sorted by Name as in the other list methods, ties kept in gathering order.
            return toretm.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Lists setting files of every type and subtype for the given scopes, again without
        /// loading XML. It uses the same global, user and group filters and the same ID check.
        /// </summary>
        public List<DatabaseDataSourceSettingFile> GetItemNames(int? User, List<int> Groups, bool returnGlobals)
        {
            Exception toret = null;
            List<DatabaseDataSourceSettingFile> toretm = new List<DatabaseDataSourceSettingFile>();
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        // No type filter here, so every global row in the table is returned when
                        // returnGlobals is true.
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID == null).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                //Check if exists based on previous setting types
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    if (User.HasValue && User.Value > -1)
                    {
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        if (null != built)
                        {
                            foreach (var item in built.ToList())
                            {
                                if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        DataSourceID = item.DataSourceID
                                    };
                                    toretm.Add(sets);
                                }
                            }
                        }
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        // A row needs a null UserID to match here, so a row with both a user and a
                        // group does not appear under any scope.
                        var built = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)).Select(a => new { GroupID = a.GroupID, ID = a.ID, InsertDate = a.InsertDate, Name = a.Name, SettingType = a.SettingType, SubType = a.SubType, UserID = a.UserID, DataSourceID = a.DataSourceID });
                        foreach (var item in built)
                        {
                            //Check if exists based on previous setting types
                            if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    DataSourceID = item.DataSourceID
                                };
                                toretm.Add(sets);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    toret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            return toretm.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Saves a setting file. A null DatabaseID means a new row, handled by Insert with the new
        /// ID dropped; otherwise the row with that ID is overwritten.
        /// </summary>
        public void Update(DatabaseDataSourceSettingFile toSave)
        {
            Exception toret = null;
            // The insert branch throws straight from Insert, which already wraps and logs its own
            // errors.
            if (toSave.DatabaseID == null)
            {
                //Insert New
                Insert(toSave);
            }
            else
            {
                using (var ctx = new DataSourceSettingsFileEntities(Connection))
                {
                    try
                    {
                        // Single throws when the ID is not found, and the error is reported as
                        // "Error updating item: ...".
                        var set = ctx.DataSourceSettingsFiles.Single(k => k.ID == toSave.DatabaseID.Value);
                        set.Name = toSave.Name;
                        set.GroupID = toSave.GroupID;
                        set.UserID = toSave.UserID;
                        set.SubType = toSave.SettingSubType;
                        set.SettingType = toSave.SettingType;
                        // InsertDate is reset to the current local time on every update, so it
                        // holds the time of the last save, not of creation.
                        set.InsertDate = DateTime.Now;
                        set.XML = toSave.XML;
                        // A null DataSourceID leaves the stored value unchanged, while null
                        // GroupID and UserID above do clear those columns.
                        if (toSave.DataSourceID!= null) set.DataSourceID = toSave.DataSourceID.Value;
                        // Null XML throws here and is reported as an update error. Plain XML
                        // replaces the value set above with its base64 form; other text is stored
                        // as given. Unlike Insert, a blank subtype is stored as given, not as
                        // "NONE".
                        if (toSave.XML.StartsWith("<?xml"))
                        {
                            byte[] datBytes = Encoding.UTF8.GetBytes(toSave.XML);
                            set.XML = Convert.ToBase64String(datBytes);
                        }
                        ctx.SaveChanges();
                    }
                    catch (Exception exc)
                    {
                        toret = new Exception("Error updating item: " + exc.Message.ToString(), exc);
                        LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
                if (toret != null) throw toret;
            }
        }

        /// <summary>
        /// Adds a new row and returns the ID the database gave it on save.
        /// </summary>
        public int Insert(DatabaseDataSourceSettingFile toSave)
        {
            Exception toret = null;
            int type = -42;
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    var set = new DataSourceSettingsFile();
                    set.UserID = toSave.UserID;
                    set.GroupID = toSave.GroupID;
                    set.Name = toSave.Name;
                    // Names are cut to their first 100 characters; for example, a 130-character
                    // name is stored as characters 0 to 99. A null Name throws here and is
                    // reported as an insert error.
                    if (set.Name.Length > 100)
                        set.Name = set.Name.Substring(0, 100);
                    set.SubType = toSave.SettingSubType;
                    set.SettingType = toSave.SettingType;
                    set.XML = toSave.XML;
                    // InsertDate takes the local time of the insert; Update later overwrites it.
                    set.InsertDate = DateTime.Now;
                    if (toSave.DataSourceID != null)
                        set.DataSourceID = toSave.DataSourceID.Value;
                    // Plain XML is stored base64-encoded, so GetItem and Backup can tell the two
                    // forms apart by the "<?xml" prefix.
                    if (toSave.XML.StartsWith("<?xml"))
                    {
                        byte[] datBytes = Encoding.UTF8.GetBytes(toSave.XML);
                        set.XML = Convert.ToBase64String(datBytes);
                    }
                    // A null, empty or whitespace-only subtype is stored as "NONE", which GetItems
                    // maps blank subtypes to when searching.
                    if (set.SubType == null || set.SubType.Trim() == "")
                        set.SubType = _NoType;
                    ctx.DataSourceSettingsFiles.Add(set);
                    ctx.SaveChanges();
                    // The ID is only available after SaveChanges has written the row.
                    type = set.ID;
                }
                catch (Exception exc)
                {
                    toret = new Exception("Error inserting item: " + exc.Message.ToString(), exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            return type;
        }
        
        /// <summary>
        /// Like the filtered GetItemNames, but it loads whole rows, so XML is returned as stored
        /// (base64 for XML saved by Insert or Update) and is not decoded.
        /// </summary>
        public List<DatabaseDataSourceSettingFile> GetItems(string t, string subType, int? User, List<int> Groups, bool returnGlobals)
        {
            // A blank subtype becomes "NONE" and is searched for literally, unlike GetItemNames,
            // which drops the subtype filter in that case. For example, a call with subType ""
            // finds only rows that Insert saved with a blank subtype.
            if (subType == null || subType.Trim() == "")
                subType = _NoType;
            Exception toret = null;
            List<DatabaseDataSourceSettingFile> toretm = new List<DatabaseDataSourceSettingFile>();
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    // All three scopes are loaded into this list first, then copied into results
                    // in order: globals, user rows, group rows.
                    List<DataSourceSettingsFile> built = new List<DataSourceSettingsFile>();

                    if (returnGlobals)
                    {
                        var globl = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t && a.SubType == subType);
                        if (null != globl)
                            built.AddRange(globl.ToList());

                    }
                    // Per-user rows are included only for a non-null User of 0 or more, and only
                    // those with no group.
                    if (User.HasValue && User.Value > -1)
                    {
                        var us = ctx.DataSourceSettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t && a.SubType == subType);
                        if (us != null)
                            built.AddRange(us.ToList());
                    }
                    // Group rows need a null UserID and a GroupID from Groups, matching the same
                    // type and subtype.
                    if (Groups != null && Groups.Count > 0)
                    {
                        var groups = ctx.DataSourceSettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t && a.SubType == subType);
                        if (groups != null)
                            built.AddRange(groups.ToList());
                    }

                        foreach (var item in built)
                        {
                            //Check if exists based on previous setting types
                            if (toretm.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseDataSourceSettingFile sets = new DatabaseDataSourceSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    XML = item.XML,
                                    DataSourceID = item.DataSourceID
                                };
                                toretm.Add(sets);
                            }
                        }
                    }
                catch (Exception exc)
                {
                    toret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(toret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (toret != null) throw toret;
            // Sorted by Name, with ties in gathering order.
            return toretm.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Exports name, type, subtype and XML of each matching row as base64; IDs, users, groups
        /// and data sources are left out.
        /// </summary>
        public List<SettingFileBackup> Backup(string settingType, string subType)
        {
            Exception ret = null;
            List<SettingFileBackup> toret = new List<SettingFileBackup>();
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                try
                {
                    // When subType is given, the match is exact. When it is null or the empty
                    // string, the query below replaces this one and every subtype of settingType
                    // is taken. A whitespace-only subType is not treated as empty.
                    var items = ctx.DataSourceSettingsFiles.Where(k => k.SettingType == settingType && k.SubType == subType);
                    if (subType == null || subType == "")
                    {
                        items = ctx.DataSourceSettingsFiles.Where(k => k.SettingType == settingType);
                    }
                    // The query runs as this loop enumerates it, while the context is open.
                    foreach (var item in items)
                    {
                        SettingFileBackup sf = new SettingFileBackup();
                        sf.Base64ObjectXML = "";
                        sf.Name = item.Name;
                        sf.SettingType = item.SettingType;
                        sf.SubType = item.SubType;
                        // Null XML throws here and fails the whole backup. Plain XML is encoded to
                        // base64; any other stored text is taken to be base64 already and copied
                        // unchanged.
                        if (item.XML.StartsWith("<?xml"))
                        {
                            byte[] datBytes = Encoding.UTF8.GetBytes(item.XML);
                            sf.Base64ObjectXML = Convert.ToBase64String(datBytes); ;
                        }
                        else
                            sf.Base64ObjectXML = item.XML;
                        toret.Add(sf);
                    }
                }
                catch (Exception exc)
                {
                    ret = new Exception("Database Error: " + exc.Message, exc);
                    LogItem(ret.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ret != null) throw ret;
            // Rows come in the order the database returns them; no sort is applied.
            return toret;
        }

        /// <summary>
        /// Throws on every call, whatever the input.
        /// </summary>
        public void Restore(List<SettingFileBackup> items)
        {
            throw new Exception("Restore Not Implemented");
        }

        /// <summary>
        /// Returns the Name of each setting file linked to the given data source ID, in database
        /// order, with repeated names kept.
        /// </summary>
        public List<string> SettingsAttachedToProvider(int providerID)
        {
            List<string> toret = new List<string>();
            // There is no try/catch here, so database errors reach the caller unwrapped and are
            // not logged.
            using (var ctx = new DataSourceSettingsFileEntities(Connection))
            {
                // Only the Name column is projected, so the query does not read the XML.
                var built = ctx.DataSourceSettingsFiles.Where(a => a.DataSourceID == providerID).Select(a=> new { Name= a.Name});
                foreach (var item in built)
                {
                    toret.Add(item.Name);
                }
            }
            return toret;
        }
    }
}
