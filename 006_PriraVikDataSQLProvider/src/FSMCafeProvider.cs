using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Class FSMCafeProvider.
    /// </summary>
    /// <seealso cref="PriraVik.Client.Infrastructure.DataProviders.IFSMCafeProvider" />
    /// <seealso cref="PriraVik.Client.Infrastructure.DataProviders.IImportableProvider" />
    public class FSMCafeProvider : IFSMCafeProvider, IImportableProvider
    {
        /// <summary>
        /// The connection string
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// The provider
        /// </summary>
        private string _provider;
        /// <summary>
        /// The logger
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// The eventaggregator
        /// </summary>
        private IEventAggregator _eventaggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="FSMCafeProvider"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="eventaggregator">The eventaggregator.</param>
        public FSMCafeProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection con = new DatabaseConnection();
            con.Load();
            _eventaggregator = eventaggregator;
            _connectionString = con.ConnectionString;
            _provider = con.Provider;
            _logger = logger;
        }
        /// <summary>
        /// FireDatabaseEvent send an event to anyone monitoring the database for insert, update, and delete events
        /// </summary>
        /// <param name="item">The item being modified</param>
        /// <param name="action">The type of modification to the item</param>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;

                // DatabaseName "FSM_Cafe" is the key listeners use to tell this store's changes
                // apart from others.
                var pl = new DatabaseUpdatePayload()
                {
                    Action = action,
                    DatabaseName = "FSM_Cafe",
                    Item = item
                };

                // Publishing is queued on the WPF dispatcher so subscribers run on the UI thread;
                // it runs after this method returns, and any exception, including a missing
                // Application.Current, is swallowed so a data change never fails because of
                // notification.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(pl);
                }));

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <exception cref="System.Exception">Error deleting FSM Cafe:  + l.Message.ToString()</exception>
        public void Delete(int id)
        {
            Exception error = null;
            using (var db = new FSMCafeEntities(Connection))
            {
                try
                {
                    // Zero or one row matches the key; an unknown id deletes nothing and raises no
                    // error.
                    var items = db.FSMCafes.Where(k => k.ID == id);

                    foreach (var i in items)
                    {
                        db.FSMCafes.Remove(i);
                        // The log entry and event are issued before SaveChanges, so if saving
                        // fails, listeners have already been told of a delete that did not happen.
                        LogItem("FSM Cafe item `" + i.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(i, DatabaseAction.Delete);
                    }

                    db.SaveChanges();
                }
                catch (Exception l)
                {
                    // The exception is captured and rethrown only after the context is disposed,
                    // wrapping the original as InnerException.
                    error = new Exception("Error deleting FSM Cafe: " + l.Message.ToString(), l);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }

            }
            if (error != null) throw error;
        }
        /// <summary>
        /// Deletes the records for the specified parameters
        /// </summary>
        /// <param name="User">If populated then a specific user item should be deleted</param>
        /// <param name="Group">If populated then a specific group item should be deleted</param>
        /// <param name="Global">if set to <c>true</c> [global].</param>
        public void Delete(int? User, int? Group, bool Global)
        {
            // IDs are collected first and the context closed, so each row is then removed through
            // Delete(int) with its own context, log entry and event.
            List<int> ItemstoDelete = new List<int>();

            using (var db = new FSMCafeEntities(Connection))
            {
                if (User.HasValue)
                {
                    // User scope means UserID set and GroupID null; rows carrying both are never
                    // matched by any branch here.
                    var items = db.FSMCafes.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var i in items.ToList())
                        {
                            ItemstoDelete.Add(i);
                        }
                    }
                }
                if (Group.HasValue)
                {
                    var items = db.FSMCafes.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var i in items.ToList())
                        {
                            ItemstoDelete.Add(i);
                        }
                    }
                }
                if (Global)
                {
                    var items = db.FSMCafes.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var i in items.ToList())
                        {
                            ItemstoDelete.Add(i);
                        }
                    }
                }
            }

            // A failure on one row is ignored so the rest of the purge still runs; Delete(int) has
            // already logged it.
            foreach (var i in ItemstoDelete)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>FSMSServer.</returns>
        public BusinessObjects.FSMSServer Get(int id)
        {
            BusinessObjects.FSMSServer returnItem = null;

            PriraVikShipManagerCafeAddress item;

            using (var db = new FSMCafeEntities(Connection))
            {
                // Single throws if the id does not exist; that exception is not wrapped or logged.
                item = db.FSMCafes.Single(k => k.ID == id);

                returnItem = this.FormatItem(item, item.UserID, item.GroupID);
            }

            return returnItem;

        }

        /// <summary>
        /// Gets all items for the specified danager
        /// </summary>
        /// <param name="User">The user id.  If null will ignore user processing</param>
        /// <param name="Groups">The list of group items.  If null will ignore group filtering</param>
        /// <param name="returnGlobals">if set to <c>true</c> then allow global items.</param>
        /// <returns>List&lt;FSMSServer&gt;.</returns>
        public List<BusinessObjects.FSMSServer> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<BusinessObjects.FSMSServer> retItems = new List<BusinessObjects.FSMSServer>();

            using (var db = new FSMCafeEntities(Connection))
            {
                //Get any global data items
                if (returnGlobals)
                {
                    // Items are gathered in the order globals, user, groups; the DatabaseID check
                    // skips any row already added, and the result is sorted by name at the end.
                    var items = db.FSMCafes.Where(a => a.UserID == null && a.GroupID == null);

                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (retItems.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                retItems.Add(FormatItem(item));
                            }
                        }
                    }
                }
                //Get any user data items
                if (User.HasValue && User.Value > -1)
                {
                    var items = db.FSMCafes.Where(a => a.UserID == User.Value && a.GroupID == null);

                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (retItems.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                retItems.Add(FormatItem(item));
                            }
                        }
                    }
                }
                //Get any group data items
                if (Groups != null && Groups.Count > 0)
                {
                    // The Groups list is turned into a SQL IN clause by Entity Framework, so a
                    // very long list makes a long query.
                    var items = db.FSMCafes.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));

                    foreach (var item in items)
                    {
                        if (retItems.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            retItems.Add(FormatItem(item));
                        }
                    }
                }
            }

            return retItems.OrderBy(k => k.Name).ToList();
        }
        /// <summary>
        /// Formats the item.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="user">The user.</param>
        /// <param name="group">The group.</param>
        /// <returns>FSMSServer.</returns>
        private BusinessObjects.FSMSServer FormatItem(PriraVikShipManagerCafeAddress s, int? user = null, int? group = null)
        {
            // The returned GroupID comes from the parameter when given, otherwise from the row's
            // stored value.
            BusinessObjects.FSMSServer retItem = new BusinessObjects.FSMSServer();

            retItem.Address = s.Address;
            retItem.DatabaseID = s.ID;
            retItem.GroupID = group ?? s.GroupID;
            retItem.Name = s.Name;
            retItem.Port = s.Port;
            retItem.UserID = s.UserID;


            return retItem;
        }
        /// <summary>
        /// Inserts the specified address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="user">The user id</param>
        /// <param name="group">The group id</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.Exception">
        /// FSMS Server is not populated correctly
        /// or
        /// An item with ID  + address.Name +  already exists in the database.  Please resubmit with a different Name.
        /// or
        /// Error adding FSM Cafe.
        /// </exception>
        public int Insert(BusinessObjects.FSMSServer address, int? user, int? group)
        {
            Exception error = null;
            int? ItemID = null;

            // Validate must return an empty string, not null, when the item is valid; otherwise
            // Length throws here.
            string message = address.Validate();
            if (message.Length > 0)
            {
                string em = "FSMS Server is not populated correctly\n" + message;
                LogItem(em, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(em);
            }


            using (var db = new FSMCafeEntities(Connection))
            {
                // Names must be unique across every scope, not only within the caller's user or
                // group; for example a global "Main" blocks a user from adding another "Main".
                if (db.FSMCafes.Count(k => k.Name == address.Name) > 0)
                {
                    var msg = "An item with ID " + address.Name + " already exists in the database.  Please resubmit with a different Name.";
                    error = new Exception(msg);
                }
                else
                {
                    try
                    {
                        var item = new PriraVikShipManagerCafeAddress();
                        item.Address = address.Address;
                        item.GroupID = group;
                        item.Name = address.Name;
                        item.UserID = user;
                        item.Port = address.Port;

                        db.FSMCafes.Add(item);
                        db.SaveChanges();

                        // Fired only after SaveChanges, so the item carries its database-generated
                        // ID.
                        FireDatabaseEvent(item, DatabaseAction.Insert);

                        LogItem("FSM Cafe `" + item.ID.ToString() + "` Added.");
                        ItemID = item.ID;
                    }
                    catch (Exception p)
                    {
                        error = new Exception("Error adding FSM Cafe.\n" + p.Message.ToString(), p);
                        LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
            }

            if (error == null) return ItemID.Value; else throw error;
        }

        /// <summary>
        /// Updates the specified address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <exception cref="System.Exception">
        /// FSM Cafe is not populated correctly
        /// or
        /// Error updating FSM Cafe.
        /// </exception>
        public void Update(BusinessObjects.FSMSServer address)
        {
            Exception error = null;
            int? ItemID = null;

            string message = address.Validate();
            if (message.Length > 0)
            {
                string em = "FSM Cafe is not populated correctly\n" + message;
                LogItem(em, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(em);
            }

            using (var db = new FSMCafeEntities(Connection))
            {
                try
                {
                    // Only address, name and port are changed; user and group scope stay as
                    // stored. A missing DatabaseID throws from Single and is reported as an update
                    // error.
                    var item = db.FSMCafes.Single(k => k.ID == address.DatabaseID);
                    item.Address = address.Address;
                    item.Name = address.Name;
                    item.Port = address.Port;

                    db.SaveChanges();

                    LogItem("FSM Cafe `" + item.ID.ToString() + "` Updated.");
                    ItemID = item.ID;
                    FireDatabaseEvent(item, DatabaseAction.Update);
                }
                catch (Exception p)
                {
                    error = new Exception("Error updating FSM Cafe.\n" + p.Message.ToString(), p);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (error != null) throw error;
        }
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public DbConnection Connection
        {
            // A new, unopened connection is created on each access; the context that receives it
            // owns and disposes it.
            get
            {
                var factory = DbProviderFactories.GetFactory(_provider);

                DbConnection returnItem;
                returnItem = factory.CreateConnection();

                returnItem.ConnectionString = _connectionString;

                return returnItem;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the logging is enabled.
        /// </summary>
        /// <value>If true then some of the functions will log their process with events to a secondary database.</value>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;

                return _logger.LoggingEnabled();

            }
        }
        /// <summary>
        /// Logs the item to the logger
        /// </summary>
        /// <param name="message">The message that is to be inserted</param>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Purges the source.
        /// </summary>
        /// <param name="user">The user id</param>
        /// <param name="group">The group id</param>
        /// <param name="AdditionalDataSourceType">Any additional type information</param>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // Negative ids mean "no scope"; with neither a user nor a group, only global items are
            // purged, and with either present, globals are kept.
            if (user.HasValue && user.Value < 0)
                user = null;

            if (group.HasValue && group.Value < 0)
                group = null;

            bool DeleteGlobals = false;
            if (!user.HasValue && !group.HasValue)
                DeleteGlobals = true;

            Delete(user, group, DeleteGlobals);
        }

        /// <summary>
        /// Imports the specified object.
        /// </summary>
        /// <param name="a">The object to be imported to the datasource</param>
        /// <param name="user">The user id</param>
        /// <param name="group">The group id</param>
        /// <exception cref="System.Exception">Wrong type</exception>
        public void Import(object a, int ? user, int ? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            // Only FSMSServer objects are accepted; Insert applies the same validation and
            // duplicate-name rule as a direct insert.
            if (a is BusinessObjects.FSMSServer)
            {
                BusinessObjects.FSMSServer asF = (BusinessObjects.FSMSServer)a;

                Insert(asF,user,group);
            }
            else
            {
                this.LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.FSMSServer", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.FSMSServer");
            }
        }
    }
}
