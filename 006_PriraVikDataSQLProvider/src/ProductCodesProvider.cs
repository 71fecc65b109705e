/*
 * Reads, inserts, updates and deletes product code rows through an Entity Framework context, and
 * converts between the stored ProductCode entity and the ProductCodes business object. The
 * connection string and provider name are loaded once in the constructor, and every data method
 * builds a fresh context from a new connection made by the Connection property. Failures inside a
 * context are caught, wrapped with a prefixed message, logged, and rethrown only after the context
 * has been disposed. Successful changes are announced as "PRODUCT_CODES" database events, queued
 * on the WPF dispatcher. Import and PurgeSource let a generic import pipeline insert single
 * objects or clear the whole table.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Windows;

namespace PriraVik.Data.SQLProvider
{
    public class ProductCodesProvider : IImportableProvider, IProductCodeProvider
    {
        string _connectionString;
        string _provider;
        ILogger _logger;
        IEventAggregator _eventaggregator;

        /// <summary>
        /// Connection settings are read once here and cached for the provider's lifetime, so later
        /// changes to the saved settings are not picked up by this instance.
        /// </summary>
        public ProductCodesProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection cs = new DatabaseConnection();
            cs.Load();
            _eventaggregator = eventaggregator;
            _connectionString = cs.ConnectionString;
            _provider = cs.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Each access builds a new, unopened connection from the cached provider name and
        /// connection string. Every method passes a fresh one to its own context, so no connection
        /// is shared between calls.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var factory = DbProviderFactories.GetFactory(_provider);
                var cs = factory.CreateConnection();
                cs.ConnectionString = _connectionString;
                return cs;
            }
        }

        /// <summary>
        /// A null logger simply turns logging off, so the provider can be built without one.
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
        /// Callers tag entries with an id: 1 for normal deletions, 2 for caught errors and 3 for
        /// validation warnings.
        /// </summary>
        void LogItem(string message, Priority p = Priority.Highest, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// The user, group and data source arguments are ignored; the whole table is cleared.
        /// </summary>
        public void PurgeSource(int? user = null, int? group = null, object AdditionalDataSourceType = null)
        {
            Delete();
        }

        /// <summary>
        /// Only ProductCodes instances are accepted. A null argument throws straight away without
        /// logging. Any other type is logged as an error with id 2 and then thrown.
        /// </summary>
        public void Import(object a, int? user = null, int? group = null)
        {
            if (a == null)
            {
                throw new Exception("cannot insert null object into the data store");
            }

            if (a is ProductCodes)
            {
                ProductCodes pc = (ProductCodes)a;
                Insert(pc);
            }
            else
            {
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.ProductCodes", Priority.Low, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made forPriraVik.BusinessObjects.ProductCodes");
            }
        }

        /// <summary>
        /// Removes every row. On failure, nothing is saved and the wrapped exception is rethrown
        /// once the context is disposed.
        /// </summary>
        public void Delete()
        {
            Exception x = null;
            List<ProductCode> deletedItems = new List<ProductCode>();
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    // ToList loads all rows first, so rows are removed from a fixed list rather
                    // than from the live query being enumerated.
                    foreach (var code in context.ProductCodes.ToList())
                    {
                        context.ProductCodes.Remove(code);
                        LogItem("Product Code item `" + code.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(code, DatabaseAction.Delete);
                        deletedItems.Add(code);
                    }
                    // One SaveChanges commits all removals together, so a failure here leaves
                    // every row in place even though per-row events were already queued.
                    context.SaveChanges();
                    if(deletedItems.Count > 0) FireDatabaseEvent(deletedItems[0], DatabaseAction.Delete);
                }
                catch (Exception ex)
                {
                    x = new Exception("Error deleting Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
        }

        /// <summary>
        /// Removes the rows whose ID equals id. If no row matches, SaveChanges has nothing to do
        /// and no event fires.
        /// </summary>
        public void Delete(int id)
        {
            Exception x = null;
            List<ProductCode> deletedItems = new List<ProductCode>();
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    foreach (var code in context.ProductCodes.Where(k => k.ID == id))
                    {
                        context.ProductCodes.Remove(code);
                        LogItem("Product Code item `" + code.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(code, DatabaseAction.Delete);
                        deletedItems.Add(code);
                    }
                    context.SaveChanges();
                    if (deletedItems.Count > 0) FireDatabaseEvent(deletedItems[0], DatabaseAction.Delete);
                }
                catch (Exception ex)
                {
                    x = new Exception("Error deleting Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
        }

        /// <summary>
        /// Maps the stored entity to the business object: InsertDate becomes CreateDate, ID becomes
        /// DatabaseID, Code becomes ProductCode and ModuleID becomes SolutionID.
        /// </summary>
        ProductCodes Format(ProductCode p)
        {
            ProductCodes c = new ProductCodes();
            c.AccountNumber = p.AccountNumber;
            c.CreateDate = p.InsertDate;
            c.DatabaseID = p.ID;
            c.EmployeeID = p.EmployeeID;
            c.ProductCode = p.Code;
            c.ModuleName = p.ModuleName;
            c.SolutionID = p.ModuleID;
            return c;
        }

        /// <summary>
        /// Returns all rows mapped through Format. The list is empty when the table is empty, and
        /// any query error is wrapped and rethrown.
        /// </summary>
        public List<ProductCodes> Get()
        {
            Exception x = null;
            List<ProductCodes> pc = new List<ProductCodes>();
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    foreach (var code in context.ProductCodes.ToList())
                    {
                        pc.Add(Format(code));
                    }
                }
                catch (Exception ex)
                {
                    x = new Exception("Error finding Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
            return pc;
        }

        /// <summary>
        /// If no row has this ID, the blank ProductCodes created below is returned instead of null.
        /// If several rows matched, the last one read would win.
        /// </summary>
        public ProductCodes Get(int id)
        {
            Exception x = null;
            ProductCodes pc = new ProductCodes();
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    foreach (var code in context.ProductCodes.Where(k => k.ID == id))
                    {
                        pc = Format(code);
                    }
                }
                catch (Exception ex)
                {
                    x = new Exception("Error finding Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
            return pc;
        }

        /// <summary>
        /// Filters on the stored ModuleID, which Format exposes as SolutionID, so callers pass the
        /// solution id here.
        /// </summary>
        public List<ProductCodes> Get(string moduleID)
        {
            Exception x = null;
            List<ProductCodes> pc = new List<ProductCodes>();
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    foreach (var code in context.ProductCodes.Where(k => k.ModuleID == moduleID))
                    {
                        pc.Add(Format(code));
                    }
                }
                catch (Exception ex)
                {
                    x = new Exception("Error finding Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
            return pc;
        }

        /// <summary>
        /// Replaces null fields with empty strings, writing back through the ref so the caller's
        /// code carries the empty strings. It then returns one line per field that is too long, or
        /// an empty string when all fit. For example, a 12-character EmployeeID and a 30-character
        /// ProductCode yield two lines, the employee ID line followed by the product code line.
        /// </summary>
        private string ValidateFieldLength(ref ProductCodes a)
        {
            string ret = "";
            if (a.AccountNumber == null) a.AccountNumber = "";
            if (a.EmployeeID == null) a.EmployeeID = "";
            if (a.ModuleName == null) a.ModuleName = "";
            if (a.ProductCode == null) a.ProductCode = "";
            if (a.SolutionID == null) a.SolutionID = "";

            if (a.EmployeeID.Length > 10)
                ret += "Employee ID cannot be more than 10 characters\n";

            if (a.AccountNumber.Length > 10)
                ret += "Account Number cannot be more than 10 characters\n";

            if (a.ModuleName.Length > 100)
                ret += "Module Name cannot be more than 100 characters\n";

            if (a.SolutionID.Length > 100)
                ret += "Solution ID cannot be more than 100 characters\n";

            if (a.ProductCode.Length > 25)
                ret += "Product Code cannot be more than 25 characters\n";

            return ret;
        }

        public void Insert(ProductCodes code)
        {
            Exception x = null;
            // Validation runs before any context is created, so an over-long field fails fast with
            // a warning (id 3) and the database is never touched.
            string emsg = ValidateFieldLength(ref code);
            if(emsg.Length > 0)
            {
                string m = "Produce Code is not populated correctly\n" + emsg;
                LogItem(m, Priority.Highest, TraceEventType.Warning, 3);
                throw new Exception(m);
            }
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {                    
                    // InsertDate is set from the local clock at the time of the insert; any
                    // CreateDate on the incoming object is not used.
                    ProductCode pc = new ProductCode()
                    {
                        AccountNumber = code.AccountNumber,
                        EmployeeID = code.EmployeeID,
                        InsertDate = DateTime.Now,
                        ModuleID = code.SolutionID,
                        ModuleName = code.ModuleName,
                        Code = code.ProductCode
                    };
                    // A missing employee id, already turned from null into "" by validation, is
                    // stored as "000000".
                    if (String.IsNullOrEmpty(pc.EmployeeID))
                        pc.EmployeeID = "000000";
                    context.ProductCodes.Add(pc);
                    context.SaveChanges();
                    // The event carries the caller's business object rather than the saved entity,
                    // so its DatabaseID is not the new row's ID.
                    FireDatabaseEvent(code, DatabaseAction.Insert);
                }
                catch (Exception ex)
                {
                    x = new Exception("Error insert Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
        }

        /// <summary>
        /// Uses the same length validation as Insert, then finds the row by DatabaseID and
        /// overwrites all its fields.
        /// </summary>
        public void Update(ProductCodes code)
        {
            Exception x = null;
            string emsg = ValidateFieldLength(ref code);
            if (emsg.Length > 0)
            {
                string m = "Produce Code is not populated correctly\n" + emsg;
                LogItem(m, Priority.Highest, TraceEventType.Warning, 3);
                throw new Exception(m);
            }
            using (var context = new ProductCodesEntities(Connection))
            {
                try
                {
                    // Single throws when no row, or more than one row, has the ID. The catch below
                    // turns that into an "Error updating Product Code" exception.
                    ProductCode pc = context.ProductCodes.Single(k => k.ID == code.DatabaseID);
                    if (pc != null)
                    {
                        pc.AccountNumber = code.AccountNumber;
                        pc.EmployeeID = code.EmployeeID;
                        // InsertDate is reset to the current time on every update, so it records
                        // the last change rather than the creation time.
                        pc.InsertDate = DateTime.Now;
                        pc.ModuleID = code.SolutionID;
                        pc.ModuleName = code.ModuleName;
                        pc.Code = code.ProductCode;
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    x = new Exception("Error updating Product Code: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.Low, TraceEventType.Error, 2);
                }
                FireDatabaseEvent(code, DatabaseAction.Update);
            }
            if (x != null)
                throw x;
        }

        /// <summary>
        /// Events are best-effort. A null aggregator skips publishing, and any exception while
        /// building or queueing the payload is swallowed so it cannot fail the data operation.
        /// </summary>
        void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                var payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "PRODUCT_CODES";
                payload.Item = item;
                // BeginInvoke queues Publish on the application's UI dispatcher and returns at
                // once. Subscribers therefore run later on that thread, possibly after the calling
                // method has returned.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }), null);
            }
            catch (Exception)
            {
            }
        }
    }
}
