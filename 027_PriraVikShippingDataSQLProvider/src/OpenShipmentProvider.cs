/*
 * Stores open shipments keyed by tracking number, keeping each Shipment object as XML text
 * alongside its open-shipment ID and ship date. Insert serializes with XmlSerializer and refuses a
 * tracking number that is already stored; Get requires exactly one matching row and deserializes
 * its text back into a Shipment. Rows are removed either by tracking number or by open-shipment
 * ID, optionally limited to one calendar day. Settings are read once in the constructor, each call
 * opens a fresh entity context on a new connection, and every insert and removal publishes a
 * DatabaseUpdateEvent tagged "OPEN_SHIPMENTS". Failures come back as DatabaseStatus values, except
 * in Get, which throws.
 */
namespace PriraVik.Shipping.Data.SQLProvider
{
    using DatabaseStatus = PriraVik.BusinessObjects.DatabaseStatus;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Xml.Serialization;
    using Client.Infrastructure.Adapters.Logging;
    using Client.Infrastructure.DataProviders;
    using Client.Infrastructure.Events;
    using Client.Infrastructure.Settings;
    using Microsoft.Practices.Prism.Events;
    using BusinessObjects.Shipping;
    using BusinessObjects.Shipping.DataProviders;

    
    public class OpenShipmentProvider : IOpenShippingProvider
    {
        /// <summary>
        /// Copied from the DatabaseConnection settings in the constructor; every Connection is
        /// built from these two values.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private ILogger _logger = null;
        private IEventAggregator _eventaggregator = null;

        public OpenShipmentProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection dbconnection = new DatabaseConnection();
            dbconnection.Load();
            _connectionString = dbconnection.ConnectionString;
            _provider = dbconnection.Provider;
            _eventaggregator = eventaggregator;
            _logger = logger;
        }
        /// <summary>
        /// Publishes an update event for the open-shipment table. If there is no aggregator,
        /// nothing is sent, and exceptions during publishing are swallowed so the database
        /// operation's result stands.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                DatabaseUpdatePayload updatepayload = new DatabaseUpdatePayload();
                updatepayload.Action = action;
                updatepayload.DatabaseName = "OPEN_SHIPMENTS";
                updatepayload.Item = item;
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(updatepayload);
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Returns a new, unopened connection on every read, so each entity context works on its
        /// own connection.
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
        /// Returns the deserialized shipment for a tracking number. It throws if there is not
        /// exactly one row, if the row has no XML, or if reading fails. The exception is kept in a
        /// variable and thrown only after the context has been disposed.
        /// </summary>
        public Shipment Get(string trackingNumber)
        {
            Exception closedshipmentexception = null;
            Shipment closeshipment = null;
            using (OpenShipmentEntities Entities = new OpenShipmentEntities(Connection))
            {
                try
                {
                    // The count must be exactly 1; zero rows and several rows both lead to the
                    // "not found" exception. The row is then fetched again with Single.
                    if (Entities.OpenShipments.Where(k => k.TrackingNumber == trackingNumber).Count() == 1)
                    {
                        var closedshipment = Entities.OpenShipments.Where(k => k.TrackingNumber == trackingNumber).Single();
                        if (closedshipment.Shipment == null)
                        {
                            closedshipmentexception = new Exception("Open shipment found for `" + trackingNumber + "` but it missing it's shipping data.");
                        }
                        else
                        {
                            // The stored text is turned into UTF-8 bytes so that XmlSerializer can
                            // read it from a stream as a Shipment.
                            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(closedshipment.Shipment);

                            using (var xStream = new System.IO.MemoryStream(bytes))
                            {
                                var xLSer = new XmlSerializer(typeof(Shipment));
                                closeshipment = (Shipment)xLSer.Deserialize(xStream);

                            }
                            bytes = null;
                        }
                    }
                    else
                    {
                        closedshipmentexception = new Exception("Unique open shipment `" + trackingNumber + "` not found in database.");
                    }
                }
                catch (Exception Ex)
                {
                    // The new exception keeps the original message in its text. Its inner
                    // exception is the original's inner exception, not the original itself.
                    closedshipmentexception = new Exception("Error finding shipment: " + Ex.Message, Ex.InnerException);
                }

            }
            if (closedshipmentexception != null) throw closedshipmentexception;
            return closeshipment;
        }

        /// <summary>
        /// Adds a shipment unless its tracking number is already stored, and returns a
        /// DatabaseStatus instead of throwing. A duplicate leaves the table untouched and reports
        /// false with advice in Message. A null shipment or any save error is caught and reported
        /// the same way, with the stack trace in DetailedError.
        /// </summary>
        public DatabaseStatus Insert(string TrackingNumber, string OpenShipmentID, Shipment shipment)
        {
            DatabaseStatus status = new DatabaseStatus(true);

            using (OpenShipmentEntities Entities = new OpenShipmentEntities(Connection))
            {

                try
                {
                    if (Entities.OpenShipments.Where(k => k.TrackingNumber == TrackingNumber).Count() > 0)
                    {
                        string msg = "Tracking number `" + TrackingNumber + " already exists in the Open Ship database.  Please verify your shipping engine is not duplicating tracking numbers.  A database purge is recommended to resolve this problem.";
                        status.Status = false;
                        status.Message = msg;
                    }
                    else
                    {
                        var item = new OpenShipmentItem();

                        item.TrackingNumber = TrackingNumber;
                        item.OpenShipmentID = OpenShipmentID;
                        item.ShipDate = shipment.ShipDate;

                        // Serializes with the shipment's runtime type into an in-memory stream.
                        XmlSerializer xmlSerializer = new XmlSerializer(shipment.GetType());
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                        {
                            xmlSerializer.Serialize(ms, shipment);
                            // Rewinds to the start, because writing leaves the position at the end
                            // and the reader would otherwise return an empty string.
                            ms.Position = 0;
                            using (var reader = new System.IO.StreamReader(ms))
                            {
                                item.Shipment = reader.ReadToEnd();
                            }
                        }


                        Entities.OpenShipments.Add(item);
                        Entities.SaveChanges();
                        LogItem("Shipment `" + item.TrackingNumber + "` Added.");
                        status.Status = true;
                        // On success, ID carries the tracking number, which is the table's key.
                        status.ID = TrackingNumber;
                        status.Message = "Inserted shipment: " + item.TrackingNumber;
                        // The event is published only after SaveChanges has succeeded.
                        FireDatabaseEvent(item, DatabaseAction.INSERTED);
                    }
                }
                catch (Exception Ex)
                {
                    status.Status = false;
                    status.ID = TrackingNumber;
                    status.Message = "Error inserting shipment into open shipment database. " + TrackingNumber + "\n" + Ex.Message.ToString();
                    if (Ex.InnerException != null)
                        status.Message += "\n" + Ex.InnerException.Message;
                    status.DetailedError = Ex.StackTrace.ToString();
                    LogItem(Ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            return status;
        }


        /// <summary>
        /// Deletes every row whose tracking number matches; because TrackingNumber is the key,
        /// there is at most one, and no match still reports success.
        /// </summary>
        public DatabaseStatus Delete(string trackingNumber)
        {
            DatabaseStatus status = new DatabaseStatus(true);

            try
            {
                using (OpenShipmentEntities entities = new OpenShipmentEntities(Connection))
                {
                    try
                    {
                        var getshipments = (from values in entities.OpenShipments
                                            where values.TrackingNumber == trackingNumber
                                            select values).ToList();

                        foreach (OpenShipmentItem closedshipment in getshipments)
                        {

                            entities.OpenShipments.Remove(closedshipment);
                            // Each DELETED event is published as its row is marked for removal,
                            // before SaveChanges commits.
                            FireDatabaseEvent(closedshipment, DatabaseAction.DELETED);
                        }
                        entities.SaveChanges();
                    }
                    catch (Exception Exx)
                    {
                        // A query or save failure is stored in status, and the check below keeps
                        // the success message from replacing it.
                        status = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the open ship database to update.", Exx.Message.ToString());
                    }
                    if (status.Status)
                        status = new DatabaseStatus(true, "Success", "Success");
                    
                }
            }
            catch (System.Exception Ex)
            {
                LogItem("Open Shipment delete failure: " + Ex.Message, Priority.High, TraceEventType.Error, 2);
                return new DatabaseStatus(false, "Failure to delete opne shipment item", (Ex.InnerException ?? Ex).ToString());
            }
            return status;
        }
        /// <summary>
        /// Deletes all rows that share an open-shipment ID, optionally only those shipped on one
        /// calendar day, and returns a status; finding no rows still reports success.
        /// </summary>
        public DatabaseStatus DeleteOpenShipment(string openShipment, DateTime? shipDate = null)
        {
            
                DatabaseStatus status = new DatabaseStatus(true);

                try
                {
                    using (OpenShipmentEntities entities = new OpenShipmentEntities(Connection))
                    {
                        try
                        {

                            var getshipments = entities.OpenShipments.Where(k => k.OpenShipmentID == openShipment);
                            if (shipDate.HasValue)
                            {
                                // The date is compared by year, month and day, so the time of day
                                // is ignored: a row shipped in the evening matches a shipDate
                                // holding midnight of the same day.
                                getshipments = entities.OpenShipments.Where(k => k.OpenShipmentID == openShipment && 
                                k.ShipDate.Year==shipDate.Value.Year && 
                                k.ShipDate.Day==shipDate.Value.Day && 
                                k.ShipDate.Month==shipDate.Value.Month
                                );
                            }
                                // ToList reads all matching rows before any of them is removed
                                // from the set.
                                foreach (OpenShipmentItem closedshipment in getshipments.ToList())
                            {

                                entities.OpenShipments.Remove(closedshipment);
                                FireDatabaseEvent(closedshipment, DatabaseAction.DELETED);
                            }
                        entities.SaveChanges();
                    }
                        catch (Exception Exx)
                        {
                            status = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the open ship database to update.", Exx.Message.ToString());
                        }
                    if (status.Status)
                        status = new DatabaseStatus(true, "Success", "Success");

                }
                }
                catch (System.Exception Ex)
                {
                    // Failures building the context or connection are logged at high priority and
                    // returned with the inner exception's text when there is one.
                    LogItem("Open Shipment delete failure: " + Ex.Message, Priority.High, TraceEventType.Error, 2);
                    return new DatabaseStatus(false, "Failure to delete opne shipment item", (Ex.InnerException ?? Ex).ToString());
                }
                return status;
            
        }
        /// <summary>
        /// Writes only when a logger exists and reports that logging is enabled; low priority and
        /// information level are the defaults.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low,
            TraceEventType e = TraceEventType.Information, int id=1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }

        }
    }

}
