/*
 * Stores, reads and deletes FSMS server records in a SQL database through an Entity Framework
 * context, converting between the database entity and the business object. Every public method
 * opens its own short-lived context on a new connection from Connection, which uses the provider
 * name and connection string loaded once in the constructor. Insert and Update validate and fill
 * defaults first, then save, log, and queue a DatabaseUpdateEvent on the UI dispatcher. Import
 * sets a shared flag around its Insert so that no event is published. Network passwords are
 * encrypted on write with a salt rebuilt from a random index stored in the row, and FormatItem
 * uses that index again to decrypt them on read.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Security;
using System.Windows;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Implements both the provider interface used for normal editing and the importable interface
    /// used for bulk purge and import; the two paths share Insert and Delete.
    /// </summary>
    public class FSMSServerProvider : IFSMSServerProvider, IImportableProvider
    {
        #region private fields

        private string _connectionString;
        private string _provider;
        /// <summary>
        /// True only while Import is inside its Insert call; FireDatabaseEvent checks it to stay
        /// silent for imported rows.
        /// </summary>
        private bool _Import;
        /// <summary>
        /// Passed to both RandomIndex and CreateNewSalt on write and again on read, so the same
        /// salt can be rebuilt from the stored index; changing it would stop existing passwords
        /// from decrypting.
        /// </summary>
        private int _EncryptLength = 50;
        private IUnityContainer _Container;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;

        #endregion private fields

        #region Constructor

        /// <summary>
        /// Connection settings are read once here, so a change to the saved settings is not seen by
        /// an instance that already exists.
        /// </summary>
        public FSMSServerProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer container)
        {
            var settings = new DatabaseConnection();
            settings.Load();
            _eventaggregator = eventaggregator;
            _Container = container;

            _connectionString = settings.ConnectionString;
            _provider = settings.Provider;
            _logger = logger;
        }

        #endregion Constructor

        #region Private Methods

        private string ValidateFieldLength(ref PriraVik.BusinessObjects.FSMSServer s)
        {
            string message = "";
            if (s.Address == null) s.Address = "127.0.0.1";
            if (s.Name == null) s.Name = s.Address;
            if (s.Port < 1) s.Port = 2000;

            if (s.Name.Length > 50) message += "Server Name cannot be more than 49 characters\n";
            if (s.Address.Length < 1 || s.Address.Length > 120) message += "Server address cannot be more than 120 characters\n";

            return message;
        }

        /// <summary>
        /// Returns without publishing when there is no aggregator or an import is running.
        /// Publishing is queued with BeginInvoke, so subscribers run later on the UI thread after
        /// the save has returned. Any exception is swallowed, including the one raised when
        /// Application.Current is null, so a failed publish never fails the database write.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                // Import sets the flag only while its insert runs.
                if (_Import) return;
                var eve = new DatabaseUpdatePayload();
                eve.Action = action;
                eve.DatabaseName = "FSMS_SERVER";
                eve.Item = item;

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(eve);
                }));
            }
            catch (Exception) { }
        }

        #endregion Private Methods

        #region IFSMSServerProvider Functions

        /// <summary>
        /// Removes every row with the given ID and saves them together in one SaveChanges. Errors
        /// are wrapped and logged with event id 2, and the exception is rethrown only after the
        /// context has been disposed.
        /// </summary>
        public void Delete(int id)
        {
            Exception e = null;
            List<FSMSServer> deleted = new List<FSMSServer>();

            using (var db = new FSMServerEntities(Connection))
            {
                try
                {
                    var dList = db.FSMSServers.Where(k => k.ID == id);
                    foreach (var item in dList)
                    {
                        db.FSMSServers.Remove(item);
                        LogItem("FSMS Server item `" + item.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information);
                        deleted.Add(item);
                    }
                    db.SaveChanges();
                    if (deleted.Count > 0)
                    {
                        // Only the first removed entity is sent with the Purge event; when no row
                        // matched, no event is raised.
                        FireDatabaseEvent(deleted[0], DatabaseAction.Purge);
                    }
                }
                catch (Exception ex)
                {
                    e = new Exception("Error deleting FSMS Server: " + ex.Message.ToString(), ex);
                    LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (e != null) throw e;
        }

        /// <summary>
        /// Each scope selects one kind of row: User picks rows owned by that user with no group,
        /// Group picks group rows with no user, and Global picks rows with neither. The scopes
        /// combine as a union. For example, User=5, Group=null, Global=true removes user 5's own
        /// rows plus all global rows. Rows that have both a user and a group are never selected.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> IDs = new List<int>();

            using (var db = new FSMServerEntities(Connection))
            {
                if (User != null)
                {
                    var u = db.FSMSServers.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (u != null)
                    {
                        foreach (var id in u.ToList())
                        {
                            IDs.Add(id);
                        }
                    }
                }
                if (Group != null)
                {
                    var u = db.FSMSServers.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (u != null)
                    {
                        foreach (var id in u.ToList())
                        {
                            IDs.Add(id);
                        }
                    }
                }
                if (Global)
                {
                    var u = db.FSMSServers.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (u != null)
                    {
                        foreach (var id in u.ToList())
                        {
                            IDs.Add(id);
                        }
                    }
                }
            }
            // The IDs are deleted after the first context is closed. Each call opens its own
            // context, saves, and raises its own Purge event, and a failure on one ID is ignored
            // so the remaining IDs are still deleted.
            foreach (int id in IDs)
            {
                try { this.Delete(id); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has the ID. The entity's own UserID and
        /// GroupID are passed on, so this result carries GroupID, unlike results from the list
        /// overload.
        /// </summary>
        public PriraVik.BusinessObjects.FSMSServer Get(int id)
        {
            PriraVik.BusinessObjects.FSMSServer s;

            using (var db = new FSMServerEntities(Connection))
            {
                var item = db.FSMSServers.Single(k => k.ID == id);
                s = FormatItem(item, item.UserID, item.GroupID);
            }
            return s;
        }

        /// <summary>
        /// Gathers global rows, then the user's rows (when User is 0 or more), then rows of the
        /// listed groups, and returns them sorted by Name. Example: User=5, Groups=[2,3],
        /// returnGlobals=true returns rows with no user and no group, rows with UserID 5 and no
        /// group, and rows with no user and GroupID 2 or 3. FormatItem is called without a group
        /// here, so GroupID is null on every item returned.
        /// </summary>
        public List<PriraVik.BusinessObjects.FSMSServer> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<PriraVik.BusinessObjects.FSMSServer> al = new List<PriraVik.BusinessObjects.FSMSServer>();

            IQueryable<FSMSServer> x, y, z;

            using (var db = new FSMServerEntities(Connection))
            {
                if (returnGlobals)
                {
                    x = db.FSMSServers.Where(a => a.UserID == null && a.GroupID == null);
                    if (x != null)
                    {
                        foreach (var item in x.ToList())
                        {
                            // Skips a row whose DatabaseID is already in the result; this is a
                            // linear scan of the list for each row.
                            if (al.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                al.Add(FormatItem(item));
                            }
                        }
                    }
                }

                if (User != null && User.Value > -1)
                {
                    y = db.FSMSServers.Where(a => a.UserID == User.Value && a.GroupID == null);
                    if (y != null)
                    {
                        foreach (var item in y.ToList())
                        {
                            if (al.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                al.Add(FormatItem(item));
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Groups.Contains is translated into a SQL IN list. The query is enumerated
                    // while the context is still open.
                    z = db.FSMSServers.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    foreach (var item in z)
                    {
                        if (al.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            al.Add(FormatItem(item));
                        }
                    }
                }
            }
            return al.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Copies the plain fields and fills the network defaults. The timeout is 10 seconds unless
        /// a stored value above 0 exists. The polling interval is 60 seconds unless the stored
        /// value is above 2 (a stored 2 gives 60, a stored 3 gives 3). The password stays null
        /// unless the row is marked encrypted and decrypts to non-empty text.
        /// </summary>
        private PriraVik.BusinessObjects.FSMSServer FormatItem(FSMSServer s, int? user = null, int? group = null)
        {
            PriraVik.BusinessObjects.FSMSServer a = new PriraVik.BusinessObjects.FSMSServer();
            a.Address = s.Address;
            a.DatabaseID = s.ID;
            a.GroupID = group;
            a.Name = s.Name;
            a.Port = s.Port;
            a.UserID = s.UserID;
            if (s.ServerTimeOut.HasValue && s.ServerTimeOut.Value > 0) a.TimeOutInSeconds = s.ServerTimeOut.Value;
            else a.TimeOutInSeconds = 10;
            a.NetworkFolders = new FSMSNetwork();
            a.NetworkFolders.PollingType = (FSMSNetworkConnectionType)Enum.ToObject(typeof(FSMSNetworkConnectionType), 0);
            a.NetworkFolders.SecondsBetweenNetworkPolling = 60;
            a.NetworkFolders.UserPassword = null;
            a.NetworkFolders.UserName = "";
            if (s.UserName != null && s.UserName.Trim() != "") a.NetworkFolders.UserName = s.UserName;
            try
            {
                if (s.EncryptedNetworkConnection)
                {
                    // A null InjectionIndex throws here; so does a failed decrypt. The catch below
                    // absorbs either one, and the password is left null.
                    int index = s.InjectionIndex.Value;
                    string salt = DBEncryptionHelper.CreateNewSalt(index, _EncryptLength);
                    var ns = _Container.Resolve<INetworkPaths>();
                    string un = DBEncryptionHelper.Decrypt(s.UserPassword, salt);
                    if (un.Length > 0)
                        a.NetworkFolders.UserPassword = ns.GetSecureString(un);
                    else a.NetworkFolders.UserPassword = null;
                }
            }
            catch (Exception) { }
            try
            {
                // Enum.ToObject does not check that the stored number is a defined member, so an
                // unknown value comes through as an unnamed enum value.
                a.NetworkFolders.PollingType = (FSMSNetworkConnectionType)Enum.ToObject(typeof(FSMSNetworkConnectionType), s.NetworkPollingType);
            }
            catch (Exception)
            {
            }
            if (s.NetworkPollingInterval > 2) a.NetworkFolders.SecondsBetweenNetworkPolling = s.NetworkPollingInterval;
            return a;
        }

        /// <summary>
        /// Both validation checks throw before the database is touched. Name uniqueness is checked
        /// against every row, whatever its user or group. On success it returns the ID that
        /// SaveChanges assigned; on failure the exception is thrown after the context is disposed.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.FSMSServer address, int? user, int? group)
        {
            Exception ie = null;
            int? id = null;
            // validate the address object

            string m = address.Validate();
            string l = ValidateFieldLength(ref address);

            if (m.Length > 0)
            {
                string error = "FSMS Server is not populated correctly\n" + m;
                LogItem(error, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(error);
            }

            if (l.Length > 0)
            {
                string error = "FSMS Server is not populated correctly\n" + l;
                LogItem(error, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(error);
            }

            using (var db = new FSMServerEntities(Connection))
            {
                // The name comparison runs in SQL, so the database collation decides whether case
                // matters.
                if (db.FSMSServers.Count(k => k.Name == address.Name) > 0)
                {
                    string message = "An item with ID " + address.Name + " already exists in the database.  Please resubmit with a different Name.";
                    ie = new Exception(message);
                }
                else
                {
                    try
                    {
                        FSMSServer s = new FSMSServer();

                        s.Address = address.Address;
                        s.GroupID = group;
                        s.Name = address.Name;
                        s.UserID = user;
                        s.Port = address.Port;
                        s.ServerTimeOut = address.TimeOutInSeconds;

                        // With no network settings, the credentials are stored empty with index
                        // -1, and the polling interval ends up as 600 because the later assignment
                        // replaces the 0.
                        if (address.NetworkFolders == null)
                        {
                            s.UserPassword = "";
                            s.UserName = "";
                            s.NetworkPollingInterval = 0;
                            s.InjectionIndex = -1;
                            s.NetworkPollingInterval = 600;
                        }
                        else
                        {
                            // Credentials are kept only for Intermittent polling; every other type
                            // stores an empty user name, an empty password and index -1.
                            if (address.NetworkFolders.PollingType == FSMSNetworkConnectionType.Intermittent)
                            {
                                s.UserName = address.NetworkFolders.UserName;
                                if (address.NetworkFolders.UserPassword != null)
                                {
                                    // The random index is saved in the row so FormatItem can
                                    // recreate the same salt. The SecureString is turned into
                                    // plain text only so it can be encrypted.
                                    s.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                                    string encryptSalt = DBEncryptionHelper.CreateNewSalt(s.InjectionIndex.Value, _EncryptLength);
                                    var dcNetworks = _Container.Resolve<INetworkPaths>();
                                    string un = dcNetworks.GetUnsecureString(address.NetworkFolders.UserPassword);
                                    s.UserPassword = DBEncryptionHelper.Encrypt(un, encryptSalt);
                                }
                                else
                                {
                                    s.InjectionIndex = -1;
                                    s.UserPassword = "";
                                }
                            }
                            else
                            {
                                s.UserName = "";
                                s.InjectionIndex = -1;
                                s.UserPassword = "";
                            }
                            s.NetworkPollingInterval = address.NetworkFolders.SecondsBetweenNetworkPolling;
                            s.NetworkPollingType = (int)address.NetworkFolders.PollingType;
                        }
                        db.FSMSServers.Add(s);

                        db.SaveChanges();
                        // s.ID is filled in by SaveChanges, so it is read only after the save.
                        LogItem("FSMS Server `" + s.ID.ToString() + "` Added.", Priority.Medium, TraceEventType.Information);
                        id = s.ID;
                        // The event carries the database entity, not the business object that was
                        // passed in.
                        FireDatabaseEvent(s, DatabaseAction.Insert);
                    }
                    catch (Exception e)
                    {
                        ie = new Exception("Error adding FSMS Server.\n" + e.Message.ToString(), e);
                        LogItem(ie.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
            }
            if (ie != null) throw ie;
            return id.Value;
        }

        /// <summary>
        /// Runs the same validation as Insert, then loads the row by DatabaseID with Single, which
        /// throws inside the try when no row matches. UserID and GroupID keep their stored values.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.FSMSServer address)
        {
            Exception ie = null;
            int? id = null;

            string m = address.Validate();
            string l = ValidateFieldLength(ref address);

            if (m.Length > 0)
            {
                string error = "FSMS Server is not populated correctly\n" + m;
                LogItem(error, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(error);
            }

            if (l.Length > 0)
            {
                string error = "FSMS Server is not populated correctly\n" + l;
                LogItem(error, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(error);
            }

            using (var db = new FSMServerEntities(Connection))
            {
                try
                {
                    FSMSServer s = db.FSMSServers.Single(k => k.ID == address.DatabaseID);

                    s.Address = address.Address;
                    s.Name = address.Name;
                    s.Port = address.Port;
                    s.ServerTimeOut = address.TimeOutInSeconds;

                    // Credentials are cleared before the branches. As a result, a non-Intermittent
                    // update ends with empty credentials, and an Intermittent update without a
                    // password keeps the user name but drops any stored password.
                    s.UserName = "";
                    s.InjectionIndex = -1;
                    s.UserPassword = "";

                    if (address.NetworkFolders == null)
                    {
                        s.UserPassword = "";
                        s.UserName = "";
                        s.NetworkPollingInterval = 0;
                        s.InjectionIndex = -1;
                        s.NetworkPollingInterval = 600;
                    }
                    else
                    {
                        if (address.NetworkFolders.PollingType == FSMSNetworkConnectionType.Intermittent)
                        {
                            s.UserName = address.NetworkFolders.UserName;
                            if (address.NetworkFolders.UserPassword != null)
                            {
                                // Every save with a password picks a new random index and encrypts
                                // again with the matching salt.
                                s.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                                string encryptSalt = DBEncryptionHelper.CreateNewSalt(s.InjectionIndex.Value, _EncryptLength);
                                var dcNetworks = _Container.Resolve<INetworkPaths>();
                                string un = dcNetworks.GetUnsecureString(address.NetworkFolders.UserPassword);
                                s.UserPassword = DBEncryptionHelper.Encrypt(un, encryptSalt);
                            }
                        }
                        s.NetworkPollingInterval = address.NetworkFolders.SecondsBetweenNetworkPolling;
                        s.NetworkPollingType = (int)address.NetworkFolders.PollingType;
                    }
                    db.SaveChanges();
                    LogItem("FSMS Server `" + s.ID.ToString() + "` Updated.", Priority.Medium, TraceEventType.Information);
                    id = s.ID;
                    FireDatabaseEvent(s, DatabaseAction.Update);
                }
                catch (Exception e)
                {
                    ie = new Exception("Error updating FSMS Server.\n" + e.Message.ToString(), e);
                    LogItem(ie.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ie != null) throw ie;
        }

        #endregion IFSMSServerProvider Functions

        #region Internal Properties and Functions

        /// <summary>
        /// returns a connection to the database.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            // Each read builds a new, unopened connection from the registered provider factory.
            // GetFactory throws if the provider name is not registered.
            get
            {
                System.Data.Common.DbProviderFactory f = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                System.Data.Common.DbConnection c = f.CreateConnection();
                c.ConnectionString = _connectionString;
                return c;
            }
        }

        /// <summary>
        /// False when no logger was injected, so LogItem does nothing.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                else return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// The category is always "SQL Data Provider". Callers use event id 1 for normal actions, 2
        /// for errors and 3 for validation warnings.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        #endregion Internal Properties and Functions

        #region IImportableProvider Implementations

        /// <summary>
        /// Negative IDs are treated as absent, and the global scope is used only when both are
        /// absent. For example, user=-1 and group=4 become user=null, group=4, global=false, which
        /// deletes group 4's rows that have no user.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user != null && user.Value < 0) user = null;
            if (group != null && group.Value < 0) group = null;
            bool global = false;
            if (user == null && group == null) global = true;
            Delete(user, group, global);
        }

        /// <summary>
        /// Accepts only FSMSServer business objects; a null object or any other type throws, and
        /// the wrong type is also logged as an error.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is PriraVik.BusinessObjects.FSMSServer)
            {
                PriraVik.BusinessObjects.FSMSServer t = (PriraVik.BusinessObjects.FSMSServer)a;
                // Set before inserting and reset afterwards, so only this insert raises no change
                // event.
                _Import = true;
                try
                {
                    Insert(t, user, group);
                }
                finally
                {
                    // Reset in finally so that a failed Insert does not leave later change events
                    // turned off.
                    _Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.FSMSServer", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.FSMSServer");
            }
        }

        #endregion IImportableProvider Implementations
    }
}
