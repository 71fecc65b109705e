/*
 * Stores, lists, updates and deletes provider source records in a SQL database, turning each
 * record's XML character array into an encrypted string on write and back on read. Connection
 * settings are read once in the constructor, and every operation opens its own entities context on
 * a fresh connection from the Connection property. Writes log a message and then publish a
 * DatabaseUpdateEvent on the WPF dispatcher. Most failures are caught, logged at high priority and
 * rethrown wrapped only after the context has been disposed.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Unity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A single instance keeps the connection string and provider name from construction and reuses
    /// them for every call, so it can be shared across operations.
    /// </summary>
    public class ProviderSourceProvider : IImportableProvider, IProviderSourceProvider
    {
        /// <summary>
        /// Filled from the saved DatabaseConnection settings in the constructor and never reloaded,
        /// so settings changed later are not seen by an existing instance.
        /// </summary>
        private string _connectionString = "";
        /// <summary>
        /// Provider invariant name passed to DbProviderFactories.GetFactory each time Connection is
        /// read.
        /// </summary>
        private string _provider = "";
        private IUnityContainer _Container = null;
        private ILogger _logger = null;
        /// <summary>
        /// May be null; FireDatabaseEvent then returns without publishing anything.
        /// </summary>
        private IEventAggregator _EventAggregator = null;

        public ProviderSourceProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer container)
        {    
            _EventAggregator = eventaggregator;
            _Container = container;
            // The settings are loaded before the logger is assigned, so nothing can be logged if
            // Load throws here.
            var connreq = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
            connreq.Load();
            _connectionString = connreq.ConnectionString;
            _provider = connreq.Provider;
            _logger = logger;
        }
        /// <summary>
        /// Each read builds a new, unopened connection through the configured provider factory; the
        /// entities context it is passed to uses it for one operation. GetFactory throws if the
        /// provider name is not registered.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var dbProviderFactory = DbProviderFactories.GetFactory(_provider);
                var conn = dbProviderFactory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn; 
            }
        }


        /// <summary>
        /// False when no logger was injected, which makes every LogItem call a no-op.
        /// </summary>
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
        /// Turns the XML characters into UTF-8 bytes, Base64-encodes them and encrypts the result.
        /// For the four characters "&lt;a/&gt;" the bytes are 3C 61 2F 3E and the Base64 text is
        /// "PGEvPg==", which is then encrypted. A null array throws from GetBytes.
        /// </summary>
        private string convertfile(char[] s)
        {
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(s);
           
            var fileData = System.Convert.ToBase64String(bytes);

            // The Base64 text is empty only for an empty input, and in that case an empty string
            // is stored without calling the encryptor.
            if (fileData.Length > 0)
            {
                DataHelper.Encryption e = new DataHelper.Encryption();
                return e.Encrypt(fileData);
            }
            else
                return "";
        }


        /// <summary>
        /// Returns the ProviderID of the new row. The -1 start value never reaches a caller,
        /// because any failure is rethrown after the using block.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.ProviderSource source)
        {
            Exception error = null;
            int retval = -1;
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(this.Connection))
            {
                try
                {

                   
                    var export = new ProviderSource();
                    export.UserID = source.UserID;
                    export.GroupID = source.GroupID;
                    export.Name = source.Name;
                    // The caller's date is ignored; the row always gets the local time of the
                    // insert.
                    export.InsertDate = DateTime.Now;
                    export.DataSourceType = source.ProviderType;
                    // Get reverses this encoding, so any change to convertfile must be mirrored
                    // there.
                    export.EncryptedDataSource = convertfile(source.XML);
                    export.UniqueProviderGUID = source.UniqueProviderID;

          
       
                    var x = SQLContext.ProviderSources.Add(export);
                    // ProviderID is read only after SaveChanges, so the event, the log line and
                    // the return value all use the ID the save produced.
                    SQLContext.SaveChanges();

                    FireDatabaseEvent(export, DatabaseAction.Add);
                    retval = export.ProviderID;
                    LogItem("Export Source`" + export.ProviderID.ToString() + "` Added.");              
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception and is thrown only
                    // after the using block has disposed the context.
                    error = new Exception("Error adding  Export Source. " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error,2);
                 }

               
            }
            if (error != null)
                throw error;
            return retval;
        }

        /// <summary>
        /// Removes the row with this ProviderID. If no row matches, the loop does nothing and no
        /// error is raised.
        /// </summary>
        public void Delete(int ID)
        {
            Exception error = null;
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(this.Connection))
            {
                try
                {
                    foreach (ProviderSource i in SQLContext.ProviderSources.Where(k => k.ProviderID == ID))
                    {
                        SQLContext.ProviderSources.Remove(i);
                        // The log line and the event come for each row as it is marked for
                        // removal, before SaveChanges runs.
                        LogItem("Provider Source `" + ID.ToString() + "` deleted.");
                        FireDatabaseEvent(i, DatabaseAction.Delete);

                    }
                    // The single SaveChanges commits every removal made in the loop.
                    SQLContext.SaveChanges();                    
                }
                catch (Exception e)
                {
                    error = new Exception("Error deleting Provider Source: " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);

                }
            }
            if (error != null)
                throw error;
        }


        /// <summary>
        /// Informational messages use event id 1 by default, and the error paths pass id 2 with
        /// high priority and Error type. All entries carry the "SQL Data Provider" category.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Normal, TraceEventType e = TraceEventType.Information, Int32 id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }
        /// <summary>
        /// Deletes every row. The IDs are read first and that context is closed, then each row is
        /// removed through Delete(int) with its own context, so each row gets its own log line and
        /// event.
        /// </summary>
        public void Delete()
        {
            var IDList = new List<int>();
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(this.Connection))
            {
                var one = SQLContext.ProviderSources.Select(a => a.ProviderID);
                IDList = one.ToList();
            }

            foreach (var i in IDList)
            {
                // A failure on one row is swallowed so the remaining IDs are still tried;
                // Delete(int) has already logged the error before rethrowing it.
                try
                {
                    Delete(i);
                }
                catch (Exception)
                { }
            }
        }


        /// <summary>
        /// Returns rows of one DataSourceType from up to three scopes: global rows (no user and no
        /// group), the user's own rows (that user, no group), and group rows (no user, group in
        /// Groups). For returnGlobals true, User 5 and Groups [2], rows with (user, group) of
        /// (null,null), (5,null), (null,2) and (5,2) yield the first three only. The result is
        /// sorted by Name.
        /// </summary>
        public List<PriraVik.BusinessObjects.ProviderSource> GetItemNames(string providerType, int? User, List<int> Groups, bool returnGlobals)
        {
            Exception error = null;
            var retval = new List<PriraVik.BusinessObjects.ProviderSource>();
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        // The projection leaves out EncryptedDataSource, so the returned objects
                        // carry no XML; Get(int) is needed to load it.
                        var one = SQLContext.ProviderSources.Where(a => a.UserID == null && a.GroupID == null && a.DataSourceType == providerType).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID,a.UniqueProviderGUID });
                       if (one != null)
                        {
                            foreach (var item in one.ToList())
                            {
                                // A row is added only if its DatabaseID is not already in the
                                // list.
                                if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                                {
                                    var os = new PriraVik.BusinessObjects.ProviderSource()
                                    {
                                        DatabaseID = item.ProviderID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        ProviderType = item.DataSourceType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        UniqueProviderID = item.UniqueProviderGUID
                                    };
                                    retval.Add(os);
                                }
                            }
                        }
                    }

                    // A null or negative User skips personal rows, while 0 is treated as a real
                    // user ID.
                    if (User != null && User.Value > -1)
                    {
                        var one = SQLContext.ProviderSources.Where(a => a.UserID == User && a.GroupID == null && a.DataSourceType == providerType).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID , a.UniqueProviderGUID });
                        if (one != null)
                        {
                            foreach (var item in one.ToList())
                            {
                                if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                                {
                                    var os = new PriraVik.BusinessObjects.ProviderSource()
                                    {
                                        DatabaseID = item.ProviderID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        ProviderType = item.DataSourceType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        UniqueProviderID = item.UniqueProviderGUID
                                    };
                                    retval.Add(os);
                                }
                            }
                        }
                    }

                    // A null or empty Groups list skips group rows entirely.
                    if (Groups != null && Groups.Count > 0)
                    {
                        var one2 = SQLContext.ProviderSources.Where(a => a.UserID == null && a.GroupID !=null && Groups.Contains(a.GroupID.Value) && a.DataSourceType == providerType).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID, a.UniqueProviderGUID });
                        foreach (var item in one2.ToList())
                        {
                            if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                            {
                                var os = new PriraVik.BusinessObjects.ProviderSource()
                                {
                                    DatabaseID = item.ProviderID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    ProviderType = item.DataSourceType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    UniqueProviderID = item.UniqueProviderGUID
                                };
                                retval.Add(os);
                            }
                        }
                    }
                }
                catch (Exception dbe)
                {
                    // A failure in any of the three queries discards the partial list and is
                    // logged and rethrown wrapped.
                    error = new Exception("Database Error: " + dbe.Message, dbe);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null)
                throw error;

            // Sorting happens after all scopes are merged, so global, personal and group rows are
            // interleaved by Name.
            return retval.OrderBy(k => k.Name).ToList();

        }


        /// <summary>
        /// Uses the same three scopes, deduplication and Name ordering as the overload above, but
        /// returns rows of every DataSourceType.
        /// </summary>
        public List<PriraVik.BusinessObjects.ProviderSource> GetItemNames(int? User, List<int> Groups, bool returnGlobals)
        {
            Exception error = null;
            var retval = new List<PriraVik.BusinessObjects.ProviderSource>();
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(Connection))
            {
                try
                {
                    if (returnGlobals)
                    {
                        var one = SQLContext.ProviderSources.Where(a => a.UserID == null && a.GroupID == null).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID, a.UniqueProviderGUID });
                        if (one != null)
                        {
                            foreach (var item in one.ToList())
                            {
                                if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                                {
                                    var os = new PriraVik.BusinessObjects.ProviderSource()
                                    {
                                        DatabaseID = item.ProviderID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        ProviderType = item.DataSourceType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        UniqueProviderID = item.UniqueProviderGUID
                                    };
                                    retval.Add(os);
                                }
                            }
                        }
                    }

                    if (User != null && User.Value > -1)
                    {
                        var one = SQLContext.ProviderSources.Where(a => a.UserID == User && a.GroupID == null).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID, a.UniqueProviderGUID });
                        if (one != null)
                        {
                            foreach (var item in one.ToList())
                            {
                                if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                                {
                                    var os = new PriraVik.BusinessObjects.ProviderSource()
                                    {
                                        DatabaseID = item.ProviderID,
                                        GroupID = item.GroupID,
                                        Name = item.Name,
                                        ProviderType = item.DataSourceType,
                                        UserID = item.UserID,
                                        CreateDate = item.InsertDate,
                                        UniqueProviderID = item.UniqueProviderGUID
                                    };
                                    retval.Add(os);
                                }
                            }
                        }
                    }

                    if (Groups != null && Groups.Count > 0)
                    {
                        var one2 = SQLContext.ProviderSources.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)).Select(a => new { a.GroupID, a.ProviderID, a.InsertDate, a.Name, a.DataSourceType, a.UserID,a.UniqueProviderGUID });
                        foreach (var item in one2.ToList())
                        {
                            if (retval.Where(k => k.DatabaseID == item.ProviderID).Count() < 1)
                            {
                                var os = new PriraVik.BusinessObjects.ProviderSource()
                                {
                                    DatabaseID = item.ProviderID,
                                    GroupID = item.GroupID,
                                    Name = item.Name,
                                    ProviderType = item.DataSourceType,
                                    UserID = item.UserID,
                                    CreateDate = item.InsertDate,
                                    UniqueProviderID = item.UniqueProviderGUID
                                };
                                retval.Add(os);
                            }
                        }
                    }
                }
                catch (Exception dbe)
                {
                    error = new Exception("Database Error: " + dbe.Message, dbe);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null)
                throw error;

            return retval.OrderBy(k => k.Name).ToList();

        }
        /// <summary>
        /// Loads one row by ProviderID and reverses convertfile: decrypt, Base64-decode, then UTF-8
        /// decode back to characters. Database errors here are not caught, so they reach the caller
        /// unwrapped and unlogged.
        /// </summary>
        public PriraVik.BusinessObjects.ProviderSource Get(int ID)
        {
            Exception error = null;
            PriraVik.BusinessObjects.ProviderSource retval = null;
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(Connection))
            {
                var one = SQLContext.ProviderSources.Where(a => a.ProviderID == ID);
                var x = one.ToList();
                // Zero rows fall through to the exception below, as would more than one.
                if (x.Count == 1)
                {
                    var item = new PriraVik.BusinessObjects.ProviderSource();
                    item.DatabaseID = x[0].ProviderID;
                    item.UserID = x[0].UserID;
                    item.GroupID = x[0].GroupID;
                    item.Name = x[0].Name;                  
                    item.ProviderType = x[0].DataSourceType;
                    item.UniqueProviderID = x[0].UniqueProviderGUID;
                    // If decryption or decoding throws, the failure is dropped and the item is
                    // still returned with XML left unset.
                    try
                    {
                        var encr = new DataHelper.Encryption();
                        var fileData = encr.Decrypt(x[0].EncryptedDataSource);
                        byte[] b = Convert.FromBase64String(fileData);
                        item.XML = Encoding.UTF8.GetChars(b);
                    }
                    catch (Exception)
                    { }
                    retval = item;
                }
                else
                {
                    // This error is thrown without being logged, unlike the errors in the other
                    // methods.
                    error = new Exception("A unique item was not returned from the database.");
                }
            }
            if (error != null)
                throw error;
            return retval;
        }


        /// <summary>
        /// Publishes a DatabaseUpdateEvent whose payload carries the entity, its ProviderID and the
        /// name "DATASOURCE_PROVIDER". Any exception is swallowed, so a failed publish never
        /// affects the database work that triggered it.
        /// </summary>
        void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_EventAggregator == null)
                    return;


                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                // The cast requires the data-layer ProviderSource entity, not the business object;
                // passing anything else throws and is swallowed.
                payload.DatabaseID = ((ProviderSource)item).ProviderID;
                payload.DatabaseName = "DATASOURCE_PROVIDER";
                payload.Item = item;
                // BeginInvoke queues the publish on the UI thread and returns at once, so
                // subscribers run later. Outside a WPF application Application.Current is null,
                // and the resulting exception is caught, so no event is raised.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<Client.Infrastructure.Events.DatabaseUpdateEvent>().Publish(payload);
                })); ;
            }
            catch (Exception)
            { }

        }
        /// <summary>
        /// Overwrites the stored row matching source.DatabaseID. Single throws when no row or more
        /// than one row matches, and that error is wrapped, logged and rethrown.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.ProviderSource source)
        {
            Exception error = null;
            using (ProviderSourceEntities SQLContext = new ProviderSourceEntities(Connection))
            {
                try
                {
                    var export = SQLContext.ProviderSources.Single(k => k.ProviderID == source.DatabaseID);
                    export.UserID = source.UserID;
                    export.GroupID = source.GroupID;
                    export.Name = source.Name;                   
                    // InsertDate is reset to the current local time on every update, so it records
                    // the last write rather than the creation.
                    export.InsertDate = DateTime.Now;
                    export.DataSourceType = source.ProviderType;
                    // UniqueProviderGUID is not assigned here, so an update keeps the stored
                    // value.
                    export.EncryptedDataSource = convertfile(source.XML);
                    
                    SQLContext.SaveChanges();
                    LogItem("Data source  `" + export.ProviderID.ToString() + "` Updated.");
                    FireDatabaseEvent(export, DatabaseAction.Update);
                }
                catch (Exception cee)
                {
                    error = new Exception("Error updating source: " + cee.Message, cee);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null)
                throw error;
        }


        /// <summary>
        /// Delegates to the parameterless Delete, so the user, group and type arguments do not
        /// narrow which rows are removed.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
           this.Delete();
        }

        public void Import(object a, int? user, int? group)
        {
            // A null argument throws; a non-null one returns without any database call.
            if (a==null)
            {
                throw new Exception("cannot null object into the data store");
            }
        }
    }
}
