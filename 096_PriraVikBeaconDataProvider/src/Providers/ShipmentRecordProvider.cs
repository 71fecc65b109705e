/*
 * Keeps imported shipments as pending rows in a database table and lets callers insert, read,
 * update and delete them. The constructor loads the connection string and provider name once. Each
 * operation then gets a fresh connection from Connection, opens a new AllEntities context and
 * disposes it when done. Insert and Update copy ImportedShipment values onto BeaconPendingShipment
 * rows, and Format maps rows back, with unit enums stored as single-letter codes. Most operations
 * catch errors inside the context, wrap them, and rethrow after disposal. Import is the
 * IImportableProvider entry point: it checks the object's type and identifiers, then calls Insert.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Beacon.DataProvider.Entities;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.DataProvider.Providers
{
    public class ShipmentRecordProvider : IImportableProvider, IShipmentRecordProvider
    {
        /// <summary>
        /// Read from DatabaseConnection in the constructor and used by Connection for every
        /// operation.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// Provider invariant name passed to DbProviderFactories.GetFactory when a connection is
        /// built.
        /// </summary>
        string _provider;
        /// <summary>
        /// Used only by Insert, to resolve an IProductIndexProvider when a Form ID must be looked
        /// up.
        /// </summary>
        IUnityContainer _Container;
        /// <summary>
        /// May be null; loggingEnabled checks for that before LogItem writes anything.
        /// </summary>
        ILogger _logger;
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// The logger and container are stored as given. The database settings come from
        /// DatabaseConnection.Load rather than from a parameter.
        /// </summary>
        public ShipmentRecordProvider(
            ILogger logger, 
            IUnityContainer container, 
            IEventAggregator eventAggregator)
        {
            DatabaseConnection dbLocal = new DatabaseConnection();
            dbLocal.Load();

            _connectionString = dbLocal.ConnectionString;
            _provider = dbLocal.Provider;

            _Container = container;
            _EventAggregator = eventAggregator;
            _logger = logger;
        }

        

        public DbConnection Connection
        {
            // Each read builds a new connection and does not open it. Callers hand it to an
            // AllEntities context that owns it for that one operation.
            get
            {
                // Create Factory and Connection
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();

                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        private bool loggingEnabled
        {
            // Returns false when no logger was injected, so LogItem can run without one.
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }
        

        private string convertDIM(DimensionMeasurementType w)
        {
            // Maps CM to "C" and IN to "I". Any other value is stored as "X", which the string
            // overload reads back as IN.
            switch (w)
            {
                case DimensionMeasurementType.CM:
                    return "C";
                case DimensionMeasurementType.IN:
                    return "I";
            }
            return "X";
        }

        private DimensionMeasurementType convertDIM(string w)
        {
            // Any code other than "C" or "I", including "X" or null, becomes IN.
            switch (w)
            {
                case "C":
                    return DimensionMeasurementType.CM;
                case "I":
                    return DimensionMeasurementType.IN;
            }
            return DimensionMeasurementType.IN;
        }

        private string ConvertWGT(WeightType w)
        {
            // Writes K or L as the same letter and anything else as "X", which the reverse
            // overload reads back as L.
            switch (w)
            {
                case WeightType.K:
                    return "K";
                case WeightType.L:
                    return "L";
            }
            return "X";
        }

        private WeightType ConvertWGT(string w)
        {
            // Unknown or null codes fall back to L, so a stored "X" does not survive a round trip.
            switch (w)
            {
                case "K":
                    return WeightType.K;
                case "L":
                    return WeightType.L;
            }
            return WeightType.L;
        }


        #region IShipmentRecordProvider

        /// <summary>
        /// Fills in the barcode and Form ID where it can, validates, then adds one pending row. It
        /// returns whatever SaveChanges returns, not the new row's ID, which is only logged.
        /// </summary>
        public int? Insert(ImportedShipment record)
        {
            Exception x = null;
            int? i = null;
            if (record == null)
                throw new Exception("Failure inserting null shipment.");

            // SetBarcode is called only when a non-blank barcode exists and the tracking number is
            // null or whitespace.
            if (record.Barcode != null)
            {
                if (record.Barcode.Trim() != "")
                {
                    if (record.TrackingNumber == null || record.TrackingNumber.Trim() == "")
                    {
                        record.SetBarcode();
                    }
                }
            }
            // A blank Form ID is taken from the first mapping for the product index. If the index
            // is non-blank but has no mapping, the insert stops before any database work.
            if (record.FormID == null || record.FormID.Trim()=="")
            {
                if (record.ProductIndex != null)
                {
                    if (record.ProductIndex.Trim() != "")
                    {
                        IProductIndexProvider p = _Container.Resolve<IProductIndexProvider>();
                        List<ProductIndexMapping> p1 = p.GetByProductIndex(record.ProductIndex);
                        if (p1.Count > 0)
                            record.FormID = p1[0].FormID;
                        else
                            throw new Exception("Product code `" + record.ProductIndex + "` was not found in the database.  The Form ID could not be auto-populated.  Insert failed.");
                    }
                }
            }
            // Validate returns an empty string when the record is acceptable. Any text aborts the
            // insert with that text as the message.
            string messages = record.Validate(false, false,false);
            if (messages.Length > 0)
                throw new Exception(messages);
            

            // Failures inside the context are stored in x and rethrown only after the context is
            // disposed and the error is logged.
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    BeaconPendingShipment bs = new BeaconPendingShipment();

                    bs.AirBillTypeCode = record.AirbillTypeCode;
                    bs.ApplicationData = record.ApplicationData;
                    bs.Barcode = record.Barcode;
                    bs.FormID = record.FormID;
                    bs.ImportDate = record.ImportDate;
                    bs.Processed = false;
                    bs.ProductIndex = record.ProductIndex;
                    bs.RecordID = record.RecordGroupingID;
                    // Without a grouping ID, rows are grouped under the current day as
                    // year_month_day text, so MasterRecords returns one entry per import day.
                    if (bs.RecordID == null || bs.RecordID.Trim() == "")
                        bs.RecordID = DateTime.Now.ToString("yyyy_MM_dd");

                    bs.TrackingNumber = record.TrackingNumber;
                    // Null weight and dimension amounts leave the entity's own default values in
                    // place.
                    if(record.Weight.Amount.HasValue)
                        bs.Weight = record.Weight.Amount.Value;
                    bs.WeightUnits = ConvertWGT(record.Weight.UnitOfMeasure);
                    
                    if (record.Dimensions.Width.HasValue)
                        bs.Width = record.Dimensions.Width.Value;
                    if (record.Dimensions.Length.HasValue)
                        bs.Length = record.Dimensions.Length.Value;
                    if (record.Dimensions.Height.HasValue)
                        bs.Height = record.Dimensions.Height.Value;

                    bs.DimUnits = convertDIM(record.Dimensions.UnitOfMeasure);
                    bs.ImportedBy = record.EmployeeID;
                    // A custom scan date is copied only when the record marks it enabled.
                    if(record.CustomScanDateEnabled)
                        bs.CustomScanDate = record.CustomScanDate;
                    BeaconPendingShipment s = entities.PendingShipments.Add(bs);                    
                    i = entities.SaveChanges();
                    LogItem("Pending Shipment `" + s.ID + "` Added.");
                }
                catch (Exception err)
                {
                    x = new Exception("Error adding pending shipment. " + err.Message.ToString(), err);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);                    
                }
                
            }
            if (x != null)
                throw x;
            return i;
        }

        /// <summary>
        /// First throws when no row has the ID. That error comes back wrapped with the ID in its
        /// message, so a missing row never yields null.
        /// </summary>
        public ImportedShipment Get(int id)
        {
            Exception x = null;
            ImportedShipment s = null;
            BeaconPendingShipment record;
            using (AllEntities e = new AllEntities(Connection))
            {
                try
                {
                    record = e.PendingShipments.First(k => k.ID == id);
                    s = Format(record);
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding record ID=`" + id.ToString() + "`: " + err.Message, err);                    
                }
            }
            if (x != null)
                throw x;
            return s;
        }

        /// <summary>
        /// Matches the tracking number exactly. When several rows share it, the first one the query
        /// returns is used, and no match is reported as an exception.
        /// </summary>
        public ImportedShipment Get(string trackingNumber)
        {
            Exception x = null;
            ImportedShipment s = null;
            BeaconPendingShipment record;
            using (AllEntities e = new AllEntities(Connection))
            {
                try
                {
                    record = e.PendingShipments.First(k => k.TrackingNumber == trackingNumber);
                    s = Format(record);
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding record trackNo=`" + trackingNumber + "`: " + err.Message, err);                    
                }
            }
            if (x != null)
                throw x;
            return s;
        }

        /// <summary>
        /// Matches the barcode exactly and, like the other single-row lookups, reports no match as
        /// an exception.
        /// </summary>
        public ImportedShipment GetByBarcode(string barcode)
        {
            Exception x = null;
            ImportedShipment s = null;
            BeaconPendingShipment record;
            using (AllEntities e = new AllEntities(Connection))
            {
                try
                {
                    record = e.PendingShipments.First(k => k.Barcode == barcode);
                    s = Format(record);
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding record trackNo=`" + barcode + "`: " + err.Message, err);
                }
            }
            if (x != null)
                throw x;
            return s;
        }

        /// <summary>
        /// The query is lazy, so it is enumerated and formatted inside the using block while the
        /// context is still open.
        /// </summary>
        public List<ImportedShipment> GetPending()
        {
            Exception x = null;
            List<ImportedShipment> list = new List<ImportedShipment>();            
            using (AllEntities e = new AllEntities(Connection))
            {
                try
                {

                    IQueryable<BeaconPendingShipment> record = e.PendingShipments.Where(k => k.Processed == false);

                    foreach (BeaconPendingShipment record1 in record)
                    {
                        list.Add(Format(record1));
                    }
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding pending records: " + err.Message, err);                    
                }
            }
            if (x != null)
                throw x;
            return list;
        }

        /// <summary>
        /// This function returns the distinct record IDs of the stored pending shipments
        /// </summary>
        /// <returns></returns>
        public List<string> MasterRecords()
        {
            List<string> list = new List<string>();
            Exception x = null;
            using (AllEntities e = new AllEntities(Connection))
            {
                try
                {
                    // get distinctscans
                    list = e.PendingShipments.Select(s1 => s1.RecordID).Distinct().ToList();
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding master records: " + err.Message, err);
                }
            }
            if (x != null)
                throw x;
            return list;
        }

        /// <summary>
        /// Returns an empty list when no row carries the given grouping ID. The foreach runs before
        /// the context is disposed.
        /// </summary>
        public List<ImportedShipment> GetByMasterRecord(string s1)
        {
            Exception x = null;
            List<ImportedShipment> list = new List<ImportedShipment>();

            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    IQueryable<BeaconPendingShipment> scans =
                        entities.PendingShipments.Where(k => k.RecordID == s1);

                    foreach (BeaconPendingShipment scan in scans)
                    {
                        list.Add(Format(scan));
                    }                    
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding records by record id `" + s1 + "`: " + err.Message, err);                    
                }
            }
            if (x != null)
                throw x;
            return list;
        }

        public List<ImportedShipment> GetByDate(DateTime t)
        {
            Exception x = null;
            List<ImportedShipment> list = new List<ImportedShipment>();

            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    // For any time on a given day, t1 is that day's midnight and t2 is 23:59:59,
                    // so all imports from that calendar day match whatever time t holds.
                    DateTime t1 = new DateTime(t.Year, t.Month, t.Day, 0, 0, 0);
                    DateTime t2 = new DateTime(t.Year, t.Month, t.Day, 23, 59, 59);
                    var scans =
                        entities.PendingShipments.Where(k => k.ImportDate >= t1 && k.ImportDate <= t2);

                    foreach (BeaconPendingShipment scan in scans)
                    {
                        list.Add(Format(scan));
                    }
                }
                catch (Exception err)
                {
                    x = new Exception("Error finding records by date `" + t.ToShortDateString() + "`: " + err.Message, err);                    
                }
            }
            if (x != null)
                throw x;
            return list;
        }

        

        /// <summary>
        /// Copies a row into a new ImportedShipment and turns null text fields into fixed defaults,
        /// so callers get non-null strings for these fields.
        /// </summary>
        private ImportedShipment Format(BeaconPendingShipment p)
        {
            ImportedShipment s = new ImportedShipment();

            // map the easy fields and decode a bunch of database stored X 
            s.AirbillTypeCode = p.AirBillTypeCode;
            s.ApplicationData = p.ApplicationData;
            s.FormID = p.FormID;
            s.ProductIndex = p.ProductIndex;

            s.Dimensions = new Dimensions();
            s.Dimensions.Height = p.Height;
            s.Dimensions.Length = p.Length;
            s.Dimensions.Width = p.Width;
            s.Dimensions.UnitOfMeasure = convertDIM(p.DimUnits);

            s.ImportDate = p.ImportDate;
            s.ID = p.ID;
            s.Processed = p.Processed;
            s.TrackingNumber = p.TrackingNumber;

            s.Weight = new Weight();
            
            s.Weight.Amount = p.Weight;
            s.Weight.UnitOfMeasure = ConvertWGT( p.WeightUnits);
            s.EmployeeID = p.ImportedBy;
            s.RecordGroupingID = p.RecordID;

            // Only a stored scan date after the start of 2020 turns the custom date on. Null or
            // earlier values leave CustomScanDateEnabled at its default.
            if (p.CustomScanDate!=null && p.CustomScanDate > new DateTime(2020, 1, 1))
            {
                s.CustomScanDate = p.CustomScanDate.Value;
                s.CustomScanDateEnabled = true;
            }
            s.Barcode = p.Barcode;

            if (s.Barcode == null)
                s.Barcode = "";
            if (s.AirbillTypeCode == null)
                s.AirbillTypeCode = "1";
            if (s.ApplicationData == null)
                s.ApplicationData = "";
            if (s.FormID == null)
                s.FormID = "";
            if (s.ProductIndex == null)
                s.ProductIndex = "";
            if (s.EmployeeID == null)
                s.EmployeeID = "0000000000000";
            return s;
        }

        /// <summary>
        /// Requires an ID and a record that passes Validate with its default arguments. It then
        /// overwrites the matching row and returns what SaveChanges returns.
        /// </summary>
        public int? Update(ImportedShipment record)
        {
            Exception x = null;
            int? i = record.ID;
            if (record.ID == null)
                throw new Exception("Record ID was not populated.");

            string messages = record.Validate();

            if (messages.Length > 0)
                throw new Exception(messages);
            BeaconPendingShipment record1;
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    // First throws when the ID no longer exists, which ends up as the wrapped
                    // "Error updating" exception.
                    record1 = entities.PendingShipments.First(k => k.ID == record.ID.Value);
                    record1.AirBillTypeCode = record.AirbillTypeCode;
                    record1.ApplicationData = record.ApplicationData;
                    record1.Barcode = record.Barcode;
                    record1.FormID = record.FormID;
                    record1.ImportDate = record.ImportDate;
                    // Updating always marks the row as not processed, so it shows up in GetPending
                    // again.
                    record1.Processed = false;
                    record1.ProductIndex = record.ProductIndex;
                    record1.RecordID = record.RecordGroupingID;
                    if (record1.RecordID == null || record1.RecordID.Trim() == "")
                        record1.RecordID = DateTime.Now.ToString("yyyy_MM_dd");
                    record1.TrackingNumber = record.TrackingNumber;

                    // Null amounts keep the row's stored weight and dimensions rather than
                    // clearing them.
                    if (record.Weight.Amount.HasValue)
                        record1.Weight = record.Weight.Amount.Value;
                    record1.WeightUnits = ConvertWGT( record.Weight.UnitOfMeasure);

                    if (record.Dimensions.Width.HasValue)
                        record1.Width = record.Dimensions.Width.Value;
                    if (record.Dimensions.Length.HasValue)
                        record1.Length = record.Dimensions.Length.Value;
                    if (record.Dimensions.Height.HasValue)
                        record1.Height = record.Dimensions.Height.Value;
                    record1.DimUnits = convertDIM( record.Dimensions.UnitOfMeasure);
                    record1.ImportedBy = record.EmployeeID;
                    // The stored custom scan date changes only when the record enables it and the
                    // date is after the start of 2020. Otherwise the old stored value stays.
                    if(record.CustomScanDateEnabled)
                        if(record.CustomScanDate > new DateTime(2020, 1, 1))
                            record1.CustomScanDate = record.CustomScanDate;

                    i = entities.SaveChanges();
                    LogItem("Pending Shipment `" + record.ID.Value + "` Added.");
                    
                }
                catch (Exception err)
                {
                    x = new Exception("Error updating pending shipment. " + err.Message.ToString(), err);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);                    
                }
            }
            if (x != null)
                throw x;
            return i;
        }


        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message"></param>
        private void LogItem(string message, Priority p = Priority.Highest, TraceEventType e = TraceEventType.Information, int id = 1)
        {

            // Messages are dropped when there is no logger or the logger reports logging disabled.
            if (loggingEnabled)
            {                
                _logger.Log(message, "Beacon SQL Provider", p, id, e);
            }
        }


        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
                        
        }

        /// <summary>
        /// Reads all IDs in one short-lived context, then deletes each through Delete(int), each
        /// with its own context. An exception for one ID is swallowed and the loop goes on.
        /// </summary>
        public void Delete()
        {
            List<int> IDS = new List<int>();
            using (AllEntities entities = new AllEntities(Connection))
            {
                IQueryable<int> i = entities.PendingShipments.Select(a => a.ID);
                IDS = i.ToList();
            }
            foreach (int id1 in IDS)
            {
                try
                {
                    Delete(id1);
                }
                catch (Exception err) { }
            }

        }

        /// <summary>
        /// Removes rows imported strictly before t, one ID at a time, in the same way as Delete().
        /// A row imported exactly at t is kept.
        /// </summary>
        public void PurgeByDate(DateTime t)
        {
            List<int> IDS = new List<int>();
            using (AllEntities entities = new AllEntities(Connection))
            {
                IQueryable<int> i = entities.PendingShipments.Where(a => a.ImportDate < t).Select(a => a.ID);
                IDS = i.ToList();
            }
            foreach (int id1 in IDS)
            {
                try
                {
                    Delete(id1);
                }
                catch (Exception err) { }
            }

        }

        /// <summary>
        /// Removes every row matching the ID and saves once. When nothing matches, no error is
        /// raised and nothing is logged.
        /// </summary>
        public void Delete(int ID)
        {
            Exception x = null;
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    foreach (BeaconPendingShipment record in
                        entities.PendingShipments.Where(k => k.ID == ID))
                    {
                        entities.PendingShipments.Remove(record);
                        LogItem("Delete pending shipment ID `" + ID + "` deleted.");
                    }
                    entities.SaveChanges();
                }
                catch (Exception err)
                {
                    x = new Exception("Error deleting pending shipment: " + err.Message.ToString(), err);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (x != null)
                throw x;
        }

        #endregion

        #region IImportableProvider Methods

        /// <summary>
        /// Accepts only ImportedShipment. Any other type, or null, throws before Insert runs.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("Can not null object into the data store");
            }
            if (a is ImportedShipment)
            {
                ImportedShipment s = (ImportedShipment)a;
                // Rejected when the barcode is null or empty and the tracking number is missing or
                // shorter than five characters after trimming. With an empty barcode, tracking
                // "1234" fails and "12345" passes.
                if (string.IsNullOrEmpty(s.Barcode) && (string.IsNullOrEmpty(s.TrackingNumber) || s.TrackingNumber.Trim().Length < 5))
                {
                    LogItem("Does not have a valid barcode or tracking number.", Priority.High, TraceEventType.Error, 2);
                    throw new Exception("Does not have a valid barcode or tracking number.");
                }
                // Insert still applies its own Form ID lookup and validation, so this check is not
                // the only gate.
                Insert(s);
            }
            else
            {
                LogItem("Can not import " + a.GetType() + " into a data store made for PriraVik.Beacon.BusinessObjects.ImportedShipment", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType() + " into a data store made for PriraVik.Beacon.BusinessObjects.ImportedShipment");
            }

        }

        #endregion
    }
}
