/*
 * Stores and reads the integration wizard's event sub-items in one database table through an
 * Entity Framework context. It converts between a database row, the wizard's sub-item and a backup
 * record. Each public method opens its own context on a fresh connection, built from settings read
 * once in the constructor, so no context or transaction is shared between calls. On write, the
 * sub-item's payload object is XML-serialized and Base64-encoded, and its full type name is stored
 * beside it. On read, that type is looked up among the loaded assemblies and the payload is
 * deserialized back. Failures are logged through the optional logger and then rethrown, wrapped in
 * a new exception that carries the inner messages.
 */
namespace PriraVik.Integration.DataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Text;
    using System.Xml.Serialization;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Integration.Business.DataProviders;
    using PriraVik.Integration.DataProvider.Backup;
    using System.Linq;

    public class IntegrationWizardEventSubItemProvider : IIntegrationWizardEventSubItemProvider, IIntegrationWizardSubItemBackupProvider, IUpdateDate
    {
        /// <summary>
        /// The _connection string
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// The _provider
        /// </summary>
        private string _provider;

        /// <summary>
        /// The _logger
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationWizardEventSubItemProvider" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public IntegrationWizardEventSubItemProvider(ILogger logger)
        {
            // Settings are loaded only here, so a connection setting changed later is not seen by
            // an instance that already exists.
            DatabaseConnection databaseConnection = new DatabaseConnection();
            databaseConnection.Load();
            _connectionString = databaseConnection.ConnectionString;
            _provider = databaseConnection.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static string GetException(Exception ex)
        {
            // Recurses down the InnerException chain. For example, an exception "A" wrapping "B"
            // yields a newline, "Error: A" and a newline, followed by a newline, "Error: B" and a
            // newline.
            string output = "";

            output = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;

            if (ex.InnerException != null)
            {

                output += GetException(ex.InnerException);
            }

            return output;
        }

        /// <summary>
        /// Replaces the event listener.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="eventID">The event ID.</param>
        public int ReplaceEventListener(WizardEventSubItem item, int eventID)
        {
            // A null or negative DatabaseID means the caller holds no stored row, so the row is
            // looked up by event and sub type instead; if several rows match, the last one
            // enumerated wins.
            int? ID = item.DatabaseID;
            if (ID == null || ID < 0)
            {
                // Negative IDs are reset so that only a row found by the query below leads to an
                // update.
                ID = null;
                using (var db = new IntegrationWizardEventSubItemEntities(Connection))
                {
                    var dd = from a in db.IntegrationWizardEventSubItems
                             where a.EventID == eventID &&
                                    a.SubType == item.DatabaseItemSubType
                             select new { ID = a.ID };

                    foreach (var o in dd)
                        ID = o.ID;

                }
            }

            // With no stored row, the item is inserted and its new ID returned. Otherwise
            // DatabaseID is set first, because Update finds the row by it, and the existing row is
            // overwritten in place.
            if (!ID.HasValue) return Insert(item); else
            {
                item.DatabaseID = ID.Value;
                Update(item);
                return ID.Value;
            }

        }
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>
        /// The connection.
        /// </value>
        public DbConnection Connection
        {
            get
            {
                // Each read of this property builds a new, unopened connection from the provider
                // name and connection string, so every context gets a connection of its own.
                DbConnection connection = DbProviderFactories.GetFactory(_provider).CreateConnection();

                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [logging enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [logging enabled]; otherwise, <c>false</c>.
        /// </value>
        private bool loggingEnabled
        {
            get
            {
                // Logging is optional; with a null logger, every LogItem call does nothing.
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Restores the specified event ID.
        /// </summary>
        /// <param name="eventID">The event ID.</param>
        /// <param name="items">The items.</param>
        public void Restore(int eventID, List<SubItemBackup> items) { }

        /// <summary>
        /// Gets the event backup items.
        /// </summary>
        /// <param name="id">The id.</param>
        public List<SubItemBackup> GetEventBackupItems(int id)
        {
            // IDs are gathered first, and each backup item is then read by GetBackupItem in a
            // separate context once this listing context is disposed.
            List<int> IDs = new List<int>();
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {
                try
                {
                    var dd = from a in db.IntegrationWizardEventSubItems
                             where a.EventID == id
                             select new { ID = a.ID };

                    // The Contains check keeps each ID once, at the cost of a scan of the list for
                    // every row.
                    foreach (var o in dd)
                        if (!IDs.Contains(o.ID))
                            IDs.Add(o.ID);
                }

                catch (Exception p)
                {
                    // A query failure is logged and held. The IDs collected so far are still read
                    // by the loop below, and the held exception is thrown only after that loop.
                    exc = new Exception("Error deleting Example Item: " + p.Message.ToString(), p);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }

            }

            List<SubItemBackup> l = new List<SubItemBackup>();
            foreach (int o in IDs)
            {
                // GetBackupItem throws through GetRawItem if the row was removed between the
                // listing and this read.
                l.Add(GetBackupItem(o));
            }

            if (exc != null) throw exc;
            return l;
        }
        /// <summary>
        /// Returns the wizard sub-items of one event, built the same way as GetEventBackupItems:
        /// the IDs are listed first, then each row is loaded and converted by Get.
        /// </summary>
        public List<WizardEventSubItem> GetEvent(int id)
        {
            List<int> IDs = new List<int>();
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {
                try
                {
                    var dd = from a in db.IntegrationWizardEventSubItems
                             where a.EventID == id
                             select new { ID = a.ID };

                    foreach (var o in dd)
                        if (!IDs.Contains(o.ID))
                            IDs.Add(o.ID);
                }

                catch (Exception p)
                {
                    exc = new Exception("Error deleting Example Item: " + p.Message.ToString(), p);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }

            }

            List<WizardEventSubItem> l = new List<WizardEventSubItem>();
            foreach (int o in IDs)
            {
                l.Add(Get(o));
            }

            if (exc != null) throw exc;
            // Ties on SortIndex fall back to the database ID. For example, rows (ID 7, index 0),
            // (ID 3, index 0) and (ID 2, index 1) come back in the order 3, 7, 2.
            return l.OrderBy(k => k.SortIndex).ThenBy(k => k.DatabaseID).ToList();
        }

        /// <summary>
        /// Restores the item.
        /// </summary>
        /// <param name="subItem">The sub item.</param>
        /// <param name="eventID">The event ID.</param>
        public int RestoreItem(SubItemBackup subItem, int eventID)
        {

            Exception exc = null;
            int ID = -5000;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                try
                {

                    // Builds a new row from a backup, so the restored item gets a fresh ID while
                    // its payload string and type name are copied unchanged. SortIndex is not set
                    // here, so FormatItem reads it as 0.
                    var item = new IntegrationWizardEventSubItem();

                    item.EventID = eventID;
                    // InsertDate records the time of this write, not any time kept in the backup.
                    item.InsertDate = DateTime.Now;
                    item.ObjectType = subItem.ObjectType;
                    item.ObjectXML = subItem.ObjectXML;
                    item.JoinType = subItem.JoinType;
                    item.Description = subItem.Description;
                    // Descriptions are cut to 200 characters, so a 250-character text keeps its
                    // first 200. A null description throws here and reaches the caller as the
                    // wrapped exception.
                    if (item.Description.Length > 200) item.Description = item.Description.Substring(0, 200);

                    item.SubType = subItem.SubType;

                    item.UniqueID = subItem.UniqueID;
                    // A missing or blank UniqueID is stored as "NA"; FormatItem turns "NA" back
                    // into an empty string on read.
                    if (item.UniqueID == null || item.UniqueID.Trim() == "") item.UniqueID = "NA";

                    // SaveChanges fills in the generated ID on the added entity, and that ID is
                    // returned to the caller.
                    var n = db.IntegrationWizardEventSubItems.Add(item); db.SaveChanges();
                    ID = n.ID;


                    LogItem("event sub type `" + item.ID + "` Added.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception q)
                {
                    // The message holds the direct message, followed by the full inner chain from
                    // GetException.
                    exc = new Exception("Error adding event sub type. " + q.Message.ToString() + Environment.NewLine + GetException(q), q);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;
            return ID;
        }

        /// <summary>
        /// Inserts the specified sub.
        /// </summary>
        /// <param name="sub">The sub.</param>
        public int Insert(WizardEventSubItem sub)
        {

            Exception exc = null;
            int ID = -5000;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                try
                {

                    var item = new IntegrationWizardEventSubItem();

                    item.EventID = sub.EventID;
                    item.InsertDate = DateTime.Now;
                    // The full type name is stored so that FormatItem can find the type again
                    // through GetType. It carries no assembly name, so the defining assembly must
                    // be loaded when the row is read.
                    item.ObjectType = sub.Item.GetType().FullName;
                    item.ObjectXML = GetXML(sub.Item);
                    item.JoinType = sub.DatabaseItemJoinType;
                    item.Description = sub.Name;
                    // The same 200-character limit as in RestoreItem.
                    if (item.Description.Length > 200) item.Description = item.Description.Substring(0, 200);
                    item.SubType = sub.DatabaseItemSubType;
                    // Unlike RestoreItem, this stores UniqueID as given, without the "NA"
                    // substitution.
                    item.UniqueID = sub.UniqueID;
                    // SortIndex is written at insert time; after that it changes only through
                    // AdjustSortIndex.
                    item.SortIndex = sub.SortIndex;

                    var n = db.IntegrationWizardEventSubItems.Add(item); db.SaveChanges();
                    ID = n.ID;


                    LogItem("event sub type `" + item.ID + "` Added.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception q)
                {
                    exc = new Exception("Error adding event sub type. " + q.Message.ToString() + Environment.NewLine + GetException(q), q);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;
            return ID;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        public static Type GetType(string typeName)
        {
            // Try Type.GetType() first. This will work with types defined
            // by the Mono runtime, in the same assembly as the caller, etc.
            var type = Type.GetType(typeName);

            // If it worked, then we're done here.
            if (type != null)
                return type;

            // Type.GetType, given a name without an assembly part, only finds types in the calling
            // assembly and the core library. Stored names of types from other assemblies are
            // therefore found by this search instead.
            var assembly = AppDomain.CurrentDomain.GetAssemblies();

            // Ask each loaded assembly for the type
            foreach (Assembly a in assembly)
            {
                // The first loaded assembly that knows the name wins; an assembly that has not
                // been loaded yet is never searched.
                type = a.GetType(typeName);
                if (type != null)
                    return type;
            }

            // A null result makes GetItem fail inside its try block, so the sub-item comes back
            // without its payload object.
            return null;
        }

        /// <summary>
        /// Deletes the event.
        /// </summary>
        /// <param name="ID">The ID.</param>
        public void DeleteEvent(int ID)
        {
            // Deletion takes two steps. The IDs are listed first, and only if that query succeeds
            // is each row removed by Delete.
            List<int> IDs = new List<int>();
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {
                try
                {
                    var dd = from a in db.IntegrationWizardEventSubItems
                             where a.EventID == ID
                             select new { ID = a.ID };

                    foreach (var o in dd)
                        if (!IDs.Contains(o.ID))
                            IDs.Add(o.ID);
                }

                catch (Exception p)
                {
                    exc = new Exception("Error deleting Example Item: " + p.Message.ToString() + Environment.NewLine + GetException(p), p);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }

            }

            if (exc != null) throw exc;

            // Each Delete commits on its own. If one fails part way through, the earlier rows stay
            // removed and the later ones stay in place.
            foreach (int o in IDs)
                Delete(o);
        }

        /// <summary>
        /// Deletes the specified ID.
        /// </summary>
        /// <param name="ID">The ID.</param>
        public void Delete(int ID)
        {
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {
                try
                {
                    // An ID with no matching row removes nothing, and the save still completes
                    // without error.
                    var e = from a in db.IntegrationWizardEventSubItems
                            where a.ID == ID
                            select a;

                    foreach (var item in e)
                    {
                        db.IntegrationWizardEventSubItems.Remove(item);
                        LogItem("delete sub item `" + ID + "` deleted.", Priority.Low, TraceEventType.Information, 1);
                    }

                    // One SaveChanges commits every removal matched by the query.
                    db.SaveChanges();
                }
                catch (Exception w)
                {
                    exc = new Exception("Error deleting Example Item: " + w.Message.ToString() + Environment.NewLine + GetException(w), w);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;
        }

        /// <summary>
        /// Logs the item.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="p">The p.</param>
        /// <param name="e">The e.</param>
        /// <param name="id">The id.</param>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            // Every entry is logged under the fixed source "Link Data Provider". Nothing is
            // written when logging is off or no logger was given.
            if (loggingEnabled)
                _logger.Log(message,
                               "Link Data Provider", p, id, e);
        }

        /// <summary>
        /// Gets the raw item.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <exception cref="System.Exception">A unique item was not returned from the database.</exception>
        public IntegrationWizardEventSubItem GetRawItem(int ID)
        {
            Exception exc = null;
            IntegrationWizardEventSubItem IWsub = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                // Unlike the other readers, this has no try block, so database errors reach the
                // caller unwrapped.
                var items = (from a in db.IntegrationWizardEventSubItems
                             where a.ID == ID
                             select a).ToList();

                // Zero rows and several rows raise the same exception. The entity is returned
                // after its context is disposed, and the callers here read only its scalar values.
                if (items.Count == 1)
                {
                    IWsub = items[0];

                }
                else
                    exc = new Exception("A unique item was not returned from the database.");
            }
            if (exc != null) throw exc;
            return IWsub;

        }
        /// <summary>
        /// Gets the specified ID.
        /// </summary>
        /// <param name="ID">The ID.</param>
        public WizardEventSubItem Get(int ID)
        {
            // A missing ID makes GetRawItem throw, so a missing row surfaces as that exception.
            var a = GetRawItem(ID);
            if (a != null) return FormatItem(a);
            return null;
        }



        /// <summary>
        /// Gets the backup item.
        /// </summary>
        /// <param name="id">The id.</param>
        private SubItemBackup GetBackupItem(int id)
        {

            // SortIndex, EventID and InsertDate are not part of the backup record.
            var a = GetRawItem(id);
            var output = new SubItemBackup()
            {
                Description = a.Description,
                JoinType = a.JoinType,
                ObjectType = a.ObjectType,
                ObjectXML = a.ObjectXML,
                SubType = a.SubType,
                UniqueID = a.UniqueID,

            };

            // Backups carry an empty string instead of a null UniqueID; RestoreItem then stores a
            // blank value as "NA".
            if (output.UniqueID == null) output.UniqueID = "";
            return output;

        }

        /// <summary>
        /// Updates the date.
        /// </summary>
        /// <param name="id">The id.</param>
        public void UpdateDate(int id)
        {
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                try
                {

                    // Single throws when the ID matches no row or several rows; that error is
                    // wrapped like the others.
                    var item = db.IntegrationWizardEventSubItems.Single(k => k.ID == id);
                    // Only the timestamp changes, which marks the row as touched without altering
                    // its content.
                    item.InsertDate = DateTime.Now;
                    db.SaveChanges();


                    LogItem("even sub type  `" + id + "` Updated.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception q)
                {
                    exc = new Exception("Error updating event sub type: " + q.Message + Environment.NewLine + GetException(q), q);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;


        }

        /// <summary>
        /// Updates the specified sub.
        /// </summary>
        /// <param name="sub">The sub.</param>
        public void Update(WizardEventSubItem sub)
        {
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                try
                {

                    // The caller must have set DatabaseID to an existing row; ReplaceEventListener
                    // does this before it calls here.
                    var item = db.IntegrationWizardEventSubItems.Single(k => k.ID == sub.DatabaseID);
                    item.EventID = sub.EventID;
                    // InsertDate is overwritten on every update, so it holds the time of the last
                    // write rather than the creation time.
                    item.InsertDate = DateTime.Now;
                    item.ObjectType = sub.Item.GetType().FullName;
                    item.ObjectXML = GetXML(sub.Item);
                    item.JoinType = sub.DatabaseItemJoinType;
                    item.Description = sub.Name;
                    if (item.Description.Length > 200) item.Description = item.Description.Substring(0, 200);
                    // UniqueID and SortIndex are left as stored.
                    item.SubType = sub.DatabaseItemSubType;

                    db.SaveChanges();


                    LogItem("even sub type  `" + sub.DatabaseID + "` Updated.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception q)
                {
                    exc = new Exception("Error updating event sub type: " + q.Message + Environment.NewLine + GetException(q), q);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;


        }

        /// <summary>
        /// Formats the item.
        /// </summary>
        /// <param name="a">a.</param>
        private WizardEventSubItem FormatItem(IntegrationWizardEventSubItem a)
        {
            // Converts a stored row to the wizard's shape; a null row gives null.
            if (a == null) return null;

            var result = new WizardEventSubItem
            {
                DatabaseID = a.ID,
                DatabaseItemSubType = a.SubType,
                EventID = a.EventID,
                DatabaseItemJoinType = a.JoinType,
                Name = a.Description,
                CreateDate = a.InsertDate,
                UniqueID = a.UniqueID
            };
            // Both a null UniqueID and the placeholder "NA", in any letter case, read back as an
            // empty string.
            if (result.UniqueID == null || result.UniqueID.ToUpper()=="NA") result.UniqueID = "";

            // Rows saved without a sort index, such as those written by RestoreItem, sort as 0.
            if (a.SortIndex != null)
                result.SortIndex = a.SortIndex.Value;
            else result.SortIndex = 0;

            // A null or empty payload leaves Item null and skips the type lookup.
            if (a.ObjectXML != null && a.ObjectXML.Length > 0)
            {
                //      getting object by type
                var t = GetType(a.ObjectType);
                result.Item = GetItem(t, a.ObjectXML);
            }

            return result;
        }

        #region serialization

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <param name="m">The m.</param>
        private string GetXML(object m)
        {
            StringBuilder sb = new StringBuilder();
            using (StringWriter writer = new StringWriter(sb))
            {
                {
                    // The serializer is built for the object's runtime type, which matches the
                    // type name stored beside the payload.
                    var serializer = new XmlSerializer(m.GetType());
                    serializer.Serialize(writer, m);
                }

                // The XML text is encoded as UTF-8 bytes and then as Base64; GetItem reverses both
                // steps.
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
            }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <param name="s">The s.</param>
        private object GetItem(Type t, string s)
        {

            object output = null;

            // Null, empty and whitespace-only strings give null without any decoding.
            if (s != null && s.Trim() != "" && s.Length > 0)
            {
                // Any failure here yields null: invalid Base64, a null or wrong type, or XML that
                // does not match the type.
                try
                {
                    using (StringReader reader = new StringReader(Encoding.UTF8.GetString(Convert.FromBase64String(s))))
                    {
                        var serializer = new XmlSerializer(t);
                        output = serializer.Deserialize(reader);
                    }

                    return output;
                }
                catch (Exception)
                {
                }
            }
            return output;

        }
        #endregion

        /// <summary>
        /// Adjusts the sort index.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <param name="newSortIndex">The new sort index.</param>
        public void AdjustSortIndex(int ID, int newSortIndex)
        {
            Exception exc = null;
            using (var db = new IntegrationWizardEventSubItemEntities(Connection))
            {

                try
                {

                    // SortIndex is stored as given, and no other rows are shifted, so equal
                    // indices fall back to ID order in GetEvent.
                    var item = db.IntegrationWizardEventSubItems.Single(k => k.ID == ID);
                    item.SortIndex = newSortIndex;
                    db.SaveChanges();


                    LogItem("even sub type  `" + ID + "` Updated.", Priority.Low, TraceEventType.Information, 1);
                }
                catch (Exception q)
                {
                    exc = new Exception("Error updating event sub type: " + q.Message + Environment.NewLine + GetException(q), q);
                    LogItem(exc.Message, Priority.Medium, TraceEventType.Error, 2);
                }
            }
            if (exc != null) throw exc;


        }


    }
}
