/*
 * Stores, reads and deletes the verbs attached to a data provider, converting between
 * Models.VerbItem and the DataProviderTypeVerb entity. As with the provider records, the
 * constructor reads the connection settings once and each operation opens its own context on a new
 * connection. Each write logs its outcome and rethrows failures, wrapped, after disposing the
 * context. Verbs belong to a provider through ProviderID: Insert requires it, GetProvider and
 * DeleteProvider filter on it, and Update leaves it unchanged. AllowedValues is stored as one
 * string with each value prefixed by "<|>", which FormatItem splits back into a list.
 */
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    /// <summary>
    /// Data access implementation of verbs
    /// </summary>
    public class DataProviderVerbProvider : IDataProviderVerbProvider
    {

        //Database requirements.
        string _connectionString;
        /// <summary>
        /// Captured from the saved connection settings at construction and not reloaded afterwards.
        /// </summary>
        string _provider;

        /// <summary>
        /// May stay null, and then LogItem writes nothing.
        /// </summary>
        private ILogger _logger = null;


        public DataProviderVerbProvider(ILogger logger)
        {
            DatabaseConnection s = new DatabaseConnection();
            s.Load();
            _connectionString = s.ConnectionString;
            _provider = s.Provider;

            _logger = logger;

        }

        /// <summary>
        ///Connection to the SQL database.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // Each access builds a new, unopened connection, so every context works on its own
                // connection.
                var factory = DbProviderFactories.GetFactory(_provider);

                var conn = factory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        /// <summary>
        /// Returns true if logging is enabled on the client.  Then will return false if the _logging component is empty.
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

        #region insert

        /// <summary>
        /// Inserts the item into the database, returning the DB id.
        /// </summary>
        /// <param name="y">Item to save to the database.</param>
        /// <returns>Returns the id of the item saved.  On failure will return -1.</returns>
        public int Insert(Models.VerbItem y)
        {
            int ret = -1;
            Exception error = null;

            // ProviderID is nullable on the model. A missing one is rejected before any connection
            // is made, and this exception is neither wrapped nor logged.
            if (y.ProviderID == null)
                throw new Exception("Data provider ID must be populated.");

            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    var add = new DataProviderTypeVerb();
                    add.Description = y.Description;
                    add.Encrypt = y.Encrypt;
                    add.ProviderID = y.ProviderID.Value;
                    add.Required = y.Required;
                    add.Verb = y.Verb;
                    add.File = y.FileBrowser;
                    add.Folder = y.FolderBrowser;

                    // Each value gets a "<|>" prefix: ["A","B"] becomes "<|>A<|>B" and an empty
                    // list becomes "". FormatItem drops empty pieces, so an empty string value
                    // does not survive a round trip, and a value containing "<|>" comes back
                    // split. A null AllowedValues makes the loop throw inside the try.
                    string allowed = "";
                    foreach (var a in y.AllowedValues)
                        allowed += "<|>" + a;
                    add.AllowedValues = allowed;

                    // Add returns the entity passed in, and SaveChanges sets its ID to the
                    // generated key.
                    DataProviderTypeVerb update = s.DataProviderTypeVerbs.Add(add);
                    s.SaveChanges();
                    ret = update.ID;

                    LogItem("Add Data Provider `" + add.ID + "` Added.", Priority.High, TraceEventType.Information, 1);
                }
                catch (Exception e)
                {
                    error = new Exception("Error adding Data Provider. " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.Core, TraceEventType.Warning, 2);
                }
            }
            // Thrown after the context is disposed, so the caller gets the wrapped exception with
            // the original as its inner exception.
            if (error != null)
                throw error;

            return ret;
        }

        #endregion


        #region delete
        /// <summary>
        /// Deletes the item from the database.
        /// </summary>
        /// <param name="ID"></param>
        public void Delete(int ID)
        {
            Exception error = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    // If no row matches, nothing is removed and the save still succeeds.
                    foreach (var a in s.DataProviderTypeVerbs.Where(t => t.ID == ID))
                    {
                        s.DataProviderTypeVerbs.Remove(a);
                        LogItem("Data Provider verb`" + ID + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }
                    s.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception("Error deleting Data Provider verb: " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.Core, TraceEventType.Warning, 2);
                }
            }
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Deletes all verbs relating to a particulat data provider.
        /// </summary>
        /// <param name="ID"></param>
        public void DeleteProvider(int ID)
        {
            // Removes every verb whose ProviderID equals ID. A provider with no verbs is not an
            // error. Each log line carries the provider ID, not the verb's own ID.
            Exception error = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    foreach (var a in s.DataProviderTypeVerbs.Where(t => t.ProviderID == ID))
                    {
                        s.DataProviderTypeVerbs.Remove(a);
                        LogItem("Data Provider verb`" + ID + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }
                    s.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception("Error deleting Data Provider verb: " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.Core, TraceEventType.Warning, 2);
                }
            }
            if (error != null)
                throw error;
        }

        #region Logging Module

        /// <summary>
        ///Logs a single item to logger if available.
        /// </summary>
        /// <param name="message">Message details.</param>
        /// <param name="p">Logger priority</param>
        /// <param name="e">Event type.</param>
        /// <param name="id">ID to be reported with.</param>
        private void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
                _logger.Log(message, "Import Provider ODBC", p, id, e);
        }
        #endregion

        /// <summary>
        /// Deletes all items from the table.
        /// </summary>
        public void Delete()
        {

            // IDs are collected first and then deleted one at a time through Delete(int), each
            // with its own context. A failing row is skipped silently and the loop goes on.
            List<int> IDs = new List<int>();
            using (DataProviderEntities context = new DataProviderEntities(this.Connection))
            {
                var IDList = (from a in context.DataProviderTypeVerbs
                              select a.ID);

                IDs = IDList.ToList();
            }
            foreach (var i in IDs)
            {
                try
                {
                    this.Delete(i);
                }
                catch (Exception) { }
            }

        }
        #endregion

        #region read

        /// <summary>
        /// Gets the full database entry.
        /// </summary>
        /// <returns></returns>
        public List<VerbItem> Get()
        {

            // There is no try block here, so errors reach the caller unwrapped and unlogged.
            var ret = new List<VerbItem>();
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {

                var ret2 = from a in s.DataProviderTypeVerbs
                           select a;
                foreach (var r in ret2)
                {
                    ret.Add(FormatItem(r));
                }

            }
            return ret;
        }


        /// <summary>
        /// Returns the verbs of one provider, or an empty list when it has none. This path never
        /// throws for a missing provider.
        /// </summary>
        public List<VerbItem> GetProvider(int id)
        {

            var ret = new List<VerbItem>();
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {

                var ret2 = from a in s.DataProviderTypeVerbs
                           where a.ProviderID == id
                           select a;
                foreach (var r in ret2)
                {
                    ret.Add(FormatItem(r));
                }

            }
            return ret;
        }

        /// <summary>
        /// Gets a single database entry by its database ID.
        /// </summary>
        /// <returns></returns>
        public VerbItem Get(int ID)
        {
            Exception error = null;
            VerbItem toRet = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                var g = s.DataProviderTypeVerbs.Where(a => a.ID == ID);
                List<DataProviderTypeVerb> ret = g.ToList();
                // Exactly one match is required. No match, or a duplicate ID, throws.
                if (ret.Count == 1)
                    toRet = FormatItem(ret[0]);
                else
                    error = new Exception("A unique item was not returned from the database.");
            }
            if (error != null)
                throw error;

            return toRet;
        }

        #endregion

        #region update
        /// <summary>
        /// Updates a single item on the database.
        /// </summary>
        /// <param name="y"></param>
        public void Update(Models.VerbItem y)
        {

            Exception error = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    //Get the item to update in the database.
                    var updateI = s.DataProviderTypeVerbs.Single(a => a.ID == y.DatabaseID);

                    //Update it from the local model.
                    updateI.Description = y.Description;
                    updateI.Encrypt = y.Encrypt;
                    updateI.Required = y.Required;
                    updateI.Verb = y.Verb;
                    updateI.File = y.FileBrowser;
                    updateI.Folder = y.FolderBrowser;

                    // Encoded the same way as in Insert, so FormatItem reads rows from either path
                    // alike.
                    string allowed = "";
                    foreach (var a in y.AllowedValues)
                        allowed += "<|>" + a;
                    updateI.AllowedValues = allowed;

                    //Save the changes to the database.
                    s.SaveChanges();

                    LogItem("Data Provider `" + updateI.ID + "` Updated.", Priority.High, TraceEventType.Information, 1);
                }
                catch (Exception e)
                {
                    error = new Exception("Error DataProvider Item: " + e.Message, e);
                    LogItem(error.Message, Priority.Core, TraceEventType.Warning, 2);
                }
            }
            if (error != null)
                throw error;
        }


        #endregion

        #region helpers

        /// <summary>
        /// Formats between the database item and a local item.
        /// </summary>
        /// <param name="a">Database item</param>
        /// <returns>Local item</returns>
        private Models.VerbItem FormatItem(DataProviderTypeVerb a)
        {
            if (a == null)
                return null;

            var retI = new Models.VerbItem();
            retI.DatabaseID = a.ID;
            retI.Description = a.Description;
            retI.Encrypt = a.Encrypt;
            retI.ProviderID = a.ProviderID;
            retI.Required = a.Required;
            retI.FileBrowser = a.File;
            retI.Verb = a.Verb;
            retI.FolderBrowser = a.Folder;

            // AllowedValues is always a list, and it is empty when the column is null or blank.
            retI.AllowedValues = new List<string>();
            if (a.AllowedValues != null)
            {
                // Splitting "<|>A<|>B" yields an empty first piece, which is discarded, leaving
                // ["A","B"].
                foreach (var s in a.AllowedValues.Split(new string[] { "<|>" }, StringSplitOptions.RemoveEmptyEntries))
                    retI.AllowedValues.Add(s);
            }

            return retI;

        }


        #endregion

    }
}
