/*
 * Stores, reads and deletes data provider type definitions through an Entity Framework context,
 * converting between the Models.DataProviderType that callers use and the DataProviderType entity
 * in the table. The constructor reads the connection string and provider name once, and each
 * operation then builds a new connection through Connection and disposes its own
 * DataProviderEntities. Insert and Update encode a record the same way: they pack two booleans
 * into AdditionalFlags, join driver keywords with pipes and default the bool format. FormatItem
 * reverses that encoding on every read. Write operations log their outcome and rethrow any
 * failure, wrapped, only after the context has been disposed.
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
    /// Handles communication to the database.
    /// </summary>
    public class DataProviderProvider : IDataProviderProvider
    {
        //Database requirements.
        string _connectionString;
        /// <summary>
        /// Both values come from the saved connection settings at construction, so an existing
        /// instance does not see later changes to those settings.
        /// </summary>
        string _provider;

        /// <summary>
        /// Stored in the Driver column when an item is written by Insert with no driver. FormatItem
        /// turns it back into an empty string, so callers never see it.
        /// </summary>
        private string _NO_PROVIDER = "NO_DRIVER";

        /// <summary>
        /// May stay null, and then LogItem writes nothing.
        /// </summary>
        private ILogger _logger = null;


        public DataProviderProvider(ILogger logger)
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
                // Each read of this property creates a new, unopened connection from the
                // provider's factory, so every context gets its own connection.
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
            // False when no logger was supplied, so LogItem never dereferences a null logger.
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }


        /// <summary>
        /// Formats the text to be saved in the AdditionalFlags field.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private string FormatFlags(Models.DataProviderType t)
        {
            // Flags are positional: character 0 is SchemaNameRequiredOnFields and character 1 is
            // SemiColonOnEnd, the order in which FormatItem reads them. For example, true and
            // false give "10". A new flag has to go at the end so that existing rows still decode.
            string ret = "";

            AppendFlag(ref ret, t.SchemaNameRequiredOnFields);
            AppendFlag(ref ret, t.SemiColonOnEnd);

            return ret;
        }

        /// <summary>
        /// Helper method used to save a single bool as a flag in the AdditionalFlags.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="value"></param>
        private void AppendFlag(ref string s, bool value)
        {
            if (value)
                s += "1";
            else
                s += "0";
        }


        #region insert

        /// <summary>
        /// Inserts the item into the database, returning the DB id.
        /// </summary>
        /// <param name="t">Item to save to the database.</param>
        /// <returns>Returns the id of the item saved.  On failure will return -1.</returns>
        public int Insert(Models.DataProviderType t)
        {

            // A failure is kept in error and thrown after the using block, so the context is
            // disposed before the caller sees the exception.
            Exception error = null;
            int ret = -1;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    var saveI = new DataProviderType();
                    saveI.BoolEncloser = t.BoolEncloser;
                    saveI.DateEncloser = t.DateEncloser;
                    saveI.DateFormat = t.DateFormat;
                    saveI.Driver = t.Driver;
                    saveI.ProviderUniqueID = t.ProviderGUID;
                    saveI.InsertAllowed = t.InsertAllowed;
                    // Set to the current local time. Update overwrites it as well.
                    saveI.InsertDate = DateTime.Now;
                    saveI.Name = t.Name;
                    saveI.NumericEncloser = t.NumericEncloser;
                    saveI.StoredProcedureAllowed = t.StoredProcedureAllowed;
                    saveI.StringEncloser = t.StringEncloser;
                    // The model's TableQualifier is kept in the TableEncloser column, and
                    // FormatItem maps it back.
                    saveI.TableEncloser = t.TableQualifier;
                    saveI.TableNameRequiredOnFields = t.TableNameRequiredOnFields;
                    saveI.UpdateAllowed = t.UpdateAllowed;
                    saveI.AdditionalFlags = FormatFlags(t);
                    // A null or empty driver is saved as the placeholder value instead.
                    if (saveI.Driver == null || saveI.Driver == "")
                        saveI.Driver = _NO_PROVIDER;
                    // A bool format is kept, trimmed, only if it contains a pipe separating the
                    // two words. " yes|no " is saved as "yes|no", while "yes", a blank value or
                    // null falls back to "true|false".
                    if (t.BoolFormat != null && t.BoolFormat.Trim() != "" && t.BoolFormat.Contains("|"))
                        saveI.BoolFormat = t.BoolFormat.Trim();
                    else
                        saveI.BoolFormat = "true|false";

                    // Keywords get pipes on both sides: ["DSN","UID"] becomes "|DSN|UID|" and an
                    // empty list becomes "|". A null DriverKeyWords makes the loop throw, and the
                    // catch below wraps that exception.
                    string boolKeywords = "|";
                    foreach (var b in t.DriverKeyWords)
                        boolKeywords += b + "|";
                    saveI.DriverKeyWords = boolKeywords;

                    s.DataProviderTypes.Add(saveI);
                    s.SaveChanges();
                    // The ID is the key generated by the database, which SaveChanges fills in on
                    // the entity.
                    ret = saveI.ID;

                    LogItem("Add Data Provider `" + saveI.ID + "` Added.", Priority.High, TraceEventType.Information, 1);
                }
                catch (Exception e)
                {
                    error = new Exception("Error adding Data Provider. " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.Core, TraceEventType.Warning, 2);
                }
            }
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
                    // If no row matches, nothing is removed and SaveChanges still runs without
                    // error.
                    foreach (var a in s.DataProviderTypes.Where(t => t.ID == ID))
                    {
                        s.DataProviderTypes.Remove(a);
                        LogItem("Data Provider`" + ID + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }
                    s.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception("Error deleting Data Provider Item: " + e.Message.ToString(), e);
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
            // Messages go out under a fixed source name. Nothing is written when no logger was
            // supplied or the logger reports logging as disabled.
            if (loggingEnabled)
                _logger.Log(message, "Import Provider ODBC", p, id, e);
        }


        #endregion

        /// <summary>
        /// Deletes all items from the table.
        /// </summary>
        public void Delete()
        {

            // IDs are read in a short-lived context first, and then each row is deleted through
            // Delete(int) with its own context and save. A failure on one row is ignored so the
            // rest are still attempted, and nothing is reported to the caller.
            List<int> IDs = new List<int>();
            using (DataProviderEntities context = new DataProviderEntities(this.Connection))
            {
                var IDList = (from a in context.DataProviderTypes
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
        public List<Models.DataProviderType> Get()
        {

            // There is no try block here, so database errors reach the caller unwrapped and
            // unlogged.
            var ret = new List<Models.DataProviderType>();
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {

                var ret2 = from a in s.DataProviderTypes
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
        public Models.DataProviderType Get(int ID)
        {
            Exception error = null;
            Models.DataProviderType toRet = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                var g = s.DataProviderTypes.Where(a => a.ID == ID);
                List<DataProviderType> ret = g.ToList();
                // Exactly one match is required. Zero matches throw the same exception as
                // duplicates do.
                if (ret.Count == 1)
                    toRet = FormatItem(ret[0]);
                else
                    error = new Exception("A unique item was not returned from the database.");
            }
            if (error != null)
                throw error;

            return toRet;
        }


        /// <summary>
        /// Gets a single database entry by its provider ID.
        /// </summary>
        /// <returns></returns>
        public Models.DataProviderType Get(string providerID)
        {
            Exception error = null;
            Models.DataProviderType toRet = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                var g = s.DataProviderTypes.Where(a => a.ProviderUniqueID == providerID);
                var ret = g.ToList();
                // Unlike Get(int), this accepts duplicates and returns the first row. No ordering
                // is applied, so the database decides which row comes first. No match throws.
                if (ret.Count > 0)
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
        /// <param name="t"></param>
        public void Update(Models.DataProviderType t)
        {

            Exception error = null;
            using (DataProviderEntities s = new DataProviderEntities(this.Connection))
            {
                try
                {
                    //Get the item to update in the database.
                    var updateI = s.DataProviderTypes.Single(a => a.ID == t.DatabaseID);
                    
                    //Update it from the local model.
                    updateI.ProviderUniqueID = t.ProviderGUID;
                    updateI.BoolEncloser = t.BoolEncloser;
                    updateI.DateEncloser = t.DateEncloser;
                    updateI.DateFormat = t.DateFormat;
                    updateI.Driver = t.Driver;
                    updateI.InsertAllowed = t.InsertAllowed;
                    // InsertDate is reset on every update, so it holds the time of the last write
                    // rather than of creation.
                    updateI.InsertDate = DateTime.Now;
                    updateI.Name = t.Name;
                    updateI.NumericEncloser = t.NumericEncloser;
                    updateI.StoredProcedureAllowed = t.StoredProcedureAllowed;
                    updateI.StringEncloser = t.StringEncloser;
                    updateI.TableNameRequiredOnFields = t.TableNameRequiredOnFields;
                    updateI.UpdateAllowed = t.UpdateAllowed;
                    updateI.TableEncloser = t.TableQualifier;
                    // The same flag, bool format and keyword encoding as Insert is used, so
                    // FormatItem decodes rows from either path.
                    updateI.AdditionalFlags = FormatFlags(t);
                    if (t.BoolFormat != null && t.BoolFormat.Trim() != "" && t.BoolFormat.Contains("|"))
                        updateI.BoolFormat = t.BoolFormat.Trim();
                    else
                        updateI.BoolFormat = "true|false";

                    string boolKeywords = "|";
                    foreach (var b in t.DriverKeyWords)
                        boolKeywords += b + "|";
                    updateI.DriverKeyWords = boolKeywords;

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
        private Models.DataProviderType FormatItem(DataProviderType a)
        {
            // A null entity maps to null.
            if (a == null)
                return null;

            var retI = new Models.DataProviderType();
            retI.BoolEncloser = a.BoolEncloser;
            retI.DatabaseID = a.ID;
            retI.DateEncloser = a.DateEncloser;
            retI.DateFormat = a.DateFormat;
            retI.Driver = a.Driver;
            retI.InsertAllowed = a.InsertAllowed;
            retI.InsertDate = a.InsertDate;
            retI.Name = a.Name;
            retI.NumericEncloser = a.NumericEncloser;
            retI.StoredProcedureAllowed = a.StoredProcedureAllowed;
            retI.StringEncloser = a.StringEncloser;
            retI.TableNameRequiredOnFields = a.TableNameRequiredOnFields;
            retI.UpdateAllowed = a.UpdateAllowed;
            retI.ProviderGUID = a.ProviderUniqueID;
            retI.TableQualifier = a.TableEncloser;
            
            // When AdditionalFlags is null, both flags keep the model's defaults. When a character
            // is missing, the matching flag becomes true, and any character other than '1' means
            // false. For example, "1" gives true and true, "0" gives false and true, and "" gives
            // true and true.
            if (a.AdditionalFlags != null)
            {
                if (a.AdditionalFlags.Length > 0)
                {
                    if (a.AdditionalFlags[0] == '1')
                        retI.SchemaNameRequiredOnFields = true;
                    else
                        retI.SchemaNameRequiredOnFields = false;
                }
                else
                    retI.SchemaNameRequiredOnFields = true;

                if (a.AdditionalFlags.Length > 1)
                {
                    if (a.AdditionalFlags[1] == '1')
                        retI.SemiColonOnEnd = true;
                    else
                        retI.SemiColonOnEnd = false;
                }
                else
                    retI.SemiColonOnEnd = true;
            }


            // This is the same fallback as on write, so rows saved by other means still get a
            // usable bool format.
            if (a.BoolFormat != null && a.BoolFormat.Trim() != "" && a.BoolFormat.Contains("|"))
                retI.BoolFormat = a.BoolFormat.Trim();
            else
                retI.BoolFormat = "true|false";
            // Empty entries from the surrounding pipes are dropped: "|DSN|UID|" gives
            // ["DSN","UID"] and "|" gives an empty array. A null column leaves the model's
            // default.
            if (a.DriverKeyWords != null)
                retI.DriverKeyWords = a.DriverKeyWords.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // Reverses the placeholder written by Insert, so callers see an empty driver.
            if (retI.Driver == _NO_PROVIDER)
                retI.Driver = "";

            return retI;

        }


        #endregion

    }

}
