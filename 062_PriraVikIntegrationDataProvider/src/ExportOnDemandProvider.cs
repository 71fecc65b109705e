/*
 * Stores and reads export-on-demand queue rows through an entity context, converting between the
 * database row (ExportOnDemand) and the EODExport business object. The constructor loads
 * connection settings once, and each public method then opens its own context over a new
 * connection, so no tracked entities carry over between calls. Field dictionaries are flattened
 * into one delimited string on write and parsed back on read. Most write methods catch a failure,
 * log it at high priority, and rethrow a wrapped exception only after the context has been
 * disposed. Bulk deletes first collect IDs, then remove each one through the single-ID Delete.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace PriraVik.Integration.DataProvider
{
    public static class Extensions
    {
        /// <summary>
        /// pageNumber is zero-based: page 2 with a length of 50 skips 100 rows and takes the next
        /// 50. The source should be ordered first so pages do not overlap, which is why Get orders
        /// by ID before calling this.
        /// </summary>
        public static IQueryable<T> Paging<T>(this IQueryable<T> source, int pageNumber, int pageLength)
        {
            return source.Skip(pageNumber * pageLength).Take(pageLength);
        }
    }

    public class ExportOnDemandProvider : IImportableProvider, IExportOnDemand
    {
        string _connectionString;
        string _provider;
        private ILogger _logger;
        /// <summary>
        /// devider separates entries and fieldDevider separates a key from its value, so
        /// {"A":"1","B":"2"} is stored as "A{value}:1&lt;~||~&gt;B{value}:2&lt;~||~&gt;".
        /// </summary>
        private string devider = "<~||~>";
        private string fieldDevider = "{value}:";

        public ExportOnDemandProvider(ILogger logger)
        {

            // The settings are read only here; every later Connection get reuses the stored string
            // and provider name.
            DatabaseConnection _dbSettings = new DatabaseConnection();
            _dbSettings.Load();
            this._connectionString = _dbSettings.ConnectionString;
            this._provider = _dbSettings.Provider;
            _logger = logger;
        }

        #region "IDataProvider Implementations"

        /// <summary>
        /// Each get creates a new connection from the provider factory. Nothing is cached, so every
        /// context built from it gets its own connection.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory _dbProviderFactory = DbProviderFactories.GetFactory(this._provider);
                DbConnection connection = _dbProviderFactory.CreateConnection();
                connection.ConnectionString = this._connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Returns false when the constructor received a null logger, so LogItem does nothing in
        /// that case instead of dereferencing it.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }

        #endregion

        #region "Private methods"

        /// <summary>
        /// Keys and values are trimmed, and a null value leaves an empty value after the key
        /// separator. Every entry, including the last, is followed by devider. A null or empty
        /// dictionary yields "". FormatFieldValue can only recover entries whose keys and values
        /// contain neither separator.
        /// </summary>
        private string FormatFieldValues(Dictionary<string, string> d)
        {
            var formattedValues = "";

            if (d != null)
            {
                foreach (var keyValue in d)
                {
                    var value = keyValue.Key.Trim() + fieldDevider;
                    if (keyValue.Value != null)
                    {
                        value += keyValue.Value.Trim();
                    }
                    formattedValues += value + devider;
                }
            }
            return formattedValues;
        }

        /// <summary>
        /// Reverses FormatFieldValues. RemoveEmptyEntries drops the empty piece after the trailing
        /// devider. In each entry the first part is the key and the second is the value. An entry
        /// without fieldDevider becomes a key with value "". A repeated key makes Dictionary.Add
        /// throw. A null or empty input gives an empty dictionary.
        /// </summary>
        private Dictionary<string, string> FormatFieldValue(string s)
        {
            var values = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(s))
            {
                var fields = s.Split(new string[] { devider }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var field in fields)
                {
                    var valuse = field.Split(new string[] { fieldDevider }, StringSplitOptions.None);
                    var key = "";
                    var value = "";
                    if (valuse.Length > 0)
                    {
                        key = valuse[0];
                        if (valuse.Length > 1)
                        {
                            value = valuse[1];
                        }
                        if (String.IsNullOrEmpty(value))
                            value = "";
                        values.Add(key, value);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// A null row yields an empty EODExport rather than null, so callers always receive an
        /// object.
        /// </summary>
        private EODExport FormatItem(ExportOnDemand export)
        {
            if (export == null)
                return new EODExport();

            var item = new EODExport()
            {
                DatabaseID = export.ID,
                Deleted = export.Deleted,
                Exported = export.Exported,
                ExportFields = FormatFieldValue(export.FieldValues),
                IntegrationProfileID = export.IntegrationID,
                ProcessTime = export.InsertDate,
                TrackingNumberOrUniqueID = export.UniqueIDOrTrackingNumber,
                ExportedTime = export.LastExportedTime,
                ObjectType = export.ObjectType
            };
            return item;
        }

        #endregion

        #region "IExportOnDemand Implementations "

        /// <summary>
        /// New rows always start as not deleted and not exported, stamped with local time. The
        /// tracking number is trimmed and upper-cased so lookups that normalize their argument the
        /// same way will match.
        /// </summary>
        public bool Insert(EODExport export)
        {
            Exception ex = null;
            bool retVal = false;

            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                try
                {
                    var item = new ExportOnDemand();
                    item.Deleted = false;
                    item.Exported = false;
                    item.InsertDate = DateTime.Now;
                    item.IntegrationID = export.IntegrationProfileID;
                    item.UniqueIDOrTrackingNumber = export.TrackingNumberOrUniqueID.Trim().ToUpper();
                    item.FieldValues = FormatFieldValues(export.ExportFields);
                    item.ObjectType = export.ObjectType;

                    context.ExportOnDemands.Add(item);
                    context.SaveChanges();
                    retVal = true;
                    LogItem("EOD export item `" + item.UniqueIDOrTrackingNumber + "` Added.");
                }
                catch (Exception e)
                {
                    // The original exception is kept as InnerException. A null export or a null
                    // tracking number fails inside the try and is wrapped here the same way.
                    ex = new Exception("Error adding YourItem. " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            #region "Exception Handling"
            // The exception is thrown only here, after the using block has disposed the context.
            if (ex != null)
            {
                throw ex;
            }
            #endregion

            return retVal;
        }
        public void Delete(int ID)
        {
            Exception ex = null;
            using (var context = new ExportOnDemandEntities(this.Connection))
            {

                try
                {
                    // If no row has this ID, nothing is removed and no error is raised.
                    // SaveChanges still runs.
                    foreach (var item in context.ExportOnDemands.Where(item => item.ID == ID))
                    {
                        context.ExportOnDemands.Remove(item);
                        LogItem("Export on demand `" + ID + "` deleted.");
                    }
                    context.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting export on demand item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion
        }

        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Link Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// IDs are read in one short-lived context, and each row is then deleted in its own context
        /// by Delete(int). A failure on one ID is swallowed after Delete(int) has logged it, so the
        /// remaining IDs are still processed.
        /// </summary>
        public void Delete()
        {

            List<int> ids = new List<int>();
            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                ids = context.ExportOnDemands.Select(a => a.ID).ToList();
            }
            foreach (var a in ids)
            {
                try
                {
                    this.Delete(a);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// The argument is trimmed and upper-cased, as in Get(string), to match the stored value.
        /// </summary>
        public void Delete(string uniqueID)
        {
            // A null or empty argument returns without touching the database.
            if (String.IsNullOrEmpty(uniqueID))
                return;

            List<int> ids = new List<int>();
            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                ids = context.ExportOnDemands.Where(a => a.UniqueIDOrTrackingNumber == uniqueID.Trim().ToUpper()).Select(a => a.ID).ToList();
            }
            foreach (var a in ids)
            {
                // Unlike Delete(), an exception from any single delete propagates and stops the
                // loop, so later rows stay in place.
                Delete(a);
            }
        }
        /// <summary>
        /// A null p returns an empty list. Failures, including the None case, are rethrown
        /// unwrapped. An ExportType value with no case keeps the unfiltered query, which spans
        /// every integration.
        /// </summary>
        public List<EODExport> Get(ExportParameters p)
        {
            var retVal = new List<EODExport>();
            Exception ex = null;

            if (p != null)
            {
                using (var context = new ExportOnDemandEntities(this.Connection))
                {
                    try
                    {
                        var query = context.ExportOnDemands.Select(a => a);
                        switch (p.ExportType)
                        {
                            case EODExportTypes.None:
                                throw new Exception("Error an export method must be selected.");
                            case EODExportTypes.AllSinceLastExport:
                                query = context.ExportOnDemands.Where(a => a.Exported == false && a.IntegrationID == p.MappingID);
                                break;
                            case EODExportTypes.DateRange:
                                // The range is widened to whole days: the start becomes 00:00:01
                                // on the start day and the end becomes 23:59:59 on the end day,
                                // whatever times the parameters carry.
                                DateTime startDate = new DateTime(p.StartRange.Year, p.StartRange.Month, p.StartRange.Day, 0, 0, 1);
                                DateTime EndDate = new DateTime(p.EndRange.Year, p.EndRange.Month, p.EndRange.Day, 23, 59, 59);
                                query = context.ExportOnDemands.Where(a => a.InsertDate >= startDate && a.InsertDate <= EndDate && a.IntegrationID == p.MappingID);
                                break;
                            case EODExportTypes.Everything:
                                query = context.ExportOnDemands.Where(a => a.IntegrationID == p.MappingID);
                                break;
                        }

                        // Ordering by ID before Skip/Take keeps pages stable between calls.
                        // PageIndex is zero-based.
                        query = Extensions.Paging(query.OrderBy(a => a.ID), p.PageIndex, p.PageSize);

                        // Enumerating runs the query, and each row is converted by FormatItem.
                        foreach (var item in query)
                        {
                            retVal.Add(FormatItem(item));
                        }

                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion

            return retVal;
        }
        /// <summary>
        /// Returns every row for every integration, with no filtering or paging.
        /// </summary>
        public List<EODExport> Get()
        {
            var retVal = new List<EODExport>();

            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                foreach (var item in context.ExportOnDemands.Select(a => a))
                {
                    retVal.Add(FormatItem(item));
                }
            }

            return retVal;
        }
        public List<EODExport> Get(string uniqueID)
        {
            var retVal = new List<EODExport>();

            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                // Only the argument is normalized, because Insert and Update store the value
                // already trimmed and upper-cased.
                foreach (var item in context.ExportOnDemands.Where(a => a.UniqueIDOrTrackingNumber == uniqueID.Trim().ToUpper()))
                {
                    retVal.Add(FormatItem(item));
                }
            }

            return retVal;
        }
        public EODExport Get(int ID)
        {
            Exception ex = null;
            EODExport retVal = null;
            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                // Materialized before counting, so both zero matches and several matches lead to
                // the same exception.
                var items = context.ExportOnDemands.Where(a => a.ID == ID).ToList();
                if (items.Count == 1)
                {
                    retVal = FormatItem(items[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion

            return retVal;
        }

        /// <summary>
        /// Single throws when no row or more than one row matches. That exception is caught and
        /// rethrown wrapped, like any save failure.
        /// </summary>
        public void UpdateExportedFlag(int ID)
        {
            Exception ex = null;
            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                try
                {
                    var item = context.ExportOnDemands.Single(a => a.ID == ID);
                    item.Exported = true;
                    item.LastExportedTime = DateTime.Now;
                    context.SaveChanges();

                    LogItem("EOD Export  export flag `" + ID + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Your Item: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// Batch form of UpdateExportedFlag: marks every queued item whose ID is in the list as
        /// exported now, in one save. IDs that are not queued are skipped.
        /// </summary>
        public void UpdateExportedFlag(List<int> id)
        {
            Exception ex = null;
            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                try
                {
                    // One timestamp is shared by every row in the batch. An empty list updates
                    // nothing, but the log line is still written.
                    DateTime now = DateTime.Now;
                    foreach (var item in context.ExportOnDemands.Where(a => id.Contains(a.ID)).ToList())
                    {
                        item.Exported = true;
                        item.LastExportedTime = now;
                    }
                    context.SaveChanges();

                    // The message lists the IDs that were requested, including any that matched no
                    // row.
                    LogItem("EOD Export  export flags `" + string.Join(",", id) + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Your Item: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// An explicit interface implementation, so it is reachable only through IExportOnDemand.
        /// Both sides are trimmed and upper-cased, so rows stored before normalization also match.
        /// It only sets Deleted; the rows remain, and none of the Get methods filter on that flag.
        /// </summary>
        void IExportOnDemand.UpdateDeletedFlag(string UniqueID)
        {
            Exception ex = null;
            if (String.IsNullOrEmpty(UniqueID))
                return;

            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                try
                {
                    foreach (var item in context.ExportOnDemands.Where(a => a.UniqueIDOrTrackingNumber.ToUpper().Trim() == UniqueID.Trim().ToUpper()))
                    {
                        item.Deleted = true;
                    }
                    context.SaveChanges();

                    LogItem("EOD Export update delete flag `" + UniqueID + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Your Item: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion
        }
        /// <summary>
        /// Does nothing when DatabaseID has no value. Otherwise it resets Deleted and Exported to
        /// false and InsertDate to now, so the row is queued again for AllSinceLastExport and falls
        /// within today's date range. LastExportedTime is left unchanged.
        /// </summary>
        public void Update(EODExport export)
        {
            Exception ex = null;
            if (!export.DatabaseID.HasValue)
                return;

            using (var context = new ExportOnDemandEntities(this.Connection))
            {
                try
                {
                    // Single throws when the ID is missing, and that exception is wrapped by the
                    // catch below.
                    var item = context.ExportOnDemands.Single(a => a.ID == export.DatabaseID.Value);
                    item.Deleted = false;
                    item.Exported = false;
                    item.InsertDate = DateTime.Now;
                    item.IntegrationID = export.IntegrationProfileID;
                    item.UniqueIDOrTrackingNumber = export.TrackingNumberOrUniqueID.Trim().ToUpper();
                    item.FieldValues = FormatFieldValues(export.ExportFields);
                    item.InsertDate = DateTime.Now;
                    item.ObjectType = export.ObjectType;

                    context.SaveChanges();

                    LogItem("EOD Export  `" + export.DatabaseID.Value + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Your Item: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            #region "Exception Handling"
            if (ex != null)
            {
                throw ex;
            }
            #endregion
        }

        #endregion        

        /// <summary>
        /// Ignores all its arguments and deletes every queued row, for every integration, through
        /// Delete().
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            this.Delete();
        }
        /// <summary>
        /// Only rejects null; nothing is written to the store.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
                throw new Exception("Can not null object into the data store");
        }

    }
}
