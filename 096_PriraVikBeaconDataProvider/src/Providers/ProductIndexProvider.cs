/*
 * Keeps product index mappings in a database table through an Entity Framework context, converting
 * between the ProductIndexMapping business object and the BeaconProductIndex entity row. Each
 * operation opens its own context on a new connection built from the provider name and connection
 * string read once in the constructor. Insert, Update and single-row Delete publish a
 * DatabaseUpdateEvent through the event aggregator after saving, and write to the logger only when
 * one was supplied and reports logging as enabled. Import and PurgeSource route the import
 * interface onto Insert and the delete-all path, while every read turns entities back into
 * mappings through FormatItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Beacon.BusinessObjects;
using System.Data.Common;
using System.Data.Entity;
using System.Data;
using System.Reflection;
using PriraVik.Beacon.DataProvider.Entities;

namespace PriraVik.Beacon.DataProvider.Providers
{
    public class ProductIndexProvider : IImportableProvider, IProductIndexProvider
    {
        private string _connectionString;
        private string _provider;
        private IUnityContainer _Container;
        private ILogger _logger;
        private IEventAggregator _EventAggregator;


        public ProductIndexProvider(ILogger logger,
                                 IUnityContainer container,
                                 IEventAggregator eventAggregator)
        {
            // Settings are loaded once here, so a change to the stored connection after
            // construction is not picked up by this instance.
            DatabaseConnection setting = new DatabaseConnection();
            setting.Load();

            _connectionString = setting.ConnectionString;
            _provider = setting.Provider;

            _Container = container;
            _EventAggregator = eventAggregator;
            _logger = logger;
        }

        /// <summary>
        /// Each read builds a fresh, unopened connection from the provider factory, so every
        /// context below gets its own connection; GetFactory fails if the stored provider name is
        /// not a registered ADO.NET provider.
        /// </summary>
        public DbConnection Connection
        {
            get
            {

                DbProviderFactory provider = DbProviderFactories.GetFactory(_provider);
                DbConnection Connection = provider.CreateConnection();
                Connection.ConnectionString = _connectionString;

                return Connection;

            }
        }

        /// <summary>
        /// A null logger is allowed and simply turns logging off, which keeps LogItem from
        /// dereferencing it.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Copies the fields as given, without trimming, and stores ManagementMode as the enum
        /// member's name text, which FormatItem later parses back.
        /// </summary>
        public void Insert(ProductIndexMapping i)
        {

            // The wrapped exception is held and thrown only after the using block, so the context
            // is disposed before the caller sees the error.
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                try
                {
                    var dataItem = new BeaconProductIndex();
                    dataItem.InsertDate = DateTime.Now;
                    dataItem.FormID = i.FormID;
                    dataItem.HandlingKey = i.HandlingKey;
                    dataItem.ManagementMode = i.ManagementMode.ToString();
                    dataItem.MultiCode = i.MultiCode;
                    dataItem.PackageType = i.PackageType;
                    dataItem.SearchKey = i.SearchKey;
                    dataItem.ServiceBase = i.ServiceBase;
                    dataItem.ProductIndex = i.ProductIndex;
                    BeaconProductIndex item = context.BeaconProductIndex.Add(dataItem);
                    context.SaveChanges();
                    // The database assigns the key during SaveChanges; writing it back onto the
                    // caller's object before publishing means subscribers receive an Item that
                    // already carries its DatabaseID.
                    i.DatabaseID = dataItem.ID;
                    LogItem("Product Index Mapping`" + dataItem.ID + "` Added.");
                    _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(
                        new DatabaseUpdatePayload()
                        {
                            DatabaseID = dataItem.ID,
                            DatabaseName = "ProductIndexDatabase",
                            Action = DatabaseAction.Insert,
                            Item = i
                        });
                }
                catch (Exception e)
                {
                    // Any failure, including a failed save, is wrapped with the original as inner
                    // exception, logged as High priority error id 2, and rethrown.
                    ex = new Exception("Error adding Product Index Mapping. " + e.Message.ToString(), e);
                    this.LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Removes every row with this ID; if none matches, SaveChanges has nothing to do and the
        /// Delete event is still published for the ID.
        /// </summary>
        public void Delete(int ID)
        {
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                try
                {
                    foreach (var item in context.BeaconProductIndex.Where(a => a.ID == ID))
                    {
                        context.BeaconProductIndex.Remove(item);
                        LogItem("Example ID `" + ID + "` deleted.");
                    }
                    context.SaveChanges();
                    _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(
                       new DatabaseUpdatePayload()
                       {
                           DatabaseID = ID,
                           DatabaseName = "ProductIndexDatabase",
                           Action = DatabaseAction.Delete
                       });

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
        /// Defaults give ordinary informational entries id 1; error paths pass High, Error and id
        /// 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low,
                                    TraceEventType e = TraceEventType.Information,
                                    int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Beacon SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// IDs are read in one short-lived context and that context is closed before the loop, so
        /// each Delete(int) call opens its own context, saves on its own and publishes its own
        /// event.
        /// </summary>
        public void Delete()
        {
            List<int> Ids = new List<int>();
            using (var context = new AllEntities(Connection))
            {
                var results = from a in context.BeaconProductIndex
                              select a.ID;
                Ids = results.ToList();
            }
            foreach (int ID in Ids)
            {
                try
                {
                    // A failure on one row is swallowed so the remaining rows are still attempted;
                    // an empty table leaves the loop with nothing to do.
                    Delete(ID);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Loads the whole table and converts each row; an empty table gives an empty list, not
        /// null.
        /// </summary>
        public List<ProductIndexMapping> Get()
        {
            List<ProductIndexMapping> results = new List<ProductIndexMapping>();
            using (var context = new AllEntities(Connection))
            {
                var items = from a in context.BeaconProductIndex
                            select a;
                foreach (var item in items)
                {
                    results.Add(FormatItem(item));
                }

            }
            return results;
        }

        /// <summary>
        /// Matching is done in memory on the materialised list: for a missing ID the count is 0 and
        /// an exception is thrown after the context closes, never a null result.
        /// </summary>
        public ProductIndexMapping Get(int ID)
        {
            Exception ex = null;
            ProductIndexMapping Data = null;
            using (var context = new AllEntities(Connection))
            {

                var results = from a in context.BeaconProductIndex
                              where a.ID == ID
                              select a;
                var items = results.ToList();

                if (items.Count == 1)
                {
                    Data = FormatItem(items[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }

            }
            if (ex != null) throw ex;
            return Data;
        }

        /// <summary>
        /// Only the argument is trimmed and compared for equality with the stored SearchKey; a null
        /// argument throws at Trim before any query runs.
        /// </summary>
        public List<ProductIndexMapping> Get(string searchKey)
        {
            searchKey = searchKey.Trim();
            Exception ex = null;
            List<ProductIndexMapping> Data = new List<ProductIndexMapping>();
            using (var context = new AllEntities(Connection))
            {
                var results = from a in context.BeaconProductIndex
                              where a.SearchKey == searchKey
                              select a;
                var items = results.ToList();

                foreach (var item in items)
                {
                    var formatedItem = FormatItem(item);
                    Data.Add(formatedItem);
                }



            }

            if (ex != null) throw ex;
            return Data;
        }

        /// <summary>
        /// Same lookup as Get(string), but compared against the ProductIndex column; a key with
        /// surrounding spaces such as " A1 " is searched as "A1".
        /// </summary>
        public List<ProductIndexMapping> GetByProductIndex(string searchKey)
        {
            searchKey = searchKey.Trim();
            Exception ex = null;
            List<ProductIndexMapping> Data = new List<ProductIndexMapping>();
            using (var context = new AllEntities(Connection))
            {
                var results = from a in context.BeaconProductIndex
                              where a.ProductIndex == searchKey
                              select a;
                var items = results.ToList();

                foreach (var item in items)
                {
                    var formatedItem = FormatItem(item);
                    Data.Add(formatedItem);
                }
            }
            if (ex != null) throw ex;
            return Data;
        }

        /// <summary>
        /// The row is found by DatabaseID with Single, which throws when no row or more than one
        /// row matches; that is caught, wrapped and rethrown like any other failure here.
        /// </summary>
        public void Update(ProductIndexMapping i)
        {
            Exception ex = null;
            using (AllEntities context = new AllEntities(Connection))
            {
                try
                {
                    var dataItem = context.BeaconProductIndex.Single(k => k.ID == i.DatabaseID);
                    // InsertDate is overwritten with the current time on every update, so it
                    // records the last write rather than the first insert.
                    dataItem.InsertDate = DateTime.Now;
                    dataItem.FormID = i.FormID;
                    // Unlike Insert, every string field is trimmed, so a null field throws here
                    // and the whole update is abandoned before SaveChanges.
                    dataItem.HandlingKey = i.HandlingKey.Trim();
                    dataItem.ManagementMode = i.ManagementMode.ToString().Trim();
                    dataItem.MultiCode = i.MultiCode.Trim();
                    dataItem.PackageType = i.PackageType.Trim();
                    dataItem.SearchKey = i.SearchKey.Trim();
                    dataItem.ServiceBase = i.ServiceBase.Trim();
                    dataItem.ProductIndex = i.ProductIndex.Trim();
                    context.SaveChanges();
                    // The event is published before the log entry, so a logging failure after a
                    // successful save still reaches the catch block and is reported to the caller
                    // as an update error.
                    _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(
                        new DatabaseUpdatePayload()
                        {
                            DatabaseID = dataItem.ID,
                            DatabaseName = "ProductIndexDatabase",
                            Action = DatabaseAction.Update,
                            Item = i
                        });
                    LogItem("Product Code Index  `" + dataItem.ID + "` Updated.");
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
        /// Returns null for a null entity; otherwise copies every column across one-to-one except
        /// ManagementMode, which is parsed.
        /// </summary>
        private ProductIndexMapping FormatItem(BeaconProductIndex a)
        {
            var returns = new ProductIndexMapping();
            if (a == null) return null;
            returns.DatabaseID = a.ID;
            returns.FormID = a.FormID;
            returns.HandlingKey = a.HandlingKey;
            var enumValue = ProductIndexMappingType.None;
            // On failure TryParse sets the out value to the enum's default (zero), not to the None
            // assigned above; for example, stored text "Bulk" that names no member yields that
            // zero value, and the comparison is case-sensitive.
            Enum.TryParse(a.ManagementMode, out enumValue);
            returns.ManagementMode = enumValue;
            returns.MultiCode = a.MultiCode;
            returns.PackageType = a.PackageType;
            returns.SearchKey = a.SearchKey;
            returns.ServiceBase = a.ServiceBase;
            returns.ProductIndex = a.ProductIndex;
            return returns;
        }
        /// <summary>
        /// The user, group and data source type arguments are not used; every row in the table is
        /// removed through Delete().
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            this.Delete();
        }
        /// <summary>
        /// Accepts only ProductIndexMapping instances, which go through Insert and therefore get
        /// their DatabaseID set and an Insert event published.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null) { throw new Exception("Can not null object into the data store"); }
            if(a is ProductIndexMapping)
            {
                var item = (ProductIndexMapping)a;
                this.Insert(item);
            }
            else
            {
                // Any other type is logged as a High priority error and then rejected with an
                // exception, so the importer sees the failure rather than a skipped item.
                LogItem("Can not import " + a.GetType() + " into a data store made for PriraVik.BusinessObjects.Shipping.IPD",
                    Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType() + " into a data store made for PriraVik.BusinessObjects.Shipping.IPD");
            }
        }
    }
}
