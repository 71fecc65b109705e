/*
 * Stores and reads address groups and the mapping rows that tie address-book entries to a group,
 * using an Entity Framework context built on a connection whose provider and connection string are
 * loaded once in the constructor. Each insert, update, delete and select method opens its own
 * short-lived context, catches failures from the database work and turns the outcome into a
 * DatabaseMessages result with a status, a message and a detailed error built from the exception
 * chain. Successful writes publish a database update event on the UI dispatcher unless an import
 * has begun. Deleting a group clears its mappings first, and replacing a group's addresses deletes
 * every existing mapping before adding the new list.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PriraVik.Data.SQLProvider
{
    public class AddressGroupProvider : IAddressGroupProvider, IImportableProvider
    {
        #region Constructor

        /// <summary>
        /// Connection string and provider invariant name, read from the saved database settings and
        /// used by Connection for every context this class opens.
        /// </summary>
        string _connectionString;
        string _provider;
        ILogger _logger;
        /// <summary>
        /// Set by Import; while true, FireDatabaseEvent returns without publishing, so bulk imports
        /// do not raise one event per record.
        /// </summary>
        bool _Import;
        IUnityContainer _Container;
        IEventAggregator _eventaggregator;

        /// <summary>
        /// Settings are loaded once here, so a change to the saved connection settings is not seen
        /// by an instance that already exists.
        /// </summary>
        public AddressGroupProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer container)
        {
            var connectionsettings = new DatabaseConnection();
            connectionsettings.Load();

            _eventaggregator = eventaggregator;
            _Container = container;

            _connectionString = connectionsettings.ConnectionString;
            _provider = connectionsettings.Provider;
            _logger = logger;
        }

        /// <summary>
        /// The payload is tagged "ADDRESS_GROUPS" and carries whatever item the caller passes: a
        /// business object for insert and update, a bare group id for mapping changes and deletes.
        /// </summary>
        void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                if (_Import) return;

                Client.Infrastructure.Events.DatabaseUpdatePayload payload = new Client.Infrastructure.Events.DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "ADDRESS_GROUPS";
                payload.Item = item;

                // BeginInvoke queues the publish on the WPF application dispatcher, so subscribers
                // run on the UI thread and after this method has returned. Any failure here, such
                // as there being no current application, is swallowed so that event delivery can
                // never turn a completed database write into a reported failure.
                Application.Current.Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        _eventaggregator.GetEvent<Client.Infrastructure.Events.DatabaseUpdateEvent>().Publish(payload);
                    }
                ), null);
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each read builds a new, unopened connection from the factory registered for the provider
        /// name, so every context gets its own connection object.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var dbFactory = DbProviderFactories.GetFactory(_provider);
                var connection = dbFactory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Reports false when no logger was injected, which lets LogItem be called freely without
        /// null checks.
        /// </summary>
        bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Every entry is written with the source name "SQL Data Provider"; error paths in this
        /// class pass High priority, Error type and id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low,
            TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled) { _logger.Log(message, "SQL Data Provider", p, id, e); }
        }


        #endregion

        #region Purge Database

        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            // Negative ids are normalised to null, so -1 is treated the same as "not given".
            if (user.HasValue && user.Value < 0) user = null;
            if (group.HasValue && group.Value < 0) group = null;

            // allOff is true only when neither a user nor a group id remains after that
            // normalisation.
            bool allOff = false;
            if (!user.HasValue && !group.HasValue) allOff = true;
        }
        #endregion

        #region IImportableBusinessObject

        /// <summary>
        /// Only ReferenceItem objects are accepted; any other type is logged as an error and then
        /// thrown, and a null argument throws before the type test.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a is null)
            {
                throw new Exception("cannot null object into the data store");
            }

            if (a is PriraVik.BusinessObjects.ReferenceItem)
            {
                var lo = (PriraVik.BusinessObjects.ReferenceItem)a;
                // From this point FireDatabaseEvent stops publishing for this instance.
                _Import = true;
            }

            else
            {
                LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ReferenceItem",
                    Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ReferenceItem");
            }
        }

        #endregion

        #region Insert

        public async Task<DatabaseMessages<string>> InsertAsync(BusinessObjects.AddressGroup group, int? userID, int? groupID)
        {
            // -42 is only a placeholder; on success it is replaced by the key the database
            // assigned, and on failure it is never copied into the result.
            int iD = -42;
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            Exception exception = null;
            using (var db = new AddressGroupEntities(Connection))
            {
                try
                {
                    AddressGroup toSave = new AddressGroup();
                    // Null names and descriptions are stored as empty strings, matching what
                    // FormatObject returns when reading.
                    toSave.GroupDescription = (group.Description ?? "");
                    toSave.GroupName = (group.Name ?? "");
                    // Owner fields are stored as given. Both null makes the group global, user
                    // only makes it personal, group only makes it group-owned, which are the three
                    // cases GetAsync(int?, List<int>, bool) reads back.
                    toSave.UserID = userID;
                    toSave.GroupID = groupID;

                    db.AddressGroups.Add(toSave);
                    await db.SaveChangesAsync();
                    // Entity Framework fills in the generated key during SaveChangesAsync, so
                    // reading ID before the save would give the default.
                    iD = toSave.ID;
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }


            // The outcome is handled after the context is disposed, so logging and event
            // publishing never run while the connection is still held.
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                // An insert is announced with the action Updated, the same action used by
                // UpdateAsync.
                FireDatabaseEvent(group, DatabaseAction.Updated);
                results.ID = iD.ToString();
                results.RecordID = iD;
                results.Message = "Address Group " + group.Name + " inserted.";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }
        #endregion

        #region Update

        public async Task<DatabaseMessages<string>> UpdateAsync(BusinessObjects.AddressGroup group)
        {
            int iD = -42;
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            Exception exception = null;
            using (var db = new AddressGroupEntities(Connection))
            {
                try
                {
                    // A group without a DatabaseID cannot be matched to a row, so it fails here
                    // before any query runs.
                    if (group.DatabaseID.HasValue == false) throw new Exception("Invalid group database id.");

                    // First throws when no row has this key; that exception becomes the failure
                    // message in the result.
                    AddressGroup toSave = db.AddressGroups.First(k => k.ID == group.DatabaseID.Value);
                    toSave.GroupDescription = (group.Description ?? "");
                    // Only name and description change; the owner fields set at insert time are
                    // left as stored.
                    toSave.GroupName = (group.Name ?? "");

                    await db.SaveChangesAsync();

                    iD = toSave.ID;
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                FireDatabaseEvent(group, DatabaseAction.Updated);
                results.ID = iD.ToString();
                results.RecordID = iD;
                results.Message = "Address Group " + group.Name + " updated.";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }
        #endregion

        #region UpdateAddressesInGroup

        /// <summary>
        /// Replaces the whole membership of a group rather than adding to it. For example, group 5
        /// holding addresses {1, 2} and called with {2, 3} ends up holding {2, 3}.
        /// </summary>
        public async Task<DatabaseMessages<string>> UpdateAddressesInGroupAsync(int addressGroupID, List<int> addressBookIds)
        {
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            Exception exception = null;
            // A negative id is rejected before any mapping is deleted.
            if (addressGroupID < 0)
            {
                results.Status = false;
                results.Message = "Address Group ID cannot be less than 0";
                results.DetailedError = "";
                LogItem(results.Message, Priority.High, TraceEventType.Error, 2);
                return results;
            }
            // The old mappings are removed in a separate context before the new ones are added, so
            // the two steps are not one transaction; the delete's own result is not inspected
            // here.
            await DeleteAddressesInGroupAsync(addressGroupID);
            using (var db = new AddressGroupEntities(Connection))
            {
                try
                {
                    if (addressGroupID < 0) throw new Exception("Database ID can not be less than 0");

                    // Each id in the list adds one mapping row, and an empty list leaves the group
                    // with no addresses. A null list throws here and is reported as a failure, but
                    // only after the old mappings were already deleted.
                    foreach(int addressId in addressBookIds)
                    {
                        db.AddressGroupMappings.Add(new AddressGroupMapping { AddressGroupID = addressGroupID, AddressBookID = addressId });
                    }

                    await db.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                // The event item here is the group id, not a business object, so subscribers must
                // handle both kinds of payload.
                FireDatabaseEvent(addressGroupID, DatabaseAction.Updated);
                results.ID = addressGroupID.ToString();
                results.RecordID = addressGroupID;
                results.Message = "Address added to group " + addressGroupID.ToString() + " ";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }


        #endregion

        #region DeleteAddressesInGroupAsync

        /// <summary>
        /// Removes every mapping row for one group with a single SQL statement instead of loading
        /// the rows into the context first. Success is reported even when no rows matched.
        /// </summary>
        public async Task<DatabaseMessages<string>> DeleteAddressesInGroupAsync(int addressGroupID)
        {
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            Exception exception = null;
            int rowsDeleted = -1;
            if (addressGroupID < 0)
            {
                results.Status = false;
                results.Message = "Address Group ID cannot be less than 0";
                results.DetailedError = "";
                LogItem(results.Message, Priority.High, TraceEventType.Error, 2);
                return results;
            }
            var sqlProvider = _Container.Resolve<SQLProvider>();
            // The {0} placeholder is filled from the argument array by ExecuteSqlCommandAsync,
            // which passes the id as a command parameter rather than splicing it into the text.
            string sql = "DELETE FROM AddressGroupMappings where AddressGroupID={0}";
            using (var db = new AddressGroupEntities(Connection))
            {
                try
                {
                    object[] pas = new object[] { addressGroupID };
                    rowsDeleted = await db.Database.ExecuteSqlCommandAsync(sql, pas);
                }
                catch(Exception ex)
                {
                    exception = ex;
                }
                // This save runs outside the try, so an exception it raises is not converted into
                // a failed result.
                db.SaveChanges();
            }
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                FireDatabaseEvent(addressGroupID, DatabaseAction.Updated);
                results.ID = addressGroupID.ToString();
                results.RecordID = addressGroupID;
                results.Message = "Address deleted from group " + addressGroupID.ToString() + " ";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }

        #endregion


        #region Delete By Owner/Groups(Global Option)
        /// <summary>
        /// Collects groups with GetAsync and deletes them one by one through DeleteAsync(int), so
        /// each group's mappings are cleared and each deletion publishes its own event. For
        /// example, user 3, no group and returnGlobals true removes every global group together
        /// with user 3's personal groups.
        /// </summary>
        public async Task<DatabaseMessages<string>> DeleteAsync(int? userID, int? Group, bool returnGlobals)
        {

            Exception exception = null;
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            try
            {

                List<int> groups = new List<int>();
                // A null or negative group id adds no group filter, so group-owned rows are then
                // left out of the selection.
                if (Group.HasValue && Group.Value > -1) groups.Add(Group.Value);
                var items = await GetAsync(userID, groups, returnGlobals);
                // The lookup's detailed error is kept as the inner exception, so FormatException
                // below reports both messages.
                if (items.Status == false) throw new Exception(items.Message, new Exception(items.DetailedError));
                var errors = new List<string>();
                foreach (BusinessObjects.AddressGroup toDelete in items.Result)
                {
                    // DatabaseID is always set by FormatObject, so Value is present for every item
                    // from GetAsync.
                    var delRes = await DeleteAsync(toDelete.DatabaseID.Value);
                    // A failed delete is recorded and the loop continues, so one bad record does
                    // not stop the others.
                    if (delRes.Status == false)
                    {
                        errors.Add("Error record " + toDelete.DatabaseID.Value.ToString() +
                            " " + delRes.Message);
                    }
                }
                if (errors.Count > 0)
                {
                    string r = "";
                    foreach(string k in errors) r += k + Environment.NewLine;
                    // All per-record errors, one per line, become a single failure message for the
                    // whole call.
                    throw new Exception(r);
                }
            }

            catch (Exception ex)
            {
                exception = ex;
            }


            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                results.ID = "";
                results.RecordID = -1;
                results.Message = "Delete address groupa ";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }

        /// <summary>
        /// Defaults returnGlobals to true, so global groups are deleted along with the owner's
        /// groups.
        /// </summary>
        public async Task<DatabaseMessages<string>> DeleteAsync(int? userID, int? groupId)
        {

            return await DeleteAsync(userID, groupId, true);

        }
        #endregion

        #region Delete
        public async Task<DatabaseMessages<string>> DeleteAsync(int addressGroupID)
        {
            Exception exception = null;
            DatabaseMessages<string> results = new DatabaseMessages<string>();
            try
            {
                // Mappings are removed before the group row so that no mapping row is left
                // pointing at the deleted group; this runs in its own context, apart from the
                // removal below.
                await DeleteAddressesInGroupAsync(addressGroupID);
                using (var db = new AddressGroupEntities(Connection))
                {

                    // A missing id makes First throw, which is reported as a failed result instead
                    // of a silent success.
                    AddressGroup groupToDelete = db.AddressGroups.First(k => k.ID == addressGroupID);
                    db.AddressGroups.Remove(groupToDelete);
                    await db.SaveChangesAsync();
                }
            }

            catch(Exception ex)
            {
                exception = ex;
            }


            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                FireDatabaseEvent(addressGroupID, DatabaseAction.Deleted);
                results.ID = addressGroupID.ToString();
                results.RecordID = addressGroupID;
                results.Message = "Delete address group " + addressGroupID.ToString() + " ";
                results.Status = true;
                results.Result = results.Message;
            }
            return results;
        }

        #endregion

        #region Select
        /// <summary>
        /// Looks up one group by its key. When no row matches, it throws internally and reports
        /// failure.
        /// </summary>
        public async Task<DatabaseMessages<BusinessObjects.AddressGroup>> GetAsync(int id)
        {
           
            DatabaseMessages<BusinessObjects.AddressGroup> results = new DatabaseMessages<BusinessObjects.AddressGroup>();
            var items = new List<BusinessObjects.AddressGroup>();
            var exception = null as Exception;
            using (var db = new AddressGroupEntities(Connection))
            {
                try
                {
                    var query = db.AddressGroups.Where(a => a.ID == id); ;
                    if (query != null)
                    {
                        foreach (var item in (await query.ToListAsync()))
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                items.Add(FormatObject(item));
                            }
                        }
                    }

                    if (items.Count < 1) throw new Exception("Unable to find address group");
                }

                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            // On failure Result is an empty AddressGroup rather than null, so callers must check
            // Status to tell a miss from a real group.
            results.Result = new BusinessObjects.AddressGroup();
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);

            }
            else
            {
                results.Result = items[0];
                results.Status = true;
                results.Message = "Success";
            }

            return results;
        }

        /// <summary>
        /// Returns the address-book entries mapped to one group, delegating the loading of the
        /// entries themselves to AddressBookProvider resolved from the container.
        /// </summary>
        public async Task<DatabaseMessages<List<AddressBookItem>>> GetAddressesAsync(int id)
        {
            AddressBookProvider addressbook = _Container.Resolve<AddressBookProvider>();

            DatabaseMessages<List<AddressBookItem>> results = new DatabaseMessages<List<AddressBookItem>>();
            var items = new List<AddressBookItem>();
            var exception = null as Exception;
            try
            {

                // The group is checked first so that an unknown id gives a failure instead of an
                // empty list.
                var group = await GetAsync(id);
                if (group.Status == false) throw new Exception(group.Message, new Exception(group.DetailedError));
                List<int> addressIDs = new List<int>();
                using (var db = new AddressGroupEntities(Connection))
                {
                    try
                    {

                        var query = db.AddressGroupMappings.Where(a => a.AddressGroupID == id)
                            .Select(a => a.AddressBookID);
                        addressIDs = await query.ToListAsync();
  
                    }


                    catch (Exception ex)
                    {
                        // A failure while reading mapping ids is stored, and the check below then
                        // skips the address-book call.
                        exception = ex;
                    }
                }

                if (exception == null)
                {
                    items = await addressbook.GetAsync(addressIDs);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // On failure Result is still a list, empty unless the address-book call had already
            // filled it.
            results.Result = items;
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);

            }
            else
            {
                results.Status = true;
                results.Message = "Success";
            }

            return results;
        }

        /// <summary>
        /// Builds the union of up to three sets: global groups (no user, no group), the user's
        /// personal groups (that user, no group), and group-owned groups (no user, group in the
        /// list). Rows with both a user and a group set are never returned here. For example, user
        /// 4, groups [7] and returnGlobals false yields rows with UserID 4 and GroupID null, plus
        /// rows with UserID null and GroupID 7.
        /// </summary>
        public async Task<DatabaseMessages<List<BusinessObjects.AddressGroup>>> GetAsync(int? userID,
            List<int> Groups, bool returnGlobals)
        {
            DatabaseMessages<List<BusinessObjects.AddressGroup>> results = new DatabaseMessages<List<BusinessObjects.AddressGroup>>();
            // A null list is treated as empty, so no group-owned rows are added.
            if (Groups == null) Groups = new List<int>();
            var items = new List<BusinessObjects.AddressGroup>();
            var exception = null as Exception;
            try
            {
            using (var db = new AddressGroupEntities(Connection))
            {
                if (returnGlobals)
                {
                    //return global mappings
                    var query = db.AddressGroups.Where(a => a.UserID == null && a.GroupID == null);
                    if (query != null)
                    {
                        foreach (var item in (await query.ToListAsync()))
                        {
                            // The DatabaseID check keeps a row from appearing twice if it matches
                            // more than one set.
                            if (items.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                items.Add(FormatObject(item));
                            }
                        }
                    }
                }

                // A null or negative user id skips the personal groups.
                if (userID.HasValue && userID.Value > -1)
                {
                    //return mapping for this user.
                    var query = db.AddressGroups.Where(a => a.UserID == userID.Value && a.GroupID == null);
                    if (query != null)
                    {
                        foreach (var item in (await query.ToListAsync()))
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                items.Add(FormatObject(item));
                            }
                        }
                    }
                }

                if (Groups!=null && Groups.Count>  0)
                {
                    //check address groups
                    var query = db.AddressGroups.Where(a => a.UserID == null && a.GroupID != null &&
                        Groups.Contains(a.GroupID.Value));
                    if (query != null)
                    {
                        foreach (var item in (await query.ToListAsync()))
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                items.Add(FormatObject(item));
                            }
                        }
                    }
                }
            }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            results.Result = items;
            if (exception != null)
            {
                results.Status = false;
                results.Message = exception.Message;
                results.DetailedError = FormatException(exception);
                LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);

            }
            else
            {
                results.Status = true;
                results.Message = "Success";
            }

            return results;
        }
        /// <summary>
        /// Copies only the key, name and description; the owner fields are not carried into the
        /// business object, and null text becomes an empty string.
        /// </summary>
        private PriraVik.BusinessObjects.AddressGroup FormatObject(AddressGroup ag)
        {
            PriraVik.BusinessObjects.AddressGroup toReturn = new BusinessObjects.AddressGroup();
            toReturn.DatabaseID = ag.ID;
            toReturn.Description = (ag.GroupDescription ?? "");
            toReturn.Name = (ag.GroupName ?? "");
            return toReturn;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Joins every message from the outermost exception inward with no separator, then adds any
        /// entity validation messages and writes the text to debug output. For example, "Save
        /// failed" wrapping "Timeout" gives "Save failedTimeout".
        /// </summary>
        private string FormatException(Exception e)
        {
            string error = "";
            FormatException(e, ref error);
            error += ProcessException(e);

            System.Diagnostics.Debug.WriteLine(error);
            return error;
        }

        /// <summary>
        /// Only the exception passed in is tested for DbEntityValidationException; inner exceptions
        /// are not searched. Each property error message ends with a new line.
        /// </summary>
        private string ProcessException(Exception ex)
        {
            string toReturn = "";
            if (ex != null)
            {
                if (ex is System.Data.Entity.Validation.DbEntityValidationException)
                {
                    var et = (System.Data.Entity.Validation.DbEntityValidationException)ex;
                    foreach (var result in et.EntityValidationErrors)
                    {
                        foreach (var error in result.ValidationErrors) toReturn += error.ErrorMessage + Environment.NewLine;
                    }
                }
            }

            // A leading new line separates the validation list from the joined messages; when
            // there are none, an empty string is returned so nothing is added.
            if (!string.IsNullOrEmpty(toReturn)) toReturn = Environment.NewLine + toReturn;
            return toReturn;
        }

        /// <summary>
        /// Appends messages recursively down the InnerException chain into the same string.
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (e != null) s += e.Message;

            if (e.InnerException != null) FormatException(e.InnerException, ref s);
        }

        #endregion

        #region Select By Owner/Group
        /// <summary>
        /// A null or negative group gives an empty group list, and global groups are always
        /// included because returnGlobals is fixed at true.
        /// </summary>
        public async Task<DatabaseMessages<List<BusinessObjects.AddressGroup>>> GetAsync(int? User, int? Group)
        {
            List<int> groups = new List<int>();
            if (Group.HasValue && Group.Value > -1)
            {
                groups.Add(Group.Value);
            }
            return await GetAsync(User, groups, true);
        }
        #endregion
    }
}
