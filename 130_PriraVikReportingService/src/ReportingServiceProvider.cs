/*
 * Stores, finds, updates and deletes ReportingServiceUpload rows through the AllEntities context,
 * using a connection built from the loaded DatabaseConnection settings. Each public method opens
 * its own short-lived context over a fresh connection from the Connection property and disposes it
 * before returning. Insert encrypts the account number with a randomly chosen injection index that
 * is saved on the row, and Get(twi) uses that index to decrypt stored accounts when matching a
 * writeback. Insert, both Delete overloads and Update log failures through the optional logger
 * when logging is enabled. PurgeSource empties the table by listing every ID and deleting each row
 * on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Practices.Prism.Events;
using Unity;


using PriraVik.Data.SQLProvider; 
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Infrastructure = PriraVik.Reporting.Service;

namespace PriraVik.Reporting.Service
{
    public class ReportingServiceProvider : IImportableProvider, IReportingServiceProvider
    {
        /// <summary>
        /// Connection string and provider invariant name are loaded once in the constructor, and
        /// every read of Connection reuses them.
        /// </summary>
        string _connectionString;
        string _provider;
        /// <summary>
        /// May be null; loggingEnabled and each error handler check for that before logging.
        /// </summary>
        ILogger _logger;
        IEventAggregator _eventaggregator;
        public ReportingServiceProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // Settings are read once here and copied into fields, so this instance keeps the
            // values it saw at construction.
            DatabaseConnection SQLConfig = new DatabaseConnection();
            SQLConfig.Load();
            _connectionString = SQLConfig.ConnectionString;
            _provider = SQLConfig.Provider;

            _logger = logger;
            _eventaggregator = eventaggregator;


        }

        public DbConnection Connection
        {
            get
            {

                // Each read builds a new, unopened connection from the provider factory; nothing
                // is cached, so every context gets its own connection.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                var conn = factory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }
        private bool loggingEnabled
        {
            get
            {
                // A missing logger counts as logging disabled, which lets LogItem be called
                // without its own null check.
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }
        #region IReportingServiceProvider Members

        public void Insert(TransactionWritebackInformation writeback)
        {
            Exception ex = null;
            // The context is disposed at the end of this block whether or not saving succeeds.
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                try
                {
                    Infrastructure.ReportingServiceUpload mySettings = new Infrastructure.ReportingServiceUpload();

                    mySettings.UniqueID = writeback.UniqueID;

                    // Encrypt the value here, so we store encrypted value in the database
                    mySettings.InjectionIndex = PriraVik.Data.SQLProvider.DBEncryptionHelper.RandomIndex(9);
                    // The salt is built from the stored index with length 9, the same pair
                    // Get(twi) passes to CreateNewSalt before decrypting; changing either side
                    // alone would stop stored accounts from matching.
                    var injection = PriraVik.Data.SQLProvider.DBEncryptionHelper.CreateNewSalt(mySettings.InjectionIndex.Value, 9);
                    mySettings.AccountNumber = PriraVik.Data.SQLProvider.DBEncryptionHelper.Encrypt(writeback.AccountNumber, injection);
                    mySettings.Meter = writeback.MeterNumber;
                    // Module name and service are cut to 50 characters, so a 60-character module
                    // name keeps its first 50; source is stored at full length.
                    mySettings.ModuleName = CheckLength(writeback.ModuleName, 50);
                    // Stored upper-cased, and Get(twi) upper-cases it the same way before matching.
                    mySettings.Source = writeback.Transaction.TransactionSource.ToString().ToUpper();
                    mySettings.Service = CheckLength(writeback.Transaction.Service.ToString(), 50);
                    // A zero or negative count is stored as 1, so Count = 0 or -2 gives 1 while
                    // Count = 5 stays 5.
                    mySettings.Count = writeback.Transaction.Count > 0 ? writeback.Transaction.Count : 1;
                    mySettings.ReturnLabel = writeback.ReturnLabel;
                    mySettings.RalriNia = writeback.RalriNia;
                    // Only the date part is kept, and Get(twi) matches against today's date, so
                    // that lookup finds a row only on the day it was inserted.
                    mySettings.TransactionDate = DateTime.Now.Date;
                    mySettings.ProcessingType = writeback.ProcessingType.ToString().ToUpper();
                    Infrastructure.ReportingServiceUpload ret = entity.ReportingServiceUpload.Add(mySettings);
                    entity.SaveChanges();
                    LogItem("Your Item `" + mySettings.ID.ToString() + "` Added.");
                }
                catch (Exception exc)
                {
                    // Errors here, including a NullReferenceException from CheckLength on a null
                    // module name, are logged with the inner exception message appended directly
                    // after the outer one, with no separator.
                    if (_logger != null && _logger.LoggingEnabled())
                    {
                        string message = exc.Message;
                        if (exc.InnerException != null)
                        {
                            message += exc.InnerException.Message;
                        }
                        _logger.Log("ReportingServiceProvider.Insert error:\n" + message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                    }
                }
            }//using

            if (!(ex == null))
                throw ex;
        }


        /// <summary>
        /// Returns at most length characters; shorter strings come back unchanged and a null input
        /// throws on the Length check.
        /// </summary>
        string CheckLength(string input, int length)
        {
            if (input.Length > length)
                input = input.Substring(0, length);
            return input;
        }

        public void Delete(string UniqueID)
        {
            Exception ex = null;
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                try
                {
                    // Removes every row with this UniqueID and writes one log line per removed
                    // row; with no match nothing is removed and SaveChanges has nothing to write.
                    foreach (var item in entity.ReportingServiceUpload.Where(p => p.UniqueID == UniqueID))
                    {
                        entity.ReportingServiceUpload.Remove(item);
                        LogItem("Example ID `" + UniqueID + "` deleted.");
                    }
                    entity.SaveChanges();
                }
                catch (Exception exc)
                {
                    if (_logger != null && _logger.LoggingEnabled())
                    {
                        string message = exc.Message;
                        if (exc.InnerException != null)
                        {
                            message += exc.InnerException.Message;
                        }
                        _logger.Log("ReportingServiceProvider.Delete error:\n" + message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                    }
                }
            }//using

            if (!(ex == null))
                throw ex;

        }
        public void Delete(int ID)
        {
            Exception ex = null;

            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                try
                {
                    // Same pattern as Delete(string), selecting rows by the numeric ID instead.
                    foreach (var item in entity.ReportingServiceUpload.Where(p => p.ID == ID))
                    {
                        entity.ReportingServiceUpload.Remove(item);
                        LogItem("Example ID `" + ID.ToString() + "` deleted.");
                    }
                    entity.SaveChanges();
                }
                catch (Exception exc)
                {
                    if (_logger != null && _logger.LoggingEnabled())
                    {
                        string message = exc.Message;
                        if (exc.InnerException != null)
                        {
                            message += exc.InnerException.Message;
                        }
                        _logger.Log("ReportingServiceProvider.Delete error:\n" + message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                    }
                }
            }//using

            if (!(ex == null))
                throw ex;

        }

        /// <summary>
        /// By default messages are logged at High priority as an Error event with id 1, including
        /// success messages such as additions and deletions.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Error, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PriraVik Reporting Service", p, id, e);
            }
        }
        public void Delete()
        {
            List<int> list = new List<int>();
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                // The IDs are read into a list and this context is disposed before any deletion,
                // so each Delete(int) below runs in its own context and connection.
                var data = entity.ReportingServiceUpload.Select(a => a.ID);
                list = data.ToList();
            }
            foreach (var item in list)
            {
                try
                {
                    // Each row is deleted separately, so a failure on one row does not stop the
                    // rest from being attempted.
                    Delete(item);
                }
                catch (Exception ex)
                { }
            }
        }

        public List<Infrastructure.ReportingServiceUpload> Get()
        {
            List<Infrastructure.ReportingServiceUpload> col = new List<Infrastructure.ReportingServiceUpload>();
            IQueryable<Infrastructure.ReportingServiceUpload> query;
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                query = entity.ReportingServiceUpload.Select(a => a);
                // Enumerating inside the using block loads every row before the context is
                // disposed; an empty table yields an empty list.
                foreach (Infrastructure.ReportingServiceUpload item in query)
                {
                    col.Add(item);
                }
            }

            return col;
        }
        public Infrastructure.ReportingServiceUpload Get(TransactionWritebackInformation twi)
        {
            // With no match this new, empty entity is returned rather than null.
            Infrastructure.ReportingServiceUpload ret = new Infrastructure.ReportingServiceUpload();
            IQueryable<Infrastructure.ReportingServiceUpload> query;
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                var day = DateTime.Now.Date;
                // Upper-cased outside the query to compare with the form Insert stored.
                var source = twi.Transaction.TransactionSource.ToString().ToUpper();
                query = entity.ReportingServiceUpload.Where(a => a.UniqueID == twi.UniqueID
                    && a.ModuleName == twi.ModuleName
                     && a.Source == source
                     && a.Service == twi.Transaction.Service
                     && a.RalriNia == twi.RalriNia
                     && a.ReturnLabel == twi.ReturnLabel
                     && a.ProcessingType == twi.ProcessingType.ToString().ToUpper()
                     && a.TransactionDate == day);

                // The account has been encrypted, so we need to check it against everything that
                // fits the criteria above.  Since the account number is garbled ASCII, we need
                // to do the checking outside of LINQ expression
                foreach (var entry in query)
                {
                    var storeAccount = "";
                    // Rows flagged Encrypt are decrypted with a salt rebuilt from their own
                    // InjectionIndex; other rows are compared as stored.
                    if (entry.Encrypt)
                    {
                        var injection = entry.InjectionIndex.Value;
                        var salt = PriraVik.Data.SQLProvider.DBEncryptionHelper.CreateNewSalt(injection, 9);
                        storeAccount = PriraVik.Data.SQLProvider.DBEncryptionHelper.Decrypt(entry.AccountNumber, salt);
                    }
                    else storeAccount = entry.AccountNumber;
                    // When several rows carry the same account, the last matching one in
                    // enumeration order is returned.
                    if (storeAccount == twi.AccountNumber)
                    {
                        ret = entry;
                    }
                }

            }
            return ret;
        }
        public Infrastructure.ReportingServiceUpload Get(int ID)
        {
            Exception ex = null;
            Infrastructure.ReportingServiceUpload ret = null;
            IQueryable<Infrastructure.ReportingServiceUpload> query;
            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                query = entity.ReportingServiceUpload.Where(a => a.ID == ID);
                List<Infrastructure.ReportingServiceUpload> l = query.ToList<Infrastructure.ReportingServiceUpload>();
                // Exactly one row is required; zero or several rows raise an exception, which is
                // thrown after the context is disposed.
                if (l.Count == 1)
                {
                    ret = l[0];
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (!(ex == null))
                throw ex;

            return ret;
        }
        public void Update(Infrastructure.ReportingServiceUpload itemToUpdate)
        {
            Exception ex = null;

            using (Infrastructure.AllEntities entity = new Infrastructure.AllEntities(Connection))
            {
                try
                {
                    // Single throws when no row or several rows have this ID, and that error is
                    // logged; only Count is copied from itemToUpdate, all other stored fields stay
                    // as they are.
                    Infrastructure.ReportingServiceUpload _new = entity.ReportingServiceUpload.Single(p => p.ID == itemToUpdate.ID);
                    _new.Count = itemToUpdate.Count;
                    entity.SaveChanges();
                    LogItem("Your Item  `" + _new.ID.ToString() + "` Updated.");
                }
                catch (Exception exc)
                {
                    if (_logger != null && _logger.LoggingEnabled())
                    {
                        string message = exc.Message;
                        if (exc.InnerException != null)
                        {
                            message += exc.InnerException.Message;
                        }
                        _logger.Log("ReportingServiceProvider.Update error:\n" + message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
                    }
                }

            }//using

            if (!(ex == null))
                throw ex;
        }

        /// <summary>
        /// Copies account, count, module, service and source from a row into a new writeback, with
        /// the account number copied as stored; a null row gives null.
        /// </summary>
        private TransactionWritebackInformation FormatItem(Infrastructure.ReportingServiceUpload a)
        {
            if (a == null)
                return null;
            else
            {
                TransactionWritebackInformation to = new TransactionWritebackInformation();
                to.AccountNumber = a.AccountNumber;
                to.Transaction.Count = a.Count;
                to.ModuleName = a.ModuleName;
                to.Transaction.Service = a.Service;
                to.Transaction.TransactionSource = a.Source;
               
                return to;
            }
        }
        #endregion

        #region IImportableProvider Members

        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // All arguments are ignored, so every row is deleted regardless of user or group.
            Delete();
        }

        public void Import(object a, int? user, int? group)
        {
            //When we "Export" and Application Settings file and then attempt to import with these settings there is not business logic for the business object that stores the settings here.
            //Logic could be added to handle the a of a certain type and write out the contenst to their location

            //Currently the default implementation for all the writes and exports database locate other settings throughout the root of the database.

            if (a == null)
            {
                // Only null is rejected; any other object returns without writing anything.
                throw new Exception("Cannot import null object into the data store");
            }
        }

        #endregion
    }
}
