/*
 * Stores and reads reference items in a SQL database through ReferenceEntities, converting between
 * the business-object ReferenceItem and the entity row. Connection settings are loaded once in the
 * constructor, and each operation opens its own context on a newly built connection. Insert and
 * Update validate first, then write, log and publish a DatabaseUpdateEvent on the WPF dispatcher.
 * Delete works either on one id or on an ownership scope. Reads merge global, user and group rows,
 * keeping each id once, and sort them by name. Import and PurgeSource reuse Insert and the scoped
 * Delete.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Windows;

using PriraVik.BusinessObjects;

namespace PriraVik.Data.SQLProvider
{
    public class ReferenceProvider : IReferenceProvider, IImportableProvider
    {

        /// <summary>
        /// Copied from settings at construction, so settings saved afterwards do not reach an
        /// existing provider.
        /// </summary>
        string _connectionString;
        string _provider;
        ILogger _logger = null;
        /// <summary>
        /// Set by Import only while its insert runs, so that insert raises no change event.
        /// </summary>
        bool _Import = false;
        IEventAggregator _eventaggregator;
        public ReferenceProvider(ILogger logger,IEventAggregator eventaggregator)
        {
            DatabaseConnection con = new DatabaseConnection();
            
            con.Load();
            _eventaggregator = eventaggregator;
            _connectionString = con.ConnectionString;
            _provider = con.Provider;
            _logger = logger;
        }
        /// <summary>
        /// Returns quietly when there is no aggregator or an Import is running. Publication is
        /// queued on Application.Current's dispatcher, so subscribers get it later on the UI
        /// thread. Any exception here, including a missing Application.Current, is swallowed, so a
        /// failed notification never fails the write that triggered it.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                if (_Import) return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                // Item starts as the object passed in and is replaced only for entity rows, so
                // Update's business object is published unchanged.
                payload.DatabaseName = "REFERENCE"; payload.Item = item;

                if (item is ReferenceItem)
                {
                    // Entity rows go out as business objects with no user or group, whatever the
                    // row holds.
                    payload.Item = FormatItem((ReferenceItem)item, null, null);
                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }), null);

            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Each get returns a new, unopened connection; callers hand it to a ReferenceEntities
        /// context or to SecuredItemProvider.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }
        /// <summary>
        /// Maps the enum to the two-letter code stored in ReferenceType. None and any unlisted
        /// value become "CR", so a query filtered on the code for None would return Receipt rows;
        /// the Get methods replace those queries with unfiltered ones.
        /// </summary>
        private string Convert(ReferenceType r)
        {
            switch (r)
            {
                case ReferenceType.App:
                    return "DP";
                case ReferenceType.Incident:
                    return "IN";
                case ReferenceType.PO:
                    return "PO";
                case ReferenceType.Receipt:
                    return "CR";
                case ReferenceType.Routing:
                    return "RN";
                case ReferenceType.UN:
                    return "ID";
                default:
                    return "CR";

            }

        }
        /// <summary>
        /// Reverse mapping: null counts as "CR", case and surrounding spaces are ignored (" dp "
        /// gives App), and unknown codes become Receipt.
        /// </summary>
        private ReferenceType Convert(string value)
        {
            if (value == null) value = "CR";
            switch (value.ToUpper().Trim())
            {
                case "DP":
                    return ReferenceType.App;
                case "IN":
                    return ReferenceType.Incident;
                case "PO":
                    return ReferenceType.PO;
                case "CR":
                    return ReferenceType.Receipt;
                case "RN":
                    return ReferenceType.Routing;
                case "ID":
                    return ReferenceType.UN;

                default:
                    return ReferenceType.Receipt;

            }

        }
        /// <summary>
        /// Normalises the caller's item in place: nulls become "", and an empty name is copied from
        /// the value, so Value "ABC" with no name is stored with ReferenceID "ABC". Returns all
        /// problems newline-separated, or "" when none; 39 matches the entity's MaxLength.
        /// </summary>
        private string ValidateFieldLength(ref PriraVik.BusinessObjects.ReferenceItem a)
        {

            string s = "";
            if (a.ReferenceName == null) a.ReferenceName = "";
            if (a.Value == null) a.Value = "";
            if (a.ReferenceName == "") a.ReferenceName = a.Value;
            if (a.Type == ReferenceType.None) s += "Invalid Reference type `None`\n";
            if (a.Value.Length > 39) s += "Reference Value cannot be more than 39 characters\n";
            if (a.ReferenceName.Length > 39) s += "Reference Name cannot be more than 39 characters\n";
            return s;
        }
        /// <summary>
        /// Returns the new row's id. The item's own Validate messages are checked before the length
        /// messages. Errors raised inside the context are held and rethrown only after the context
        /// is disposed.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.ReferenceItem item, int? user, int? group)
        {


            Exception ex = null;
            // Holds the generated id; it is returned only when nothing was thrown.
            int Type = -1;
            string valid = item.Validate();
            string vvalid = ValidateFieldLength(ref item);
            if (valid.Length > 0)
            {
                string s = "Reference Item is not populated correctly\n" + valid;
                LogItem(s, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            if (vvalid.Length > 0)
            {
                string s = "Reference Item is not populated correctly\n" + vvalid;
                LogItem(s, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            using (ReferenceEntities dc = new ReferenceEntities(Connection))
            {
                int? Key = null;
                try
                {
                    string RefType = Convert(item.Type);
                    // The duplicate test compares the name case-insensitively within one type code
                    // across every owner, so "po-1" and "PO-1" of type PO collide even for
                    // different users or groups.
                    if ((from k in dc.References where k.ReferenceType == RefType && k.ReferenceID.ToUpper() == item.ReferenceName.ToUpper() select k).Count() > 0)
                    {
                        string s = "A reference item with value " + item.Value + " already exists in the database.  Please resubmit with a different value or type.";
                        // Stored rather than thrown, so it skips the catch below, is not logged
                        // and is thrown after the context closes.
                        ex = new Exception(s);
                    }
                    else
                    {
                        ReferenceItem ri = new ReferenceItem();

                        ri.ReferenceType = RefType;
                        // Value and name are trimmed before being stored.
                        ri.Value = item.Value.Trim();
                        ri.ReferenceID = item.ReferenceName.Trim();
                        ri.UserID = user;
                        ri.GroupID = group;
                        dc.References.Add(ri);
                        dc.SaveChanges();
                        // The generated key is written back to the caller's item as well as
                        // returned.
                        item.DatabaseID = ri.ID;
                        Type = ri.ID;
                        Key = ri.ID;
                        LogItem("Reference `" + ri.Value + "` Added.", Priority.High, TraceEventType.Information, 1);
                        FireDatabaseEvent(ri, DatabaseAction.Insert);
                    }
                }
                catch (Exception exe)
                {
                    ex = new Exception("Error adding reference to database." + exe.Message.ToString(), exe);
                    LogItem(ex.Message, Priority.Highest, TraceEventType.Error, 2);

                }
            }


            if (ex != null) throw ex;
            return Type;

        }
        /// <summary>
        /// Gathers ids from up to three ownership scopes, then deletes each through Delete(int), so
        /// every row gets its own context, log entry and event. The scopes cannot overlap (rows
        /// with the user; rows with no user and the group; rows with neither), so no id is deleted
        /// twice.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> values = new List<int>();
            using (ReferenceEntities dc = new ReferenceEntities(Connection))
            {

                if (User != null)
                {
                    // Rows owned by the user alone are taken, plus rows carrying both this user and
                    // the given group.
                    var v1 = from a in dc.References where a.UserID == User && (a.GroupID == null || (Group != null && a.GroupID == Group)) select a.ID;
                    if (v1 != null)
                    {
                        foreach (var item in v1.ToList())
                        {
                            values.Add(item);
                        }
                    }
                }
                if (Group != null)
                {
                    var v2 = from a in dc.References where a.UserID == null && a.GroupID == Group select a.ID;
                    if (v2 != null)
                    {
                        foreach (var item in v2.ToList())
                        {
                            values.Add(item);
                        }
                    }
                }
                if (Global == true)
                {
                    var v3 = from a in dc.References where a.UserID == null && a.GroupID == null select a.ID;
                    if (v3 != null)
                    {
                        foreach (var item in v3.ToList())
                        {
                            values.Add(item);
                        }
                    }
                }
            }
            // Runs after the gathering context is disposed. Per-row failures are swallowed, so
            // some rows can be removed while others stay.
            foreach (var item in values)
            {
                try
                {
                    Delete(item);
                }
                catch (Exception)
                {

                }
            }

        }
        /// <summary>
        /// Ids below -1 return without effect. Single throws when no row has the id; that is
        /// wrapped, logged and rethrown after the context closes.
        /// </summary>
        public void Delete(int id)
        {
            Exception ex = null;


            if (id < -1) return;
            using (ReferenceEntities dc = new ReferenceEntities(Connection))
            {
                try
                {
                    ReferenceItem ri = (from k in dc.References where k.ID == id select k).Single();
                    dc.References.Remove(ri);
                    LogItem("Reference `" + ri.ID + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    dc.SaveChanges();
                    FireDatabaseEvent(ri, DatabaseAction.Delete);
                }
                catch (Exception exe)
                {
                    ex = new Exception("Error deleting reference: " + exe.Message.ToString(), exe);

                    LogItem(ex.Message, Priority.Highest, TraceEventType.Error, 2);


                }
            }
            if (ex != null) throw ex;


        }
        /// <summary>
        /// Drops the message when there is no logger or logging is off. The source is always "SQL
        /// Data Provider"; this class passes id 1 for information, 2 for errors and 3 for
        /// validation warnings.
        /// </summary>
        void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled == true)
            {

                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }
        /// <summary>
        /// Throws when the id is missing. Owner fields come from a separate SecuredItemProvider
        /// lookup on a second new connection and overwrite the nulls set by FormatItem.
        /// </summary>
        public PriraVik.BusinessObjects.ReferenceItem Get(int id)
        {
            PriraVik.BusinessObjects.ReferenceItem item = null;
            using (var dc = new ReferenceEntities(Connection))
            {
                foreach (var ref_item in (from k in dc.References where k.ID == id select k).ToList())
                {

                    item = FormatItem(ref_item, null, null);

                }
            }
            if (item == null) throw new Exception("ID was not found in the reference database.");
            SecuredDatabaseItem security = SecuredItemProvider.GetSecuredItem(Connection, SecuredTables.References, id, _logger);

            item.UserID = security.UserID;
            item.GroupID = security.GroupID;

            return item;

        }
        public List<PriraVik.BusinessObjects.ReferenceItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // None stands for every reference type.
            return Get(ReferenceType.None, User, Groups, returnGlobals);

        }
        /// <summary>
        /// Runs up to three passes (globals, the user's rows, the groups' rows) and adds a row only
        /// if its id is not already listed. A row therefore reports the owner of the first pass
        /// that found it: a row with UserID 5 and GroupID 2, asked for with User 5 and Groups [2],
        /// appears once with UserID 5 and no group.
        /// </summary>
        public List<PriraVik.BusinessObjects.ReferenceItem> Get(ReferenceType referenceType, int? User, List<int> Groups, bool returnGlobals)
        {
            List<PriraVik.BusinessObjects.ReferenceItem> values = new List<PriraVik.BusinessObjects.ReferenceItem>();
            string tableName = SecuredTables.References.ToString();
            string rTyp = Convert(referenceType);
            using (ReferenceEntities dc = new ReferenceEntities(Connection))
            {
                if (returnGlobals == true)
                {
                    // For None, rTyp is "CR", so this filtered query is swapped for the unfiltered
                    // one below.
                    var globals = (from k in dc.References where k.UserID == null && k.GroupID == null && k.ReferenceType == rTyp select k);
                    if (referenceType == ReferenceType.None)
                    {
                        globals = (from k in dc.References where k.UserID == null && k.GroupID == null select k);

                    }
                    if (globals != null)
                    {
                        foreach (var item in globals.ToList())
                        {

                            if (values.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                values.Add(FormatItem(item, null, null));
                            }
                        }
                    }
                }
                // A null or negative user skips this pass; -1 means no user.
                if (User != null && User.Value > -1)
                {
                    var userItems = (from k in dc.References where k.UserID == User.Value && k.ReferenceType == rTyp select k);
                    if (referenceType == ReferenceType.None)
                    {
                        userItems = (from k in dc.References where k.UserID == User.Value select k);

                    }

                    foreach (var item in userItems.ToList())
                    {
                        if (values.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            values.Add(FormatItem(item, User.Value, null));
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Only rows whose GroupID is in the list match; rows with no group are never
                    // picked up here.
                    var groupItems = (from k in dc.References where Groups.Contains(k.GroupID.Value) && k.ReferenceType == rTyp select k);
                    if (referenceType == ReferenceType.None)
                    {
                        groupItems = (from k in dc.References where Groups.Contains(k.GroupID.Value) select k);

                    }
                    foreach (var item in groupItems)
                    {

                        if (values.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            values.Add(FormatItem(item, null, item.GroupID));
                        }
                    }
                }
            }
            // Sorted by ReferenceName with the default string comparer; the result is a new list.
            var r = values.OrderBy(k => k.ReferenceName).ToList();
            return r;
        }
        /// <summary>
        /// Owner fields are taken from the arguments, not from the row, so each caller decides
        /// which owner the result reports.
        /// </summary>
        private PriraVik.BusinessObjects.ReferenceItem FormatItem(ReferenceItem ri, int? User, int? Group)
        {
            PriraVik.BusinessObjects.ReferenceItem a = new PriraVik.BusinessObjects.ReferenceItem();
            a.DatabaseID = ri.ID;
            a.ReferenceName = ri.ReferenceID;
            a.Type = Convert(ri.ReferenceType);
            a.Value = ri.Value;
            a.UserID = User;
            a.GroupID = Group;
            return a;
        }
        /// <summary>
        /// Uses the same two validation steps as Insert, then finds the row by DatabaseID; Single
        /// throws when it is absent, and that is wrapped and rethrown. The name is trimmed but the
        /// value is not, no duplicate test is made and the owner is left as it was. The event
        /// carries the caller's item rather than the row.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.ReferenceItem item)
        {


            Exception ex = null;
            string valid = item.Validate();
            string vvalid = ValidateFieldLength(ref item);
            if (valid.Length > 0)
            {
                string s = "Reference Item is not populated correctly\n" + valid;
                LogItem(s, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            if (vvalid.Length > 0)
            {
                string s = "Reference Item is not populated correctly\n" + vvalid;
                LogItem(s, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            using (ReferenceEntities dc = new ReferenceEntities(Connection))
            {
                try
                {
                    ReferenceItem ri = (from k in dc.References where k.ID == item.DatabaseID select k).Single();

                    ri.ReferenceType = Convert(item.Type);
                    ri.Value = item.Value;
                    ri.ReferenceID = item.ReferenceName.Trim();

                    dc.SaveChanges();
                    LogItem("Reference  `" + ri.ID + "` Updated.", Priority.High, TraceEventType.Information, 1);
                    dc.SaveChanges();
                    FireDatabaseEvent(item, DatabaseAction.Update);
                }
                catch (Exception exe)
                {
                    ex = new Exception("Error updating reference: " + exe.Message, exe);
                    LogItem(ex.Message, Priority.Highest, TraceEventType.Error, 2);

                }
            }

            if (ex != null) throw ex;



        }

        /// <summary>
        /// Negative ids become null, and with neither a user nor a group only global rows are
        /// removed. For example, user -1 and group 3 give Delete(null, 3, false), which removes
        /// rows with no user and group 3. AdditionalDatabaseType is not read.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            if (user != null && user.Value < 0) user = null;
            if (group != null && group.Value < 0) group = null;
            bool global = false;
            if (user == null && group == null) global = true;
            Delete(user, group, global);

        }

        /// <summary>
        /// Null input throws. Any type other than the business ReferenceItem is logged and
        /// rejected. Accepted items go through Insert with its validation and duplicate test.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            
            if (a == null)
            {
                throw new System.Exception("cannot null object into the data store");
            }
            if(a is PriraVik.BusinessObjects.ReferenceItem)
            {
                PriraVik.BusinessObjects.ReferenceItem obj = (PriraVik.BusinessObjects.ReferenceItem)a;
                // Setting the flag here silences change events for this call only; it is cleared
                // afterwards.
                _Import = true;
                try
                {
                    Insert(obj, user, group);
                }
                finally
                {
                    // Cleared in finally so a failed Insert does not leave events switched off for
                    // later calls.
                    _Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for " + "PriraVik.BusinessObjects.ReferenceItem", Priority.Highest, TraceEventType.Error, 2);
                throw new System.Exception("cannot import " + a.GetType().ToString() + " into a data store made for " + "PriraVik.BusinessObjects.ReferenceItem");
            }
        }
    }
}
