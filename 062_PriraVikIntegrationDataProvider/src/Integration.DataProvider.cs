/*
 * Reads and writes integration records through Entity Framework contexts, each opened on a fresh
 * connection built from the provider name and connection string that the constructor loads once.
 * Callers create, rename, hide, timestamp and list records. Listing merges global, user-owned and
 * group-owned rows of one kind (batch or integration) without duplicates, and maps each row to the
 * business Integration type through FormatItem. Deleting a record first removes its wizard events
 * and mapping rows through providers resolved from the Unity container, then the record itself.
 * Most writes catch a failure, wrap it with GetException's flattened message, log it when logging
 * is enabled, and rethrow it after the context is disposed.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace PriraVik.Integration.DataProvider
{
    public class IntegrationProvider : IIntegrationProvider, IUpdateDate
    {
        /// <summary>
        /// Provider invariant name and connection string, read once in the constructor and reused
        /// by every Connection call.
        /// </summary>
        private string _connectionString;
        private string _provider;

        private ILogger _logger;
        /// <summary>
        /// Used only by Delete(int) to resolve the event and mapping providers on each call.
        /// </summary>
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public IntegrationProvider(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;

            // Connection settings are loaded eagerly, so a failing Load surfaces when the provider
            // is constructed, not on first query.
            DatabaseConnection databaseConnection = new DatabaseConnection();
            databaseConnection.Load();
            this._connectionString = databaseConnection.ConnectionString;
            this._provider = databaseConnection.Provider;
        }

        /// <summary>
        /// Deletes the integration only when no IntegrationMappings row references it. If the count
        /// query fails, unMapped stays false and nothing is deleted. If Delete fails, the outer
        /// catch absorbs the error, so the caller gets no signal either way.
        /// </summary>
        public void DeleteIfUnlinked(int id)
        {
            try
            {

                bool unMapped = false;

                using (IntegrationSettingFileEntities db = new IntegrationSettingFileEntities(Connection))
                {
                    try
                    {
                        // Assigning an empty delegate discards Entity Framework's SQL log output
                        // for this context.
                        db.Database.Log = s => { };

                        if ((from items in db.IntegrationMappings
                             where items.IntegrationID == id
                             select items.IntegrationID).Count() < 1)
                        {
                            unMapped = true;
                        }
                        else
                        {
                            unMapped = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (unMapped)
                {
                    Delete(id);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a new, unopened DbConnection on every read, so each context below gets its own
        /// connection instead of sharing one.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                System.Data.Common.DbConnection conn = System.Data.Common.DbProviderFactories.GetFactory(_provider).CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        /// <summary>
        /// A null logger counts as disabled, which makes LogItem a no-op rather than a null
        /// dereference.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                else
                    return _logger.LoggingEnabled();
            }
        }

        public void UpdateVisibleState(int id, bool visible)
        {
            // The exception is captured and thrown only after the using block ends, so the context
            // is disposed before the caller sees the error.
            Exception throwEx = null;
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                try
                {
                    // Single throws when the ID matches zero rows or several rows. That lands in
                    // the catch and is rethrown with the flattened message.
                    Integration dbItemToUpdate = (from k in db.Integrations where k.ID == id select k).Single();
                    dbItemToUpdate.ModifyDate = DateTime.Now;
                    // Visibility is stored as the strings "Y" and "N". FormatItem reads them back.
                    if (visible)
                    {
                        dbItemToUpdate.Visible = "Y";
                    }
                    else
                    {
                        dbItemToUpdate.Visible = "N";
                    }
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    throwEx = new Exception(GetException(ex), ex);
                    LogItem(throwEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (throwEx != null)
                throw throwEx;
        }

        public int Insert(PriraVik.Integration.Business.Integration name)
        {
            Exception throwEx = null;
            // ret keeps -2 only until the new ID is read back; every failure path throws instead
            // of returning.
            int ret = -2;
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                try
                {
                    var nameUpper = name.Name.ToUpper();
                    // The duplicate check runs before anything is added. A match throws inside the
                    // try, so it is wrapped, logged and rethrown like any other failure.
                    if ((from k in db.Integrations where k.Name == nameUpper select k).Count() > 0)
                    {
                        throw new Exception("The integration name `" + name.Name + "` already exists in the database, please enter a new name.");
                    }

                    Integration newIntegration = new Integration();
                    newIntegration.GroupID = name.GroupID;
                    newIntegration.ModifyDate = DateTime.Now;
                    // The stored name is trimmed, while the duplicate check above uses the
                    // untrimmed, upper-cased input.
                    newIntegration.Name = name.Name.Trim();
                    newIntegration.UserID = name.UserID;
                    if (name.Visible)
                    {
                        newIntegration.Visible = "Y";
                    }
                    else
                    {
                        newIntegration.Visible = "N";
                    }

                    // Batch maps to "B", and both Integration and InstanceIntegration map to "I".
                    // Any other type leaves BatchOrIntegration unset.
                    switch (name.IntegrationType)
                    {
                        case IntegrationTypes.Batch:
                            newIntegration.BatchOrIntegration = "B";
                            break;

                        case IntegrationTypes.Integration:
                        case IntegrationTypes.InstanceIntegration:
                            newIntegration.BatchOrIntegration = "I";
                            break;
                    }
                    Integration newItem = db.Integrations.Add(newIntegration);
                    db.SaveChanges();
                    // The generated ID is available only after SaveChanges has written the row.
                    ret = newItem.ID;
                    LogItem("Your Item `" + newIntegration.ID + "` Added.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    throwEx = new Exception(GetException(ex), ex);
                    LogItem(throwEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (throwEx != null)
                throw throwEx;
            return ret;
        }

        /// <summary>
        /// Removes dependent rows in a fixed order: wizard event sub-items, then the events, then
        /// the mappings, and only then the integration row. Only the final step is wrapped and
        /// logged; failures in the provider calls propagate unwrapped, and the rows already removed
        /// stay removed.
        /// </summary>
        public void Delete(int ID)
        {
            Exception throwEx = null;

            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider ievp = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>();
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider ieysp = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();
            PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider imp = _Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider>();

            #region ClearIntWizardEvents

            var events = ievp.LoadIntegrationEvents(ID);
            foreach (PriraVik.Client.Infrastructure.IntegrationWizard.WizardEvent ev in events)
            {
                // Sub-items of each event are deleted before the event itself. DatabaseID.Value
                // throws if an event has no database ID.
                ieysp.DeleteEvent(ev.DatabaseID.Value);
                ievp.Delete(ev.DatabaseID.Value);
            }

            #endregion ClearIntWizardEvents

            #region ClearIntegrationMappingsItems

            var mappings = imp.GetMappings(ID);
            foreach (var map in mappings)
            {
                imp.Delete(map.DatabaseID.Value);
            }

            #endregion ClearIntegrationMappingsItems

            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                db.Database.Log = s => { };
                try
                {
                    // At most one row is expected per ID. If none matches, SaveChanges runs with
                    // nothing to remove and no error.
                    var itemsToDelete = from k in db.Integrations where k.ID == ID select k;
                    foreach (Integration item in itemsToDelete)
                    {
                        db.Integrations.Remove(item);
                        LogItem("Delete Integraton Item `" + ID + "` deleted.", Priority.Low, TraceEventType.Information, 1);
                    }
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    throwEx = new Exception(GetException(ex), ex);
                    LogItem(throwEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (throwEx != null)
                throw throwEx;
        }

        /// <summary>
        /// Flattens the exception chain into one string, recursing through InnerException. Example:
        /// an outer "A" with inner "B" gives newline, "Error: A", newline, newline, "Error: B",
        /// newline.
        /// </summary>
        public static string GetException(Exception ex)
        {
            string retValue = "";
            retValue = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;
            if (ex.InnerException != null)
            {
                retValue += GetException(ex.InnerException);
            }
            return retValue;
        }

        /// <summary>
        /// Every entry is tagged with the "Link Data Provider" category. Callers pass High/Error/2
        /// for failures and Low/Information/1 for routine events.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Link Data Provider", p, id, e);
            }
        }

        public void DeleteIntegrationItems(int id)
        {
        }

        /// <summary>
        /// Removes every integration. The IDs are read into a list and the context is closed before
        /// any deletion, so each Delete(id) opens its own context. A failure on one ID is skipped
        /// so the rest still run.
        /// </summary>
        public void Delete()
        {
            List<int> idsToDelete = new List<int>();
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                idsToDelete = (from k in db.Integrations select k.ID).ToList();
            }

            foreach (int id in idsToDelete)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception)
                {
                }
            }
        }

        public List<PriraVik.Integration.Business.Integration> Get()
        {
            List<PriraVik.Integration.Business.Integration> retval = new List<PriraVik.Integration.Business.Integration>();
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                // Maps every row regardless of visibility or type.
                var query = from k in db.Integrations select k;
                foreach (var item in query)
                {
                    retval.Add(FormatItem(item, item.UserID, item.GroupID));
                }
            }
            return retval;
        }

        public PriraVik.Integration.Business.Integration Get(int ID)
        {
            Exception throwEx = null;
            PriraVik.Integration.Business.Integration retval = null;
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                // The result is materialized so its count can be checked. Zero or several matches
                // produce an exception, and no log entry is written.
                var query = (from k in db.Integrations where k.ID == ID select k).ToList();
                if (query.Count == 1)
                {
                    retval = FormatItem(query[0], query[0].UserID, query[0].GroupID);
                }
                else
                {
                    throwEx = new Exception("A unique item was not returned from the database.");
                }
            }
            if (throwEx != null)
                throw throwEx;
            return retval;
        }

        public bool NameExists(string s)
        {
            bool retval = false;
            // Trimming and upper-casing the input and upper-casing stored names makes the match
            // case-insensitive: " abc " matches a stored "ABC".
            s = s.Trim().ToUpper();
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                if ((from k in db.Integrations where k.Name.ToUpper() == s select k).ToList().Count > 0)
                {
                    retval = true;
                }
                else
                {
                    retval = false;
                }
            }
            return retval;
        }

        public void UpdateDate(int id)
        {
            Exception throwEx = null;
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                try
                {
                    Integration dbItemToUpdate = (from k in db.Integrations where k.ID == id select k).Single();
                    dbItemToUpdate.ModifyDate = DateTime.Now;
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    throwEx = new Exception(GetException(ex), ex);
                    LogItem(throwEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (throwEx != null)
                throw throwEx;
        }

        public void Update(PriraVik.Integration.Business.Integration itemToUpdate)
        {
            Exception throwEx = null;
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                try
                {
                    // The row is matched on the business object's DatabaseID. A missing or
                    // repeated ID makes Single throw, and the error is wrapped and rethrown.
                    Integration dbItemToUpdate = (from k in db.Integrations where k.ID == itemToUpdate.DatabaseID select k).Single();
                    dbItemToUpdate.GroupID = itemToUpdate.GroupID;
                    dbItemToUpdate.UserID = itemToUpdate.UserID;
                    dbItemToUpdate.ModifyDate = DateTime.Now;
                    dbItemToUpdate.Name = itemToUpdate.Name.Trim();
                    dbItemToUpdate.UserID = itemToUpdate.UserID;

                    if (itemToUpdate.Visible)
                    {
                        dbItemToUpdate.Visible = "Y";
                    }
                    else
                    {
                        dbItemToUpdate.Visible = "N";
                    }

                    switch (itemToUpdate.IntegrationType)
                    {
                        case IntegrationTypes.Batch:
                            dbItemToUpdate.BatchOrIntegration = "B";
                            break;

                        case IntegrationTypes.Integration:
                        case IntegrationTypes.InstanceIntegration:
                            dbItemToUpdate.BatchOrIntegration = "I";
                            break;
                    }
                    db.SaveChanges();

                    LogItem("Integration Item  `" + dbItemToUpdate.ID + "` Updated.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    throwEx = new Exception(GetException(ex), ex);
                    LogItem(throwEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (throwEx != null)
                throw throwEx;
        }

        public List<PriraVik.Integration.Business.Integration> Get(int? User, List<int> Groups, bool returnGlobals, IntegrationTypes t)
        {
            // Default overload: inactive is false, so only visible items are returned.
            return Get(User, Groups, returnGlobals, t, false);
        }

        /// <summary>
        /// Collects items of one kind from up to three sources, in order: global rows, rows owned
        /// by User, and rows whose GroupID is in Groups. Each row is added once, by the first pass
        /// that finds it. For example, a row owned by user 5 that also belongs to a group in Groups
        /// is included only from the user pass.
        /// </summary>
        public List<PriraVik.Integration.Business.Integration> Get(int? User, List<int> Groups, bool returnGlobals, IntegrationTypes t, bool inactive)
        {
            // Any type other than Batch, including InstanceIntegration, searches for "I" rows.
            string SearchString = "I";
            if (t == IntegrationTypes.Batch)
            {
                SearchString = "B";
            }
            List<PriraVik.Integration.Business.Integration> retVal = new List<PriraVik.Integration.Business.Integration>();
            using (IntegrationEntities db = new IntegrationEntities(Connection))
            {
                #region Globals

                if (returnGlobals)
                {
                    // A global row has neither a user nor a group owner.
                    var globalItems = (from k in db.Integrations
                                       where k.UserID == null
                                       && k.GroupID == null
                                       && k.BatchOrIntegration == SearchString
                                       select k);
                    if (globalItems != null)
                    {
                        var list = globalItems.ToList();
                        foreach (var item in list)
                        {
                            // This linear scan of retVal removes duplicates by database ID across
                            // the three passes.
                            if (retVal.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                retVal.Add(FormatItem(item, null, null));
                            }
                        }
                    }
                }

                #endregion Globals

                #region Owned by User

                // A user ID of 0 or more is searched. Null or a negative value such as -1 skips
                // this pass.
                if (User.HasValue && User.Value > -1)
                {
                    var userItems = (from k in db.Integrations
                                     where k.BatchOrIntegration == SearchString
                                     && k.UserID == User
                                     select k).ToList();
                    foreach (var item in userItems)
                    {
                        if (retVal.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            retVal.Add(FormatItem(item, User, null));
                        }
                    }
                }

                #endregion Owned by User

                #region Owned by Group

                if (Groups != null && Groups.Count > 0)
                {
                    var groupItems = (from k in db.Integrations
                                      where k.BatchOrIntegration == SearchString
                                      && k.GroupID.HasValue && Groups.Contains(k.GroupID.Value)
                                      select k);
                    foreach (var item in groupItems)
                    {
                        if (retVal.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            retVal.Add(FormatItem(item, null, item.GroupID));
                        }
                    }
                }

                #endregion Owned by Group
            }

            // 1st return all items, including the inactive ones
            if (inactive)
                return (from k in retVal orderby k.Name select k).ToList();

            // 2nd return the active items
            return (from k in retVal where k.Visible == true select k).ToList();
        }

        /// <summary>
        /// Maps an entity to the business type and returns null for a null entity. Only ID,
        /// ModifyDate, Name, type and visibility are copied.
        /// </summary>
        private PriraVik.Integration.Business.Integration FormatItem(Integration a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null)
                return null;
            PriraVik.Integration.Business.Integration ret = new PriraVik.Integration.Business.Integration();
            ret.DatabaseID = a.ID;
            ret.ModifyDate = a.ModifyDate;
            ret.Name = a.Name;
            // A null type code defaults to Integration. "B" or "b" gives Batch and "I" or "i"
            // gives Integration. Any other code leaves IntegrationType as the new object holds it.
            if (a.BatchOrIntegration == null)
            {
                ret.IntegrationType = IntegrationTypes.Integration;
            }
            else
            {
                if (a.BatchOrIntegration.ToUpper() == "B")
                {
                    ret.IntegrationType = IntegrationTypes.Batch;
                }
                else
                {
                    if (a.BatchOrIntegration.ToUpper() == "I")
                    { ret.IntegrationType = IntegrationTypes.Integration; }
                }
            }

            // A missing or empty flag counts as visible, as does "Y". Every other value, including
            // lowercase "y", maps to hidden.
            if (string.IsNullOrEmpty(a.Visible) || a.Visible == "Y")
            {
                ret.Visible = true;
            }
            else
            {
                ret.Visible = false;
            }
            return ret;
        }
    }
}
