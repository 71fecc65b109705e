/*
 * Stores named XML settings documents in a database table and reads them back. Each row is global
 * (no user, no group), owned by one user, or owned by a group, and is keyed by setting type and
 * subtype. Every query or save runs in its own context over a new connection built from the
 * provider name and connection string read in the constructor. Insert and Update write XML that
 * begins with a declaration as base64 of its UTF-8 bytes, and full reads decode it. Listings merge
 * the allowed scopes, skip repeated IDs and sort by name, and the singleton methods wrap listing,
 * GetItem and Insert with XmlSerializer.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Implements ISettingFileProvider over the settings table. Between calls it keeps no open
    /// connection, only the two strings and the logger set at construction.
    /// </summary>
    public class SettingsFileProvider : ISettingFileProvider
    {
        /// <summary>
        /// Assigned only in the constructor, so a later change to the stored connection settings is
        /// not seen by an existing instance.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// Provider invariant name, passed to DbProviderFactories.GetFactory each time Connection
        /// is read.
        /// </summary>
        string _provider;
        /// <summary>
        /// May be null. loggingEnabled then reports false and LogItem writes nothing.
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// Stored in place of a null or blank subtype by Insert and Restore. GetItems also searches
        /// for it when given a blank subtype, so rows saved without a subtype can be read back.
        /// </summary>
        string _NoType = "NONE";

        /// <summary>
        /// Loads connection details through DatabaseConnection.Load and keeps only the resulting
        /// connection string and provider name.
        /// </summary>
        public SettingsFileProvider(ILogger logger)
        {
            DatabaseConnection db = new DatabaseConnection();
            db.Load();
            _connectionString = db.ConnectionString;
            _provider = db.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Builds a new connection object on every read, and looks up the factory again each time.
        /// The connection string is assigned, but the connection is not opened here.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // A failure here happens while a data method is still constructing its context,
                // outside that method's try block. It therefore reaches the caller unwrapped and
                // is not logged.
                DbProviderFactory providerFactory = DbProviderFactories.GetFactory(_provider);
                DbConnection db = providerFactory.CreateConnection();
                db.ConnectionString = _connectionString;
                return db;
            }
        }

        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Removes every row whose ID equals the argument, then saves once. An ID with no row
        /// removes nothing and raises no error. Failures are logged as critical with event id 2 and
        /// rethrown, wrapped, after the context is disposed.
        /// </summary>
        public void Delete(int ID)
        {
            // Held outside the using block so the exception is thrown only after the context is
            // disposed. The other data methods repeat this pattern.
            Exception ex = null;
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    foreach (SettingsFile item in eve.SettingsFiles.Where(k => k.ID == ID))
                    {
                        eve.SettingsFiles.Remove(item);
                        // Logged once per removed row before SaveChanges runs, so the message is
                        // written even if the save then fails.
                        LogItem("Settings ID `" + ID.ToString() + "` deleted.");
                    }
                    eve.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting settings Item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Writes to the logger under a fixed category. The defaults give a medium-priority
        /// informational message with event id 1, while the error paths that log pass high
        /// priority, critical severity and event id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, category: "SQL Data Provider", priority: p, eventId: id, severity: e);
            }
        }

        /// <summary>
        /// Loads one full row, XML included, and returns it with the XML in readable form. Single
        /// throws when no row, or more than one row, has the ID, and that is rethrown as a database
        /// error.
        /// </summary>
        public DatabaseSettingFile GetItem(int id)
        {
            Exception ex = null;
            DatabaseSettingFile settingsItem = new DatabaseSettingFile();
            SettingsFile item;
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    item = eve.SettingsFiles.Single(k => k.ID == id);
                    settingsItem.DatabaseID = id;
                    settingsItem.GroupID = item.GroupID;
                    settingsItem.Name = item.Name;
                    settingsItem.SettingSubType = item.SubType;
                    settingsItem.SettingType = item.SettingType;
                    settingsItem.UserID = item.UserID;
                    settingsItem.XML = item.XML;
                    // Stored XML is either raw text beginning with an XML declaration, which is
                    // kept as is, or base64 of its UTF-8 bytes, which is decoded here. Text that
                    // is neither makes FromBase64String throw, and that becomes a database error.
                    if (settingsItem.XML != null && settingsItem.XML.StartsWith("<?xml"))
                    {
                        //ok
                    }
                    else
                    {
                        byte[] frombase64 = Convert.FromBase64String(item.XML);
                        settingsItem.XML = Encoding.UTF8.GetString(frombase64);
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            return settingsItem;
        }

        /// <summary>
        /// Lists rows of type t without their XML, from up to three scopes. Global rows are
        /// included when returnGlobals is set, the user's own rows with no group when User is zero
        /// or more, and group rows with no user whose group is in Groups. Null or empty Groups and
        /// a null or negative User skip their scope. Any subtype matches.
        /// </summary>
        private List<DatabaseSettingFile> GetItemNames(string t, int? User, List<int> Groups, bool returnGlobals)
        {
            Exception ex = null;
            List<DatabaseSettingFile> fileList = new List<DatabaseSettingFile>();
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        // Only these columns are selected, so listings never fetch the XML column.
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                // Skips a row whose ID is already listed. The three scope filters
                                // cannot match the same row, so this test never drops a row taken
                                // from another scope.
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    // User -1 and below count as no user, while User 0 is still queried.
                    if (User != null && User > -1)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        // Group rows are only those with no user set. Combined with the user
                        // filter, which needs a null group, a row carrying both a user and a group
                        // is never returned by any scope.
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        foreach (var item in joined)
                        {
                            if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseSettingFile file = new DatabaseSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate
                                };
                                fileList.Add(file);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            // OrderBy is stable, so rows with equal names keep scope order: globals, then the
            // user's rows, then group rows. For example, global "B" and user "A" come back as A,
            // then B.
            List<DatabaseSettingFile> outList = fileList.OrderBy(k => k.Name).ToList();

            return outList;
        }

        /// <summary>
        /// Applies the same scope rules as the private overload, plus an exact match on SubType. A
        /// null, empty or whitespace subType falls back to the private overload and so matches
        /// every subtype, including the stored "NONE". GetItems instead turns the same blank input
        /// into "NONE" only.
        /// </summary>
        public List<DatabaseSettingFile> GetItemNames(string t, string subType, int? User, List<int> Groups, bool returnGlobals)
        {
            if (subType == null || subType.Trim() == "")
                return GetItemNames(t, User, Groups, returnGlobals);
            Exception ex = null;
            List<DatabaseSettingFile> fileList = new List<DatabaseSettingFile>();
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t && a.SubType == subType);

                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    if (User != null && User > -1)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t && a.SubType == subType);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t && a.SubType == subType);

                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        foreach (var item in joined)
                        {
                            if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseSettingFile file = new DatabaseSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate
                                };
                                fileList.Add(file);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            List<DatabaseSettingFile> outList = fileList.OrderBy(k => k.Name).ToList();
            return outList;
        }

        /// <summary>
        /// Lists the caller's visible rows of every setting type and subtype. It uses the same
        /// three scopes as the other GetItemNames overloads and again leaves XML out.
        /// </summary>
        public List<DatabaseSettingFile> GetItemNames(int? User, List<int> Groups, bool returnGlobals)
        {
            Exception ex = null;
            List<DatabaseSettingFile> fileList = new List<DatabaseSettingFile>();
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID == null);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    if (User != null && User > -1)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null);
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        if (joined != null)
                        {
                            foreach (var item in joined.ToList())
                            {
                                if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    DatabaseSettingFile file = new DatabaseSettingFile()
                                    {
                                        DatabaseID = item.ID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        SettingSubType = item.SubType,
                                        SettingType = item.SettingType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate
                                    };
                                    fileList.Add(file);
                                }
                            }
                        }
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                        var joined = result.Select((a) => new
                        {
                            a.GroupID,
                            a.ID,
                            a.InsertDate,
                            a.Name,
                            a.SettingType,
                            a.SubType,
                            a.UserID
                        });
                        foreach (var item in joined)
                        {
                            if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                DatabaseSettingFile file = new DatabaseSettingFile()
                                {
                                    DatabaseID = item.ID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    SettingSubType = item.SubType,
                                    SettingType = item.SettingType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate
                                };
                                fileList.Add(file);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            return fileList.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Rewrites every column of an existing row from toSave and stamps InsertDate with the
        /// current time, so that column records the latest write. A null DatabaseID goes to Insert
        /// instead, and the new ID that Insert returns is discarded. An ID that matches no row
        /// makes Single throw, which is rethrown as an update error.
        /// </summary>
        public void Update(DatabaseSettingFile toSave)
        {
            Exception ex = null;
            if (toSave.DatabaseID == null)
            {
                Insert(toSave);
                return;
            }
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    var item = eve.SettingsFiles.Single(k => k.ID == toSave.DatabaseID.Value);

                    item.Name = toSave.Name;
                    item.GroupID = toSave.GroupID;
                    item.UserID = toSave.UserID;
                    item.SubType = toSave.SettingSubType;
                    item.SettingType = toSave.SettingType;
                    item.InsertDate = DateTime.Now;
                    item.XML = toSave.XML;
                    // Raw XML is encoded to base64 of its UTF-8 bytes, and anything else is stored
                    // as given. Unlike Insert, a blank subtype is written as is rather than
                    // replaced with "NONE". A null XML makes StartsWith throw, which is reported
                    // as an update error.
                    if (toSave.XML.StartsWith("<?xml"))
                    {
                        byte[] aga = Encoding.UTF8.GetBytes(toSave.XML);
                        item.XML = Convert.ToBase64String(aga);
                    }
                    eve.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Adds a new row built from toSave and returns the key the store assigns, read from the
        /// entity after SaveChanges. DatabaseID and CreateDate on toSave are ignored, and
        /// InsertDate is set to the current time.
        /// </summary>
        public int Insert(DatabaseSettingFile toSave)
        {
            Exception ex = null;
            // Overwritten from item.ID on success. Every failure throws, so this starting value is
            // never returned.
            int id = -42;
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    SettingsFile item = new SettingsFile();
                    item.UserID = toSave.UserID;
                    item.GroupID = toSave.GroupID;
                    item.Name = toSave.Name;
                    // Names longer than 100 characters are cut to their first 100, so a
                    // 130-character name keeps characters 0 to 99. A null Name throws here and is
                    // reported as an insert error.
                    if (item.Name.Length > 100)
                        item.Name = item.Name.Substring(0, 100);
                    item.SubType = toSave.SettingSubType;
                    item.SettingType = toSave.SettingType;
                    item.XML = toSave.XML;
                    item.InsertDate = DateTime.Now;
                    // Raw XML is encoded to base64 of its UTF-8 bytes, and text without the
                    // declaration is stored unchanged. A null XML throws at StartsWith.
                    if (toSave.XML.StartsWith("<?xml"))
                    {
                        byte[] aga = Encoding.UTF8.GetBytes(toSave.XML);
                        item.XML = Convert.ToBase64String(aga);
                    }

                    // Blank subtypes become "NONE", so GetItems, which maps blank input to "NONE",
                    // can find the row.
                    if (item.SubType == null || item.SubType.Trim() == "")
                    {
                        item.SubType = _NoType;
                    }
                    eve.SettingsFiles.Add(item);
                    eve.SaveChanges();
                    id = item.ID;
                }
                catch (Exception e)
                {
                    ex = new Exception("Error inserting item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            return id;
        }

        /// <summary>
        /// Returns full rows, with XML decoded, from the same three scopes as GetItemNames,
        /// filtered by type and subtype. A blank subType becomes "NONE" here, so it finds rows
        /// saved without a subtype rather than rows of every subtype.
        /// </summary>
        public List<DatabaseSettingFile> GetItems(string t, string subType, int? User, List<int> Groups, bool returnGlobals)
        {
            if (subType == null || subType.Trim() == "")
            {
                subType = _NoType;
            }
            Exception ex = null;
            List<DatabaseSettingFile> fileList = new List<DatabaseSettingFile>();
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    // Rows from all scopes are gathered first and mapped afterwards, so the
                    // repeated-ID test and XML decoding run once over the merged list.
                    List<SettingsFile> items = new List<SettingsFile>();

                    if (returnGlobals)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID == null && a.SettingType == t && a.SubType == subType);
                        if (result != null)
                            items.AddRange(result.ToList());
                    }
                    if (User != null && User > -1)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == User.Value && a.GroupID == null && a.SettingType == t && a.SubType == subType);
                        if (result != null)
                            items.AddRange(result.ToList());
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        var result = eve.SettingsFiles.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.SettingType == t && a.SubType == subType);
                        if (result != null)
                            items.AddRange(result.ToList());
                    }


                    foreach (var item in items)
                    {
                        if (fileList.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            DatabaseSettingFile file = new DatabaseSettingFile()
                            {
                                DatabaseID = item.ID,
                                GroupID = item.GroupID,
                                Name = item.Name,
                                SettingSubType = item.SubType,
                                SettingType = item.SettingType,
                                UserID = item.UserID,
                                CreateDate = item.InsertDate,
                                XML = item.XML
                            };

                            // Handles three cases: raw XML is kept, null or whitespace becomes an
                            // empty string, and anything else is decoded from base64 as UTF-8.
                            // Invalid base64 aborts the whole call as a database error, not just
                            // this row.
                            if (file.XML != null && file.XML.StartsWith("<?xml"))
                            {

                            }
                            else if (file.XML == null || file.XML.Trim() == "")
                            {
                                file.XML = "";
                            }
                            else
                            {
                                byte[] frombase64 = Convert.FromBase64String(file.XML);
                                file.XML = Encoding.UTF8.GetString(frombase64);

                            }
                            fileList.Add(file);
                        }
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            List<DatabaseSettingFile> outList = fileList.OrderBy(k => k.Name).ToList();
            return outList;
        }

        /// <summary>
        /// Exports rows of one setting type, from every scope, as name, type, subtype and base64
        /// XML. User and group columns are not copied, so Restore brings every row back as global.
        /// A null or empty subType exports every subtype of the type.
        /// </summary>
        public List<SettingFileBackup> Backup(string settingType, string subType)
        {
            Exception ex = null;
            List<SettingFileBackup> backupFiles = new List<SettingFileBackup>();
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                try
                {
                    // The subtype filter is built first and replaced below when subType is blank.
                    // Neither query runs until the loop enumerates it.
                    var query = eve.SettingsFiles.Where(k => k.SettingType == settingType && k.SubType == subType);
                    if (subType == null || subType == "")
                    {
                        query = eve.SettingsFiles.Where(k => k.SettingType == settingType);
                    }
                    foreach (var setting in query)
                    {
                        SettingFileBackup bup = new SettingFileBackup();
                        bup.Base64ObjectXML = "";
                        bup.Name = setting.Name;
                        bup.SettingType = setting.SettingType;
                        bup.SubType = setting.SubType;

                        // Backups always hold base64. Raw XML is encoded, and stored text without
                        // the declaration is taken to be base64 already and copied. A row with
                        // null XML throws here and fails the whole backup.
                        if (setting.XML.StartsWith("<?xml"))
                        {
                            byte[] aga = Encoding.UTF8.GetBytes(setting.XML);
                            bup.Base64ObjectXML = Convert.ToBase64String(aga);
                        }
                        else
                        {
                            bup.Base64ObjectXML = setting.XML;
                        }
                        backupFiles.Add(bup);
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database Error: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (ex != null)
                throw ex;

            return backupFiles;
        }

        /// <summary>
        /// Writes each backup item back as a global row, one item at a time, so a failing item does
        /// not stop the rest. Each failure adds one line naming the item, its type and subtype, and
        /// the error. All lines are thrown together as one exception after the context is disposed,
        /// and nothing is logged.
        /// </summary>
        public void Restore(List<SettingFileBackup> items)
        {
            string errors = "";
            using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
            {
                foreach (var item in items)
                {
                    // Blank subtypes are replaced on the caller's backup object itself, matching
                    // how Insert stores them.
                    if (item.SubType == null || item.SubType == "")
                        item.SubType = _NoType;
                    SettingsFile file = null;
                    try
                    {
                        try
                        {
                            // Matching rows are global (no user or group), have the same type and
                            // name, and have the same sub type. They are removed before the new row
                            // is added, so restoring the same backup twice leaves one copy rather
                            // than two.
                            var existingItems = eve.SettingsFiles.Where(k => k.UserID == null &&
                                                                           k.GroupID == null &&
                                                                           k.SettingType == item.SettingType &&
                                                                           k.SubType == item.SubType &&
                                                                           k.Name == item.Name).ToList();
                            if (existingItems != null)
                            {
                                foreach (var ex in existingItems)
                                {
                                    eve.SettingsFiles.Remove(ex);
                                }

                            }
                            // Saved on its own, so the removals are committed before the insert.
                            // Any error in this step is swallowed and the insert is still
                            // attempted.
                            eve.SaveChanges();
                        }
                        catch (Exception)
                        {
                        }
                        file = new SettingsFile();
                        file.UserID = null;
                        file.GroupID = null;
                        file.Name = item.Name;
                        // Applies the same 100-character cut as Insert.
                        if (file.Name.Length > 100)
                            file.Name = file.Name.Substring(0, 100);
                        file.SubType = item.SubType;
                        file.SettingType = item.SettingType;
                        // The backup text is stored unchanged, so rows restored from Backup hold
                        // base64 and are decoded by GetItem and GetItems.
                        file.XML = item.Base64ObjectXML;
                        file.InsertDate = DateTime.Now;
                        eve.SettingsFiles.Add(file);
                        eve.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        // Removes the failed entity from the context's pending set, so the next
                        // item's SaveChanges does not try to insert it again.
                        if (file != null && eve.SettingsFiles.Local.Contains(file))
                            eve.SettingsFiles.Remove(file);
                        string oneError = "Error restoring `" + item.Name + "` type: " + item.SettingType + "->" + item.SubType + ": " + ex.Message;
                        errors += oneError + "\n";
                    }
                }
            }
            if (errors.Length > 0)
                throw new Exception(errors);
        }

        /// <summary>
        /// Finds a settings file by name whose type is the full name of T and deserializes its XML
        /// into T. The scope is the user when UserID is set, otherwise the group when GroupID is
        /// set, otherwise globals. Group and global rows are not searched for a user. A blank
        /// subtype matches any subtype.
        /// </summary>
        public T GetSingletonFile<T>(SingletonDatabaseFile fileInfo)
        {
            if (fileInfo == null)
                throw new Exception("File information is null preventing the file from being found");
            // Uses the full type name including the namespace, so a class Layout in namespace
            // App.Settings gives "App.Settings.Layout". Saved files must carry exactly this string
            // as their type.
            string t = typeof(T).ToString();
            List<int> groups = new List<int>();
            bool returnGlobals = false;
            if (fileInfo.UserID == null)
            {
                if (fileInfo.GroupID != null)
                {
                    groups.Add(fileInfo.GroupID.Value);
                }
                else
                {
                    returnGlobals = true;
                }
            }
            try
            {
                List<DatabaseSettingFile> files = GetItemNames(t, fileInfo.SettingSubType, fileInfo.UserID, groups, returnGlobals);
                // Names are compared exactly. If several rows share the name, the first in name
                // order wins, and for equal names that follows scope order.
                if (files.Count(k => k.Name == fileInfo.FileName) > 0)
                {
                    DatabaseSettingFile item = files.FirstOrDefault(k => k.Name == fileInfo.FileName);
                    int id = item.DatabaseID.Value;
                    // A second context loads the full row, because listings leave out XML. GetItem
                    // has already decoded any base64 form.
                    DatabaseSettingFile databaseItem = GetItem(id);
                    if (databaseItem.XML == null || databaseItem.XML.Trim() == "")
                        throw new Exception("File could not be loaded from the database because the XML is empty.");
                    using (System.IO.StringReader reader = new System.IO.StringReader(databaseItem.XML))
                    {
                        // The serializer for T must match the stored root element. On a mismatch
                        // XmlSerializer throws InvalidOperationException, which is rethrown.
                        XmlSerializer sr = new XmlSerializer(typeof(T));
                        T file = (T)sr.Deserialize(reader);
                        return file;
                    }
                }
                else
                {
                    throw new Exception("File not found for the specified user or group.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Serializes ObjectToSerialize with XmlSerializer and stores it under the given type,
        /// subtype and scope, returning the row ID. When UserID is set, any GroupID is dropped, so
        /// UserID 5 with GroupID 3 is stored as user 5 with no group. Otherwise the group scope is
        /// used, or the global scope when there is no group. For GetSingletonFile&lt;T&gt; to find
        /// the file later, SettingType must equal typeof(T).ToString().
        /// </summary>
        public int SaveSingletonFile(SingletonDatabaseSettingFile toSave)
        {
            int returnItemId = -42;
            Exception ex = null;
            if (toSave == null || toSave.ObjectToSerialize == null)
                throw new Exception("Unable to save setting file because it is null.");
            int? u = null;
            List<int> g = new List<int>();
            bool returnGlobals = false;
            if (toSave.UserID != null)
                u = toSave.UserID;
            else if (toSave.GroupID != null)
                g.Add(toSave.GroupID.Value);
            else
                returnGlobals = true;
            // The lookup matches type, subtype and scope, not FileName. Whenever any such row
            // exists, items[0], the first by name, is the one overwritten.
            var items = GetItemNames(toSave.SettingType, toSave.SettingSubType, u, g, returnGlobals);
            if (items.Count > 0)
            {
                string toSaveXML = "";
                StringBuilder Msg = new StringBuilder();
                if (toSave.ObjectToSerialize != null)
                {
                    using (System.IO.StringWriter sw = new System.IO.StringWriter(Msg))
                    {
                        XmlSerializer bs = new XmlSerializer(toSave.ObjectToSerialize.GetType());
                        bs.Serialize(sw, toSave.ObjectToSerialize);
                    }
                }
                // This branch writes the serializer's text raw, with no base64 step. The insert
                // branch goes through Insert, which encodes text starting with a declaration.
                // GetItem reads both forms.
                toSaveXML = Msg.ToString();
                using (SettingsFileEntities eve = new SettingsFileEntities(Connection))
                {
                    try
                    {
                        var item = eve.SettingsFiles.Single(k => k.ID == items[0].DatabaseID.Value);
                        item.InsertDate = DateTime.Now;
                        item.XML = toSaveXML;
                        // The ID is read before SaveChanges, since the row already exists and its
                        // key does not change.
                        returnItemId = item.ID;
                        eve.SaveChanges();
                    }
                    catch (Exception e)
                    {
                        // Unlike the other methods, this failure is not logged. It is thrown after
                        // the context is disposed.
                        ex = new Exception("Error updating setting file", e);
                    }
                }
            }
            else
            {
                DatabaseSettingFile item = new DatabaseSettingFile();
                item.CreateDate = DateTime.Now;
                // The group is kept only when no user was given, so a user-scoped file never
                // carries a group and stays visible to the user lookup.
                item.GroupID = u == null ? toSave.GroupID : null;
                item.Name = toSave.FileName;
                string toSaveXML = "";
                StringBuilder Msg = new StringBuilder();
                if (toSave.ObjectToSerialize != null)
                {
                    using (System.IO.StringWriter sw = new System.IO.StringWriter(Msg))
                    {
                        XmlSerializer bs = new XmlSerializer(toSave.ObjectToSerialize.GetType());
                        bs.Serialize(sw, toSave.ObjectToSerialize);
                    }
                }
                toSaveXML = Msg.ToString();
                item.XML = toSaveXML;
                item.SettingSubType = toSave.SettingSubType;
                item.SettingType = toSave.SettingType;
                item.UserID = u;
                try
                {
                    // Insert logs and wraps its own failures. They are caught here and rethrown
                    // below unchanged.
                    return Insert(item);
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                throw ex;
            }
            return returnItemId;
        }
    }
}
