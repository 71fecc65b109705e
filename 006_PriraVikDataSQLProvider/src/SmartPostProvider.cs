/*
 * Stores SmartPost hubs in the database and serves them as business objects, converting the
 * integer hub number to and from the text column. Connection details are read once in the
 * constructor and cached, and every operation opens a new SmartPostEntities on a new connection
 * built from them. Inserts, updates and deletes post DatabaseUpdateEvent notifications tagged
 * SMARTPOST_HUBS through the UI dispatcher, except while Import is inserting. Insert and
 * Delete(int) also publish StatusDialogUpdate messages tagged with JobUpdateGUID. Failures in
 * Insert, Update and Delete(int) are logged and rethrown as wrapped exceptions after the context
 * is disposed.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Data.SQLProvider;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;


namespace PriraVik.Data.SQLProvider
{
    public class SmartPostProvider : IImportableProvider, ISmartPostHubProvider
    {

        private string _GUID = null;
        /// <summary>
        /// Job identifier copied into each StatusDialogUpdate message so listeners can tie the
        /// progress text to a running job; it is null until a caller sets it.
        /// </summary>
        public string JobUpdateGUID {
            get
            {
                return _GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        private bool _Import = false;
        private string _connectionString = null;
        private string _provider = null;
        private IEventAggregator _eventaggregator = null;
        

        /// <summary>
        /// Settings are loaded once here, so later changes to the stored connection are not seen by
        /// this instance, and a Load failure propagates out of the constructor.
        /// </summary>
        public SmartPostProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection _Settings = new DatabaseConnection();
            _Settings.Load();
            _eventaggregator = eventaggregator;
            
            _connectionString = _Settings.ConnectionString;
            _provider = _Settings.Provider;

            _logger = logger;
          
        }

        /// <summary>
        /// Posts the payload to the WPF dispatcher asynchronously. A missing aggregator, import
        /// mode or any exception, such as having no running Application, only skips the
        /// notification.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                // _Import is set by Import only while an imported hub is being inserted, so
                // imports publish no change events.
                if (_Import) return;

                DatabaseUpdatePayload p = new DatabaseUpdatePayload();
                p.Action = action;
                p.DatabaseName = "SMARTPOST_HUBS";
                p.Item = item;

                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(p);
                }), null);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Builds a new, unopened connection from the cached provider name and connection string on
        /// every read, so each context owns its own connection.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory f = DbProviderFactories.GetFactory(this._provider);
                DbConnection c = f.CreateConnection();
                c.ConnectionString = this._connectionString;
                return c;
            }
        }

        /// <summary>
        /// False when no logger was supplied, so LogItem does nothing instead of dereferencing
        /// null.
        /// </summary>
        private bool loggingEnabled {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }    
        }

        #region ISmartPostHubProvider Members

        /// <summary>
        /// Validates the hub, rejects a hub number already stored, inserts it and returns the
        /// generated database ID. Validation failures are thrown before any database work, while a
        /// duplicate becomes an exception raised after the context is disposed.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.SmartPostHub com)
        {
            
            Exception error = null;
            int? ID = null;

            //validate basics,
            string m = "";
            // Both checks run, so every problem is reported together; for example, HubID 0 with a
            // blank name gives two lines under the heading.
            if (com.HubID < 1)
                m += "SmartPost Hub ID is invalid.\n";
            if (com.HubName == null || (com.HubName != null && com.HubName.Trim() == ""))
                m += "SmartPost Hub name is not populated.\n";
            if (m.Length > 0)
            {
                m = "Image is not populated correctly\n" + m;
                LogItem(m, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(m);
            }

            using (var db = new SmartPostEntities(this.Connection))
            {
                try
                {
                    // The integer is compared as its decimal text, so hub 42 matches a stored 42
                    // as a string.
                    string hID = com.HubID.ToString();
                    if (db.SmartPostHubs.Where(k => k.HubID == hID).Count() > 0)
                    {
                        string e = "An item with the hub ID `" + com.HubID.ToString() + "` already exists in the database.  Please resubmit with a different hub ID. ";
                        error = new Exception(e);
                    }
                    else
                    {
                        SmartPostHub p = new SmartPostHub();
                        p.HubID = com.HubID.ToString();
                        p.HubName = com.HubName;

                        db.SmartPostHubs.Add(p);
                        db.SaveChanges();

                        FireDatabaseEvent(p, DatabaseAction.Insert);

                        // SaveChanges has run, so p.ID holds the database-assigned key for both
                        // the log line and the return value.
                        LogItem("SmartPost Hub `" + p.ID.ToString() + "` Added.");

                        ID = p.ID;
                    }

                    // Published in both branches, including when a duplicate was found; an
                    // exception raised here replaces any duplicate error set above.
                    StatusUpdateMessage scope = new StatusUpdateMessage();
                    scope.JobGUID = JobUpdateGUID;
                    scope.Message = "Inserting: " + com.HubName;
                    _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(scope);
                }
                catch (Exception e)
                {
                    error = new Exception("Error adding SmartPost Hub." + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }//Using
            
            if(error != null)
                throw error;

            // Reached only after a successful insert, because every other path has thrown, so ID
            // has a value here.
            return ID.Value;
        }
        #endregion
             

        /// <summary>
        /// Removes the hub with this database ID. Each matched row gets a status message and a
        /// queued change event before the single SaveChanges, and an unknown ID removes nothing.
        /// </summary>
        public void Delete(int id)
        {
            Exception error = null;

            using (var db = new SmartPostEntities(this.Connection))
            {
                try
                {
                    var p = db.SmartPostHubs.Where(k => k.ID == id);
                    foreach (var y in p)
                    {
                        db.SmartPostHubs.Remove(y);
                        LogItem("SmartPost Hub `" + y.ID.ToString() + "` deleted.");

                        StatusUpdateMessage scope = new StatusUpdateMessage();
                        scope.JobGUID = JobUpdateGUID;
                        scope.Message = "Inserting: " + y.HubName;
                        _eventaggregator.GetEvent<StatusDialogUpdate>().Publish(scope);
                        FireDatabaseEvent(y, DatabaseAction.Delete);
                    }
                    db.SaveChanges();

                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting SmartPost Hub: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }//Using
            if (error != null) throw error;

        }

        #region Logger Stuff

        ILogger _logger;

        /// <summary>
        /// Writes under the SQL Data Provider category. Callers use id 1 for information, 3 for
        /// validation warnings and 2 for high-priority errors.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
                
        }
        #endregion

        /// <summary>
        /// Removes every hub in one SaveChanges with one change event per row; unlike the single
        /// delete, errors are neither wrapped nor logged.
        /// </summary>
        public void Delete()
        {
            List<int> msg = new List<int>();

            using (var entities = new SmartPostEntities(this.Connection))
            {
                var q = from a in entities.SmartPostHubs select a;

                List<SmartPostHub> dbStuff = q.ToList();

                foreach (var dbQuest in dbStuff)
                {
                    entities.SmartPostHubs.Remove(dbQuest);
                    FireDatabaseEvent(dbQuest, DatabaseAction.Delete);
                }//Next
                entities.SaveChanges();


            }
        }

        /// <summary>
        /// Returns all hubs sorted by name in memory after the context is closed. A stored hub
        /// number that is not numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public List<PriraVik.BusinessObjects.SmartPostHub> Get()
        {
            List<PriraVik.BusinessObjects.SmartPostHub> comms = new List<PriraVik.BusinessObjects.SmartPostHub>();

            using (var db = new SmartPostEntities(this.Connection))
            {
                var q = from a in db.SmartPostHubs select a;

                List<SmartPostHub> qs = q.ToList();
                foreach (var i in qs)
                {
                    var c = new PriraVik.BusinessObjects.SmartPostHub();
                    c.HubID = Convert.ToInt32(i.HubID);
                    c.DatabaseID =i.ID;
                    c.HubName = i.HubName;
                    comms.Add(c);
                }
            }

            List<PriraVik.BusinessObjects.SmartPostHub> retval = comms.OrderBy(k => k.HubName).ToList();
            return retval;
        }

        /// <summary>
        /// Requires exactly one matching row; an ID that matches nothing throws instead of
        /// returning null.
        /// </summary>
        public PriraVik.BusinessObjects.SmartPostHub Get(int id)
        {
            PriraVik.BusinessObjects.SmartPostHub I = null;

            using (var db = new SmartPostEntities(this.Connection))
            {
                var q = from a in db.SmartPostHubs where a.ID == id select a;
                
                List<SmartPostHub> qs = q.ToList();
                if (qs.Count == 1)
                {
                    I = new PriraVik.BusinessObjects.SmartPostHub();
                    I.HubID = Convert.ToInt32(qs[0].HubID);
                    I.DatabaseID = qs[0].ID;
                    I.HubName = qs[0].HubName;
                }
                else
                {
                    throw new Exception("A unique hub was not returned from the database.");
                }

            }

            return I;        }

        /// <summary>
        /// Applies the same validation as Insert, then overwrites the name and hub number of the
        /// row whose key equals DatabaseID. Single throws when no such row exists, and that
        /// exception is caught, logged and rethrown wrapped.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.SmartPostHub com)
        {
            Exception error = null;

            string m = "";
            if (com.HubID < 1)
                m += "SmartPost Hub ID is invalid.\n";
            if (com.HubName == null || (com.HubName != null && com.HubName.Trim() == ""))
                m += "SmartPost Hub name is not populated.\n";
            if (m.Length > 0)
            {
                m = "SmartPost Hub is not populated correctly\n" + m;
                LogItem(m, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(m);
            }

            using (var db = new SmartPostEntities(this.Connection))
            {
                try
                {
                    SmartPostHub c = db.SmartPostHubs.Single(k => k.ID == com.DatabaseID);
                    c.HubName = com.HubName;
                    c.HubID = com.HubID.ToString();
                    db.SaveChanges();
                    FireDatabaseEvent(c, DatabaseAction.Update);
                    LogItem("SmartPost Hub  `" + c.ID.ToString() + "` Updated.");
                }
                catch (Exception e)
                {
                    error = new Exception("Error updating SmartPost hub: " + e.Message, e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }//Using
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Ignores its arguments and deletes every hub.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            Delete();
        }

        /// <summary>
        /// Inserts a SmartPost business object with change events suppressed, while Insert still
        /// publishes its status messages. The finally block clears the flag even when Insert
        /// throws, so later operations notify normally. Null and objects of any other type are
        /// rejected.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is PriraVik.BusinessObjects.SmartPostHub)
            {
                var hub = (PriraVik.BusinessObjects.SmartPostHub)a;
                this._Import = true;
                try
                {
                    Insert(hub);
                }
                finally
                {
                    this._Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.SmartPostHub",Priority.High,TraceEventType.Error,2);
                throw new Exception("cannot import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.SmartPostHub");
            }
        }
    }
}
