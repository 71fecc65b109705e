/*
 * Data access for FSMSField descriptions. It reads, inserts, updates and deletes rows, looks up
 * descriptions for parsed fields, and supports import and purge. The constructor reads the
 * connection string and provider name from the saved settings once. Each method then opens its own
 * short-lived AllEntities over a new connection from the Connection property. Most write methods
 * wrap a failure, log it and rethrow it after the context is disposed. The bulk Delete and the
 * field lookup Get only swallow or log their errors.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Desktop.TransEdit.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.TransEdit
{
    public class TransEditProvider :IImportableProvider, ITransEditProvider
    {
        /// <summary>
        /// Settings are read once here, so later changes to the saved connection settings are not
        /// seen by this instance.
        /// </summary>
        public TransEditProvider(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {

            DatabaseConnection ds = new DatabaseConnection();
            ds.Load();
            _connectionString = ds.ConnectionString;
            _provider = ds.Provider;
            _logger = logger;
        }
        private string _connectionString;
        private string _provider;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;

        /// <summary>
        /// Each read builds a new, unopened connection from the stored provider name and connection
        /// string.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var providerFactory = DbProviderFactories.GetFactory(_provider);
                var connection = providerFactory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        #region Logger 

        private bool loggingEnabled
        {
            get { if (_logger == null) return false; else return _logger.LoggingEnabled(); }
        }

        #endregion

        /// <summary>
        /// Removes every row whose ID matches, which can be more than one, with a single
        /// SaveChanges. A failure is wrapped, logged and rethrown.
        /// </summary>
        public void Delete(string ID)
        {
            Exception _returnException = null;
            using (var entities = new AllEntities(Connection))
            {
                try
                {
                    foreach (var item in entities.FSMSFieldDescriptions.Where(k => k.ID == ID))
                    {
                        entities.FSMSFieldDescriptions.Remove(item);
                    }
                    entities.SaveChanges();
                }
                catch (Exception exc)
                {
                    _returnException = new Exception("Error deleting shipment: " + exc.Message.ToString(), exc);
                    LogItem(_returnException.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            // The rethrow happens after the using block, so the context is disposed first.
            if (_returnException != null) throw _returnException;
        }

        /// <summary>
        /// Collects all IDs in one context, then deletes each ID through Delete(string) in its own
        /// context. A failure on one ID is swallowed so the remaining IDs are still tried. An ID
        /// that appears twice is listed twice: the first call removes both rows and the second
        /// finds nothing.
        /// </summary>
        public void Delete()
        {
            List<string> tables = new List<string>();
            using (var entities = new AllEntities(Connection))
            {
                var data = entities.FSMSFieldDescriptions.Select(a => a.ID);
                if (data != null)
                {
                    foreach (var item in data.ToList())
                    {
                        tables.Add(item);
                    }
                }
            }
            foreach (string item in tables)
            {
                try
                {
                    Delete(item);
                }
                catch (Exception)
                {
                }
            }
        }

        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, TransEdit.Models.LogNames.TransEdit, p, id, e);
            }
        }

        /// <summary>
        /// Fills FieldDescription on the caller's own objects and returns them in a new
        /// ObservableCollection, running one query per field. With fields "12" and "99" where only
        /// "12" is stored, the results are the stored description and "[Unknown]". After an
        /// exception, the fields handled so far are returned.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Models.FSMSField> Get(System.Collections.Generic.List<FSMSField> fields)
        {
            ObservableCollection<FSMSField> list = new ObservableCollection<FSMSField>();
            using (var entities = new AllEntities(Connection))
            {
                try
                {
                    for (int x = 0; x < fields.Count; x++)
                    {
                        string fieldNo = fields[x].FieldNumber;
                        FSMSFieldDescription check = entities.FSMSFieldDescriptions.Where(k => k.ID==fieldNo).FirstOrDefault();
                        if (check != null) fields[x].FieldDescription = check.Description; else fields[x].FieldDescription = "[Unknown]";
                        list.Add(fields[x]);
                    }
                }
                catch (Exception exc)
                {
                    _logger.Log("Get error: " + exc.Message, PriraVik.Desktop.TransEdit.Models.LogNames.TransEdit);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every stored row, keeping only the first row for each ID in the order the query
        /// yields them. Rows (1,A), (1,B), (2,C) give (1,A) and (2,C).
        /// </summary>
        public System.Collections.Generic.List<Models.FSMSFieldDescription> Get()
        {
            List<FSMSFieldDescription> list = new List<FSMSFieldDescription>();
            IQueryable<FSMSFieldDescription> data;
            using (var entities = new AllEntities(Connection))
            {
                data = entities.FSMSFieldDescriptions.Select(a => a);
                if (data != null)
                {
                    foreach (var item in data.ToList())
                    {
                        if(list.Count(k=>k.ID==item.ID)<1)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Adds one row and saves it. A failure, such as a duplicate key, is wrapped, logged and
        /// rethrown.
        /// </summary>
        public void Insert(FSMSFieldDescription field)
        {
            Exception _returnException = null;
            using (var entities = new AllEntities(Connection))
            {
                try
                {
                    FSMSFieldDescription item = entities.FSMSFieldDescriptions.Add(field);
                    entities.SaveChanges();
                }
                catch (Exception exc)
                {
                    _returnException = new Exception("Error adding YourItem. " + exc.Message.ToString(), exc);
                    LogItem(_returnException.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (_returnException != null) throw _returnException;
        }

        /// <summary>
        /// All rows are added to one context and written by a single SaveChanges, so one bad row
        /// makes the whole call fail. An empty list saves nothing.
        /// </summary>
        public void Insert(List<FSMSFieldDescription> fields)
        {
            Exception _returnException = null;
            using (var entities = new AllEntities(Connection))
            {
                try
                {
                    foreach(var item in fields)
                    {
                            FSMSFieldDescription newItem = entities.FSMSFieldDescriptions.Add(item);
                    }
                    
                    entities.SaveChanges();
                }
                catch (Exception exc)
                {
                    _returnException = new Exception("Error adding FSMSFieldDescriptions: " + exc.Message.ToString(), exc);
                    LogItem(_returnException.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (_returnException != null) throw _returnException;
        }

        public void Update(Models.FSMSFieldDescription field)
        {
            Exception _returnException = null;
            using (var entities = new AllEntities(Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has this ID. The caller
                    // receives that error wrapped.
                    var item = entities.FSMSFieldDescriptions.Single(k => k.ID == field.ID);
                    item.ID = field.ID;
                    item.Description=field.Description;
                    entities.SaveChanges();
                    LogItem("Shipment  `" + item.ID + "` Updated.");
                }
                catch (Exception exc)
                {
                    _returnException = new Exception("Error updating shipment: " + exc.Message, exc);
                    LogItem(_returnException.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (_returnException != null) throw _returnException;
        }
        
        /// <summary>
        /// The user, group and type arguments are ignored, and every row is deleted.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            this.Delete();
        }
        
        /// <summary>
        /// Imports a single FSMSFieldDescription through Insert. Null throws at once. Any other
        /// type is logged and then rejected with an exception.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("Cannot import null object into the data store");
            }

            if (a is FSMSFieldDescription)
            {
                FSMSFieldDescription object_Item = (FSMSFieldDescription)a;
                this.Insert(object_Item);
            }
            else
            {
                
                LogItem("Cannot import " + a.GetType().ToString() + " into an FSMSFields datastore!", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Cannot import " + a.GetType().ToString() + " into an FSMSFields datastore!");
            }
        }
    }
}
