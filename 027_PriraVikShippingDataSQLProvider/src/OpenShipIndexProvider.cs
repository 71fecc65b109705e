/*
 * Hands out numeric open-ship indexes by inserting a row stamped with the machine name and the
 * current time, then returning the ID the database assigned to it; it also removes such rows one
 * at a time or all at once. Connection settings are loaded once in the constructor, and every
 * operation builds a fresh connection and entity context from them. After each insert or removal,
 * a DatabaseUpdateEvent tagged "OpenShipIndex" is published through the event aggregator. Each new
 * index is also passed to the business-layer index object resolved from the container. The bulk
 * delete reads every row and then calls the single-row delete for each ID.
 */
namespace PriraVik.Shipping.Data.SQLProvider
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using Client.Infrastructure;
    using Client.Infrastructure.Adapters.Logging;
    using Client.Infrastructure.DataProviders;
    using Client.Infrastructure.Events;
    using Client.Infrastructure.Settings;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using BusinessObjects.Shipping;
    using BusinessObjects.Shipping.DataProviders;
    using DatabaseStatus = PriraVik.BusinessObjects.DatabaseStatus;

    public class OpenShipIndexProvider : BusinessObjects.Shipping.DataProviders.IOpenShipIndex
    {
        /// <summary>
        /// Provider invariant name and connection string are copied from the DatabaseConnection
        /// settings in the constructor and never reloaded, so later settings changes need a new
        /// instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private ILogger _logger = null;

        /// <summary>
        /// Optional; when it is null, Get skips the Reset call on the business-layer index.
        /// </summary>
        private IUnityContainer _container;
        private IEventAggregator _eventaggregator = null;
        // constructors
        public OpenShipIndexProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer Conatiner)
        {
            _container = Conatiner;
            // Settings are loaded here, once; the connection string and provider read here feed
            // every Connection built later.
            DatabaseConnection dbconnection = new DatabaseConnection();
            dbconnection.Load();
            _connectionString = dbconnection.ConnectionString;
            _provider = dbconnection.Provider;
            _eventaggregator = eventaggregator;
            _logger = logger;

        }
        /// <summary>
        /// Publishes an update event for this table. If there is no aggregator, nothing is sent,
        /// and any exception raised while publishing is swallowed so the caller's database work
        /// still stands.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                DatabaseUpdatePayload updatepayload = new DatabaseUpdatePayload();
                updatepayload.Action = action;
                updatepayload.DatabaseName = "OpenShipIndex";
                updatepayload.Item = item;
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(updatepayload);
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Each read creates a new, unopened connection through the provider factory, so every
        /// entity context gets its own connection; an unknown provider name makes GetFactory throw
        /// here.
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

        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Writes only when a logger exists and reports that logging is enabled; every entry uses
        /// the same source label.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }
        }
        /// <summary>
        /// Executes raw SQL with no parameters in a CustomSQLProviderEntities context and returns
        /// the affected row count. A failure is held rather than thrown at once, so SaveChanges
        /// still runs and the context is disposed before the exception reaches the caller.
        /// </summary>
        public int RunNonQuery(string SQL)
        {
            Exception lastException = null;
            int rowsaffected = 0;
            using (var entities = new CustomSQLProviderEntities(Connection))
            {
                try
                {
                    var pars = new object[0];
                    rowsaffected = entities.Database.ExecuteSqlCommand(SQL, pars);
                }
                catch (Exception ex)
                {
                    lastException = ex;

                }
                entities.SaveChanges();

            }
            if (lastException != null) throw lastException;
            return rowsaffected;
        }

        /// <summary>
        /// Inserts a new index row and returns its ID, which is only known after SaveChanges
        /// because the database assigns it.
        /// </summary>
        public int Get()
        {
            int id = 0;
            try
            {
                using (OpenShipIndexEntities Entities = new OpenShipIndexEntities(Connection))
                {
                    var _OpenShipIndexItem = new OpenShipIndexItem();
                    _OpenShipIndexItem.MachineName = Environment.MachineName;
                    _OpenShipIndexItem.CreateDate = DateTime.Now;
                    Entities.OpenShipIndexItems.Add(_OpenShipIndexItem);
                    Entities.SaveChanges();
                    // Read after SaveChanges: before the save, the new item's ID still holds its
                    // default value.
                    id = _OpenShipIndexItem.ID;
                    FireDatabaseEvent(_OpenShipIndexItem, DatabaseAction.INSERTED);
                    // The business-layer index receives the new ID through Reset. Any failure
                    // while resolving it or resetting it is ignored, so the insert and the
                    // returned ID stand regardless.
                    try
                    {
                        if (_container != null)
                        {
                            var probe = _container.Resolve<BusinessObjects.Shipping.IOpenShipIndex>();
                            if (probe != null)
                            {
                                probe.Reset(id);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure while creating the row is rethrown as a plain Exception whose text
                // carries the original message.
                string msg = "Unable to create new open ship index: " + ex.Message.ToString();
                throw new Exception(msg);

            }
            return id;
        }

        /// <summary>
        /// Removes rows whose ID equals index and returns a status; finding no matching row still
        /// counts as success.
        /// </summary>
        public DatabaseStatus Delete(int index)
        {
            DatabaseStatus status = new DatabaseStatus(true);

            try
            {
                using (OpenShipIndexEntities entities = new OpenShipIndexEntities(Connection))
                {
                    try
                    {
                        List<OpenShipIndexItem> removeindexes = new List<OpenShipIndexItem>();
                        var getindexes = from values in entities.OpenShipIndexItems
                                     where values.ID == index
                                     select values;

                        foreach (OpenShipIndexItem OpenShipIndexItem in getindexes)
                        {

                            entities.OpenShipIndexItems.Remove(OpenShipIndexItem);
                            FireDatabaseEvent(OpenShipIndexItem, DatabaseAction.DELETED);
                            removeindexes.Add(OpenShipIndexItem);
                        }
                        entities.SaveChanges();
                        if (removeindexes.Count>0)
                            FireDatabaseEvent(removeindexes[0], DatabaseAction.DELETED);
                    }
                    catch (Exception Exx)
                    {
                        // A query or save failure is recorded in status rather than thrown, and
                        // the check below keeps it from being overwritten with success.
                        status = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the open ship database to update.", Exx.Message.ToString());
                    }
                    if (status.Status)
                        status=new DatabaseStatus(true,"Success","Success");
                    
                }
            }
            catch (System.Exception Ex)
            {
                // Failures outside the inner try, such as building the context or connection, are
                // logged at high priority. They are returned with the inner exception's text when
                // there is one, otherwise with the exception's own text.
                LogItem("Open Shipment Index delete failure: " + Ex.Message, Priority.High, TraceEventType.Error, 2);
                return new DatabaseStatus(false, "Failure to delete open ship index item", (Ex.InnerException ?? Ex).ToString());
            }
            return status;
        }
        /// <summary>
        /// Clears every index row by loading all of them and deleting each through Delete(int),
        /// which works in its own context.
        /// </summary>
        public DatabaseStatus Delete()
        {
            DatabaseStatus status = new DatabaseStatus(true);

            try
            {
                List <OpenShipIndexItem> removeindexes = new List<OpenShipIndexItem>();
                using (OpenShipIndexEntities entities = new OpenShipIndexEntities(Connection))
                {
                    try
                    {
                        removeindexes = (from values in entities.OpenShipIndexItems
                                         select values).ToList();

                    }
                    catch (Exception Exx)
                    {
                        // If the rows can't be read, the method stops with a failure before
                        // deleting anything.
                        return new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the open ship database to update.", Exx.Message.ToString());
                    }

                    status = new DatabaseStatus(true, "Success", "Success");

                    bool failedtodeleteany = false;
                    string errors = "";
                    // Keeps going after a failed row and adds one line per failure. For example,
                    // failures on IDs 4 and 9 give a two-line error text and an overall failed
                    // status, while the other rows are still removed.
                    foreach (OpenShipIndexItem index in removeindexes)
                    {
                        DatabaseStatus result = Delete(index.ID);
                        if (!result.Status)
                        {
                            failedtodeleteany = true;
                            errors += "Error deleting: " + index.ID.ToString() + " machine: " + index.MachineName + "\n";
                        }

                    }
                    if (failedtodeleteany) status = new DatabaseStatus(false, "Error deleting all items", errors);

                }
            }
            catch (System.Exception Ex)
            {
                LogItem("Open Shipment Index delete failure: " + Ex.Message, Priority.High, TraceEventType.Error, 2);
                return new DatabaseStatus(false, "Failure to delete open ship index item", (Ex.InnerException ?? Ex).ToString());
            }
            return status;
        }
    }
}
