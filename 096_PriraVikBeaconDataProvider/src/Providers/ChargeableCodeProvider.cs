/*
 * Stores and reads chargeable codes through an Entity Framework context, mapping each
 * BeaconChargeableCode row to and from the ChargeableCode business object. Every context is built
 * on a new connection made from the provider name and connection string read once in the
 * constructor. Insert, Update and Delete(int) catch any failure, log it at high priority with
 * event id 2, and throw a wrapped exception only after the context has been disposed. Import
 * type-checks its argument and forwards to Insert, while PurgeSource and the parameterless Delete
 * remove every row one ID at a time through Delete(int).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Infrastructure;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider.Entities;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Linq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Beacon.DataProvider.Providers
{
    public class ChargeableCodeProvider : IImportableProvider, IChargeableCodeProvider
    {
        /// <summary>
        /// Set only in the constructor; every connection this instance creates uses these values.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private ILogger _logger;

        public ChargeableCodeProvider(ILogger logger)
        {
            //Get Connection Info via client infrastructure
            DatabaseConnection DatabaseSetting = new DatabaseConnection();
            DatabaseSetting.Load();
            _connectionString = DatabaseSetting.ConnectionString;
            _provider = DatabaseSetting.Provider;

            _logger = logger;
        }

        public System.Data.Common.DbConnection Connection
        {
            get
            {
                // Each read of this property builds a new, unopened connection from the factory
                // named by _provider, so each context gets its own connection object.
                System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                System.Data.Common.DbConnection conn = factory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        private bool loggingEnabled
        {
            get
            {
                // A null logger turns logging off, so the provider still works when constructed
                // without one.
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        public void Insert(ChargeableCode code)
        {
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                try
                {
                    // Duplicates are judged by Code alone; this exception is raised inside the
                    // try, so callers receive it wrapped as an "Error adding Chargeable Code"
                    // exception and it is logged.
                    if (context.ChargeableCodes.Count(k => k.Code == code.Number) > 0)
                    {
                        //if this already exists, throw an ex
                        throw new Exception("Chargeable code item exists in the database.");
                    }

                    //Add the entity
                    BeaconChargeableCode C      = new BeaconChargeableCode();
                    // Local time is stored; Update overwrites this value, so it ends up holding
                    // the time of the last write.
                    C.InsertDate                = DateTime.Now;
                    C.Code                      = code.Number;
                    C.Description               = code.Description;

                    //Save entity
                    BeaconChargeableCode added  = context.ChargeableCodes.Add(C);
                    int r                       = context.SaveChanges();
                    // The ID is only known after SaveChanges; the caller's code takes it.
                    code.DatabaseID             = C.ID;

                    //Log that we added the entity
                    LogItem("Chargeable Code `" + C.ID + "` Added.");
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception so its stack trace
                    // survives the wrapping.
                    ex = new Exception("Error adding Chargeable Code . " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            // Throwing here rather than inside the catch lets the using block dispose the context
            // first.
            if (ex != null) throw ex;
        }

        public void Delete(int ID)
        {
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                // An ID with no matching row removes nothing and raises no error; SaveChanges then
                // has nothing to write.
                try
                {
                    //Find the item to delete
                    foreach (BeaconChargeableCode item in context.ChargeableCodes.Where(k => k.ID == ID))
                    {
                        //Delete it
                        context.ChargeableCodes.Remove(item);
                        // The entry is written before SaveChanges, so it appears even if the save
                        // later fails.
                        LogItem("Example ID `" + ID + "` deleted.");
                    }
                    //Save the delete
                    int r = context.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting Example Item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Defaults give low-priority information entries with id 1; error paths pass High, Error
        /// and id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Beacon SQL Provider", p, id, e);
            }
        }


        /// <summary>
        /// IDs are read in one context that is closed before any deletes start, then each row is
        /// removed in its own context. A failed delete is swallowed so the rest are still tried:
        /// with IDs 3, 5 and 9, a failure on 5 still lets 9 be deleted, and the failure is still
        /// logged by Delete(int).
        /// </summary>
        public void Delete()
        {
            //get all the id's
            List<int> IDs = new List<int>();
            using (AllEntities context = new AllEntities(Connection))
            {
                IQueryable<Int32> query = context.ChargeableCodes.Select(a => a.ID);
                IDs = query.ToList();
            }

            //Now delete these
            foreach (int id in IDs)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Returns an empty list when the table has no rows; errors here are neither caught nor
        /// logged.
        /// </summary>
        public List<ChargeableCode> Get()
        {
            List<ChargeableCode> returnMe = new List<ChargeableCode>();
            using (AllEntities context = new AllEntities(Connection))
            {
                var query = context.ChargeableCodes.Select(a => a);
                // Rows are mapped while the context is still open, because it is disposed when the
                // using block ends.
                foreach (var item in query)
                {
                    returnMe.Add(FormatItem(item));
                }
            }
            return returnMe;
        }

        public ChargeableCode Get(int ID)
        {
            Exception ex = null;
            ChargeableCode returnMe = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                var query = context.ChargeableCodes.Where(a => a.ID == ID);

                List<BeaconChargeableCode> ResultList = query.ToList();
                // Exactly one row is required: both zero rows and more than one row lead to the
                // exception below.
                if (ResultList.Count == 1)
                {
                    returnMe = FormatItem(ResultList[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }

            // Unlike the write methods, this failure is thrown without being logged.
            if (ex != null) throw ex;
            else return returnMe;
        }

        public void Update(ChargeableCode code)
        {
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                try
                {
                    // Single throws when no row has this DatabaseID; that exception is caught
                    // below and rethrown wrapped.
                    BeaconChargeableCode toEdit = context.ChargeableCodes.Single(k => k.ID == code.DatabaseID);
                    toEdit.InsertDate = DateTime.Now;
                    toEdit.Code = code.Number;
                    toEdit.Description = code.Description;

                    context.SaveChanges();
                    LogItem("Chargeable Code  `" + toEdit.ID + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Your Item: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Description, Number and the row ID are copied; InsertDate is not carried to the
        /// business object.
        /// </summary>
        private ChargeableCode FormatItem(BeaconChargeableCode item)
        {
            // A null row maps to null rather than throwing.
            if (item == null) return null;

            ChargeableCode returnMe = new ChargeableCode();
            returnMe.Description = item.Description;
            returnMe.Number = item.Code;
            returnMe.DatabaseID = item.ID;
            return returnMe;
        }

        /// <summary>
        /// The user, group and source arguments are ignored; the whole table is emptied.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            //Don't have a source
            Delete();
        }

        /// <summary>
        /// The user and group arguments are not used; only the object decides what is stored.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            //The data trying to import is null
            if (a == null)
            {
                // Null is rejected first, so the GetType calls below always have an object to
                // inspect.
                throw new Exception("Can not null object into the data store");
            }

            //Is it the correct type
            if (a is ChargeableCode)
            {
                //Is the right object!
                ChargeableCode tImport = (ChargeableCode)a;

                // Failures from Insert, including a duplicate code, reach the caller as Insert's
                // wrapped exception.
                Insert(tImport);
            }
            else
            {
                // The wrong type is logged before throwing, so the error is recorded even when the
                // caller discards the exception.
                LogItem("Can not import " + a.GetType() + " into a data store made for PriraVik.Beacon.BusinessObjects.ChargeableCode", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType() + " into a data store made for PriraVik.Beacon.BusinessObjects.ChargeableCode");
            }
        }
    }
}
