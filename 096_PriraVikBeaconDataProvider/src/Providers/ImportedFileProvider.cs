/*
 * Stores and reads imported files, the records parsed from them and the scan results that come
 * back for each record, through an entity context built on a new connection for every call. Each
 * public method opens its own context, works inside a try block and, on failure, keeps a wrapped
 * exception that is thrown only after the using block has disposed the context. Records travel
 * through private converters that turn enums into the one-letter codes the tables hold and back
 * again. Files, their records and their scan results are linked by file ID and record ID, and
 * DeleteFile clears all three tables for one file.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider.Entities;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace PriraVik.Beacon.DataProvider.Providers
{
    /// <summary>
    /// Implements a sql database for importing verifications.
    /// </summary>
    public class ImportedFileProvider : IFileImportProvider
    {
        // members
        private string
            _connectionString;

        /// <summary>
        /// Provider invariant name passed to DbProviderFactories; it is read once in the
        /// constructor together with the connection string.
        /// </summary>
        private string
            _provider;

        /// <summary>
        /// May be null; loggingEnabled checks for that before any call to it.
        /// </summary>
        private ILogger
            _logger;

        // properties

        /// <summary>
        /// Gets the connection information so as to interact with the database.
        /// </summary>
        public DbConnection Connection
        {
            // Each read builds a new, unopened connection from the provider factory, so every
            // method below hands its context a connection of its own and nothing is shared between
            // calls.
            get
            {
                DbConnection
                    c;

                DbProviderFactory
                    fact;

                fact = DbProviderFactories.GetFactory(this._provider);
                c = fact.CreateConnection();

                c.ConnectionString = this._connectionString;

                return c;
            }
        }

        // constructors

        /// <param name="logger">Class to handle logging messages</param>
        public ImportedFileProvider(ILogger logger)
        {
            // The settings are loaded once here, so the connection string and provider stay fixed
            // for the life of the instance; later changes to the stored settings are not picked up
            // by an existing provider.
            DatabaseConnection
                c;

            c = new DatabaseConnection();
            c.Load();

            this._connectionString = c.ConnectionString;
            this._provider = c.Provider;
            this._logger = logger;
        }

        /// <summary>
        /// Returns true if logment is valid and is enabled.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (this._logger == null)
                    return false;

                // A logger that is present but switched off also makes LogItem write nothing.
                return this._logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// The defaults give ordinary progress messages Medium priority, Information type and id 1;
        /// the error paths pass High, Error and id 2 instead.
        /// </summary>
        private void LogItem(
            string message,
            Priority p = Priority.Medium,
            TraceEventType e = TraceEventType.Information,
            int id = 1)
        {
            if (loggingEnabled)
            {
                // Every entry is tagged with the same source name, so all messages from this class
                // can be filtered together.
                this._logger.Log(message, "Beacon SQL Provider", p, id, e);
            }
        }
        /// <summary>
        /// Deletes a file from the database.
        /// </summary>
        /// <param name="id">the database id of the file</param>
        public void DeleteFile(int id)
        {
            Exception
                ex = null;

            // The id is an int, so each query holds only digits and an optional minus sign; a file
            // ID matched nowhere deletes no rows and raises no error.
            String
                fdquery ="Delete from BeaconImportedFileDatas where FileID=" + id.ToString(),
                fquery ="Delete from BeaconImportedFiles where ID=" + id.ToString(),
                fsquery="Delete from BeaconProcessScanResults where FileID=" + id.ToString();

            // The exception is kept rather than thrown inside the using block so the context is
            // disposed first and the caller gets a single "Database error:" exception with the
            // original as its inner exception.
            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // The file row, its records and its scan results are removed by three separate
                    // statements, in that order, each run at once by the database.
                    db.Database.ExecuteSqlCommand(fquery);
                    db.Database.ExecuteSqlCommand(fdquery);
                    db.Database.ExecuteSqlCommand(fsquery);
                    // The raw commands have already run, so this save only covers tracked changes,
                    // of which this method makes none.
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Deleted the products in a file.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteFileRecord(int id)
        {
            Exception
                ex = null;

            // Only the record rows are removed; the file row and any scan results for the file are
            // left in place.
            String
                fdquery = "Delete from BeaconImportedFileDatas where FileID=" + id.ToString();

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    db.Database.ExecuteSqlCommand(fdquery);
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Adds a file to a database.
        /// </summary>
        /// <param name="file">the file to add</param>
        public int AddFile(ImportedFile file)
        {
            Exception
                ex = null;

            int
                ret = -1;

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    BeaconImportedFile
                        fd;

                    // ImportDate is taken from the local clock at the moment of insert, not from
                    // the file itself.
                    fd = new BeaconImportedFile()
                    {
                        FilePath = file.FilePath,
                        ImportDate = DateTime.Now
                    };

                    db.ProcessedFiles.Add(fd);
                    db.SaveChanges();
                    // The ID is read after SaveChanges, once the database has assigned it; on
                    // failure the method throws instead, so -1 is never returned.
                    ret= fd.ID;
                    LogItem("Imported file `" + ret + "` Added.");
                }
                catch (Exception e)
                {
                    // The message is logged with High priority before being thrown, so a failed
                    // add is recorded even if the caller swallows the exception.
                    ex = new Exception("Error adding Import File. " + e.Message.ToString(), e);
                    LogItem(ex.Message,Priority.High,TraceEventType.Error,2);
                }
            }

            if (ex != null)
                throw ex;

            return ret;
        }

        /// <summary>
        /// Converts an entity file record into an object file record.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private ImportedRecord FormatFileRecord(BeaconImportedFileData a)
        {
            // Builds the business record from a stored row; text columns that are null come back
            // as empty strings and all of them are trimmed.
            ImportedRecord
                r = new ImportedRecord();

            r.Barcode = a.Barcode;
            r.RecordBarcodeCount = a.BarcodeCount;
            r.BaseServiceCode = a.BaseServiceCode;
            r.ChargeableCodesFormatted = (a.CharageableCode ?? "").Trim();
            r.Comment = (a.Comment ?? "").Trim();
            r.CosmosDispatchNumber = (a.CosmosDispatchNumber ?? "").Trim();
            r.DatabaseID = a.ID;
            // Unknown or missing day codes become NONE; see ParseVanType.
            r.DeliveryDayCode = this.ParseVanType(a.DeliveryDayCode);
            r.DeliveryRouteNumber = (a.DeliveryRouteNumber ?? "").Trim();
            r.DestinationCityName = (a.DestinationCityName ?? "").Trim();
            r.DestinationLocationCode = (a.DestinationLocationCode ?? "").Trim();
            // Only "I" means inches; "C", null or any other code reads as Metric, which matches
            // the "C"/"I" pair the add and update methods write.
            if (a.DimUnits == "I")
                r.DimUnits = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Inch;
            else
                r.DimUnits = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Metric;
            r.FileID = a.FileID;
            r.Height = a.Height;
            r.InterfaceSoftwareVersion = a.InterfaceSoftwareVersion;
            r.Length = a.Length;
            r.LocationID = (a.LocationID ?? "").Trim();
            r.PackageType = a.PackageType;
            r.PickupRouteNumber = (a.PickupRouteNumber ?? "").Trim();
            // The stored letter is read back case-insensitively and trimmed, so " d " gives
            // Dispatch.
            r.PickupStopType = ConvertPickupType(a.PickupStopType);
            r.AirbillTypeCode = (a.AirBillType ?? "").Trim();
            // This assigns into the existing ScansRequested object, so that member must already be
            // non-null on a new ImportedRecord.
            r.ScansRequested.ScanString = (a.ScansRequested ?? "").Trim();
            r.SerialRecordNumber = (a.SerialRecordNumber ?? "").Trim();
            r.TrackingCountryCode = (a.TrackingCountryCode ?? "").Trim();
            r.FormID = a.FormID;
            r.ScanApplyTime = a.ScanApplyTime;
            r.SOPRouteNumber = (a.SOPRoute ?? "").Trim();
            r.SIPRouteNumber = (a.SIPRoute ?? "").Trim();
            r.UnitLocalDate = a.UnitLocalDate;
            r.UnitLocalTime = a.UnitLocalTime;
            r.Weight = a.Weight;
            // Only "K" reads as Kilogram; "L", null or any other code reads as Pound.
            if (a.WeightUnits == "K")
                r.WeightUnits = PriraVik.BusinessObjects.Enums.WeightType.Kilogram;
            else
                r.WeightUnits = PriraVik.BusinessObjects.Enums.WeightType.Pound;

            r.Width = a.Width;

            return r;
        }

        /// <summary>
        /// Maps each stop type to its one-letter column code; XXXXXX and any value not listed both
        /// store "X".
        /// </summary>
        private string ConvertPickupType(PickupStopType t)
        {
            switch (t)
            {
                case PickupStopType.Dispatch: return "D";
                case PickupStopType.Transfer: return "T";
                case PickupStopType.XXXXXX: return "X";
                case PickupStopType.ClusterBox: return "C";
                case PickupStopType.Destination: return "O";
                case PickupStopType.Route: return "R";
                default: return "X";
            }
        }
        /// <summary>
        /// Reverse of the method above: null, "X" and any unknown letter give XXXXXX, so an unknown
        /// value survives a round trip as XXXXXX.
        /// </summary>
        private PickupStopType ConvertPickupType(string s)
        {
            if (s == null)
                return PickupStopType.XXXXXX;

            switch (s.Trim().ToUpper())
            {
                case "D": return PickupStopType.Dispatch;
                case "T": return PickupStopType.Transfer;
                case "C": return PickupStopType.ClusterBox;
                case "O": return PickupStopType.Destination;
                case "R": return PickupStopType.Route;
                default: return PickupStopType.XXXXXX;
            }

        }

        /// <summary>
        /// Updates the Cosmos tracking data fiels for items.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="DestinationCityName"></param>
        /// <param name="DestinationLocationCode"></param>
        public void UpdateFileRecordTrackingData(int id, String DestinationCityName, String DestinationLocationCode)
        {
            Exception
                ex = null;

            using (AllEntities db = new AllEntities(this.Connection))
            {
                // Looks the row up by primary key and requires exactly one match; zero rows or
                // several both throw.
                var items = (from a in db.FileData where a.ID == id select a);
                var list = items.ToList();
                if (list.Count == 1)
                {
                    list[0].DestinationCityName = DestinationCityName;
                    list[0].DestinationLocationCode = DestinationLocationCode;
                    // This method has no try block, so database errors reach the caller unwrapped,
                    // unlike most methods here.
                    db.SaveChanges();
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null)
                throw ex;

        }

        /// <summary>
        /// Gets file record data from a databsae
        /// </summary>
        /// <param name="id">the database id of the item</param>
        /// <returns></returns>
        public ImportedRecord GetFileData(int id)
        {
            Exception
                ex = null;

            ImportedRecord
                r = null;


            using (AllEntities db = new AllEntities(this.Connection))
            {
                // Same single-row rule as the tracking update: anything but one match throws "A
                // unique item was not returned from the database.".
                var items = (from a in db.FileData where a.ID == id select a);
                var list = items.ToList();
                if (list.Count == 1)
                {
                    r = FormatFileRecord(list[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null)
                throw ex;

            return r;
        }

        /// <summary>
        /// Gets every record of an imported file, in the order they were stored.
        /// </summary>
        /// <param name="fileID">the database id of the file</param>
        /// <returns></returns>
        public List<ImportedRecord> GetFile(int fileID)
        {
            using (AllEntities db = new AllEntities(this.Connection))
            {
                // The first ToList pulls the rows into memory so FormatFileRecord, which the query
                // provider cannot translate, runs on the loaded entities; ordering by ID gives
                // insertion order, and a file with no rows yields an empty list.
                return db.FileData.Where(a => a.FileID == fileID).OrderBy(a => a.ID).ToList().Select(a => FormatFileRecord(a)).ToList();
            }
        }

        /// <summary>
        /// Gets the files that have previously been imported.
        /// </summary>
        /// <returns></returns>
        public List<ImportedFile> GetFiles()
        {
            Exception
                ex = null;

            List<ImportedFile>
                files = new List<ImportedFile>();

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // Reads every row of the file table with no filter or ordering; only ID,
                    // import date and path are copied out.
                    var day = from p in db.ProcessedFiles select p;
                    foreach (BeaconImportedFile a in day)
                    {
                        files.Add(new ImportedFile() { DatabaseID = a.ID, ImportDate = a.ImportDate, FilePath = a.FilePath });
                    }
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;

            return files;
        }

        /// <summary>
        /// Updates a record in a order queue.
        /// </summary>
        /// <param name="r">the updated record.</param>
        public void UpdateFileRecord(ImportedRecord r)
        {
            Exception
                ex = null;

            int
                iRet = -1;

            using (var db = new AllEntities(this.Connection))
            {
                // updates a member item

                try
                {
                    // Finds the stored row by the record's DatabaseID; a missing or duplicated row
                    // is thrown inside the try, so it reaches the caller wrapped in "Error
                    // updating Import File." and is logged.
                    var rData = (from a in db.FileData where a.ID == r.DatabaseID select a);
                    List<BeaconImportedFileData>
                        rList = rData.ToList();
                    if (rList.Count != 1)
                    {
                        throw new Exception("Update failure. We found `" + rList.Count + "` with the matching database id.");
                    }

                    BeaconImportedFileData
                        verData = rList[0];

                    // this member data may have changed
                    verData.TrackingNumber = r.TrackingNumber;
                    // An empty or null product index is stored as "0000" rather than left blank.
                    verData.ProductIndex = r.ProductIndex;
                    if (string.IsNullOrEmpty(verData.ProductIndex))
                        verData.ProductIndex = "0000";
                    verData.Barcode = r.Barcode;
                    verData.BarcodeCount = r.RecordBarcodeCount;
                    verData.BaseServiceCode = r.BaseServiceCode;
                    verData.CharageableCode = r.ChargeableCodesFormatted;
                    verData.Comment = r.Comment;
                    verData.CosmosDispatchNumber = r.CosmosDispatchNumber;
                    // Enum to letter: Weekday "W", Saturday "S", AutoSelect "A", anything else
                    // "X", which ParseVanType later reads back as NONE.
                    verData.DeliveryDayCode = ParseVaneType(r.DeliveryDayCode);
                    verData.DeliveryRouteNumber = r.DeliveryRouteNumber;
                    verData.DestinationCityName = r.DestinationCityName;
                    verData.DestinationLocationCode = r.DestinationLocationCode;
                    verData.ApplicationData = r.ApplicationData;
                    // A record without a FileID keeps the file it is already linked to.
                    if (r.FileID != null)
                        verData.FileID = r.FileID.Value;
                    verData.Height = r.Height;
                    verData.InterfaceSoftwareVersion = r.InterfaceSoftwareVersion;
                    verData.Length = r.Length;
                    verData.LocationID = r.LocationID;
                    verData.PackageType = r.PackageType;
                    verData.PickupRouteNumber = r.PickupRouteNumber;
                    verData.PickupStopType = ConvertPickupType(r.PickupStopType);
                    verData.ScansRequested = r.ScansRequested.ScanString;
                    verData.SerialRecordNumber = r.SerialRecordNumber;
                    verData.TrackingCountryCode = r.TrackingCountryCode;
                    verData.UnitLocalDate = r.UnitLocalDate;
                    verData.UnitLocalTime = r.UnitLocalTime;
                    verData.Weight = r.Weight;
                    verData.Width = r.Width;
                    verData.AirBillType = r.AirbillTypeCode;
                    verData.FormID = r.FormID;
                    // Metric is stored as "C" and every other unit as "I"; FormatFileRecord reads
                    // "C" back as Metric and "I" as Inch.
                    if (r.DimUnits == PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Metric)
                        verData.DimUnits = "C";
                    else
                        verData.DimUnits = "I";
                    // Kilogram is stored as "K" and every other unit as "L"; reading back,
                    // anything but "K" becomes Pound.
                    if (r.WeightUnits == PriraVik.BusinessObjects.Enums.WeightType.Kilogram)
                        verData.WeightUnits = "K";
                    else
                        verData.WeightUnits = "L";
                    verData.TrackingNumber = r.TrackingNumber;
                    verData.SIPRoute = r.SIPRouteNumber;
                    verData.SOPRoute = r.SOPRouteNumber;
                    // A missing apply time is replaced by the local clock in "yyyyMMdd HHmm" form,
                    // so 14:05 produces a value ending in "1405".
                    if (! string.IsNullOrEmpty(r.ScanApplyTime))
                        verData.ScanApplyTime = r.ScanApplyTime;
                    else
                        verData.ScanApplyTime = DateTime.Now.ToString("yyyyMMdd HHmm");
                
                    db.SaveChanges();

                    // Read after SaveChanges only to log the updated row's ID.
                    iRet = verData.ID;

                    LogItem("Imported file data `" + iRet + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating Import File. " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Parses the xml van string and returns its format for the database.
        /// </summary>
        private VanScanDeliveryDayType ParseVanType(string s)
        {
            // Matching is exact and case-sensitive: "w", null or any other code gives NONE.
            switch (s)
            {
                case "W": return VanScanDeliveryDayType.Weekday;
                case "S": return VanScanDeliveryDayType.Saturday;
                case "A": return VanScanDeliveryDayType.AutoSelect;
                default: return VanScanDeliveryDayType.NONE;
            }
        }

        /// <summary>
        /// Parses the xml van to a string for the database
        /// </summary>
        private string ParseVaneType(VanScanDeliveryDayType t)
        {
            // NONE and any value not listed become "X"; ParseVanType turns "X" back into NONE, so
            // the round trip keeps NONE.
            switch (t)
            {
                case VanScanDeliveryDayType.AutoSelect: return "A";
                case VanScanDeliveryDayType.Saturday: return "S";
                case VanScanDeliveryDayType.Weekday: return "W";
                default: return "X";
            }
        }
        /// <summary>
        /// Adds a singe file record to a database.
        /// </summary>
        /// <param name="r">the file to add</param>
        public int AddFileRecord(ImportedRecord r)
        {
            Exception
                ex = null;

            int
                ret = -1;

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // A route longer than eight characters is rejected before anything is built,
                    // for example a nine-character route; null passes. The throw sits inside the
                    // try, so it returns to the caller wrapped as "Error adding Import File.".
                    if ( !(r.DeliveryRouteNumber == null) )
                    if( r.DeliveryRouteNumber.Length > 8)
                        throw new Exception("Delivery route can not be more than 8 chars.");

                    BeaconImportedFileData
                        fd;

                    // ScanApplyTime is not set here, unlike UpdateFileRecord; it takes whatever
                    // the entity holds by default.
                    fd = new BeaconImportedFileData()
                    {
                        TrackingNumber = r.TrackingNumber,
                        ProductIndex = r.ProductIndex,
                        Barcode = r.Barcode,
                        BarcodeCount = r.RecordBarcodeCount,
                        BaseServiceCode = r.BaseServiceCode,
                        CharageableCode = r.ChargeableCodesFormatted,
                        Comment = r.Comment,
                        CosmosDispatchNumber = r.CosmosDispatchNumber,
                        DeliveryDayCode = ParseVaneType(r.DeliveryDayCode),
                        FormID = r.FormID,
                        DeliveryRouteNumber = r.DeliveryRouteNumber,
                        DestinationCityName = r.DestinationCityName,
                        DestinationLocationCode = r.DestinationLocationCode,
                        ApplicationData = r.ApplicationData,
                        Height = r.Height,
                        InterfaceSoftwareVersion = r.InterfaceSoftwareVersion,
                        Length = r.Length,
                        LocationID = r.LocationID,
                        PackageType = r.PackageType,
                        PickupRouteNumber = r.PickupRouteNumber,
                        PickupStopType = ConvertPickupType(r.PickupStopType),
                        ScansRequested = r.ScansRequested.ScanString,
                        SerialRecordNumber = r.SerialRecordNumber,
                        TrackingCountryCode = r.TrackingCountryCode,
                        UnitLocalDate = r.UnitLocalDate,
                        UnitLocalTime = r.UnitLocalTime,
                        Weight = r.Weight,
                        Width = r.Width,
                        AirBillType = r.AirbillTypeCode
                    };

                    // Without a FileID the entity's own default for that column is kept.
                    if (r.FileID.HasValue)
                        fd.FileID = r.FileID.Value;

                    if (r.DimUnits == PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Metric)
                        fd.DimUnits = "C";
                    else
                        fd.DimUnits = "I";

                    if (r.WeightUnits == PriraVik.BusinessObjects.Enums.WeightType.Kilogram)
                        fd.WeightUnits = "K";
                    else
                        fd.WeightUnits = "L";

                    fd.TrackingNumber = r.TrackingNumber;
                    fd.SOPRoute = r.SOPRouteNumber;
                    fd.SIPRoute = r.SIPRouteNumber;

                    // Empty or null product index is stored as "0000", the same default
                    // UpdateFileRecord applies.
                    if (string.IsNullOrEmpty(fd.ProductIndex))
                        fd.ProductIndex = "0000";

                    db.FileData.Add(fd);
                    db.SaveChanges();
                    // The database assigns the ID during SaveChanges; on failure the method
                    // throws, so -1 is never returned.
                    ret = fd.ID;
                    LogItem("Imported file data `"+ret+"` Added.");
                }
                catch (Exception e)
                {
                    string
                        s = "";
                    // Collects the messages of the whole inner-exception chain so the wrapped
                    // error shows the innermost cause, not only the outer message.
                    FormatExc(ref s, e);
                    ex = new Exception("Error adding Import File. " + s, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (ex != null)
                throw ex;

            return ret;
        }

        private void FormatExc(ref string s, Exception ex)
        {
            // Appends outermost first, one message per line: an exception "A" with inner "B" gives
            // "A", newline, "B", newline.
            s = s + ex.Message + Environment.NewLine;
            if (ex.InnerException != null)
                FormatExc(ref s, ex.InnerException);
        }
        /// <summary>
        /// Converts the object type into a database type.
        /// </summary>
        /// <param name="s">the object type value</param>
        /// <returns></returns>
        private string ParseSeverity(SeverityType s)
        {
            // Enum to the one-letter severity column; NONE and any value not listed store "X".
            switch (s)
            {
                case SeverityType.ERROR: return "E";
                case SeverityType.FAILURE: return "F";
                case SeverityType.NOTE: return "N";
                case SeverityType.SUCCESS: return "S";
                case SeverityType.WARNING: return "W";
                default: return "X";
            }
        }

        /// <summary>
        /// Parses the database value into a object value.
        /// </summary>
        /// <param name="s">the value of the database byte</param>
        /// <returns></returns>
        private SeverityType ParseSeverity(string s)
        {
            // Matching is exact and case-sensitive. "X", null and any other code read as
            // SeverityType.NONE.
            switch (s)
            {
                case "E": return SeverityType.ERROR;
                case "F": return SeverityType.FAILURE;
                case "N": return SeverityType.NOTE;
                case "S": return SeverityType.SUCCESS;
                case "W": return SeverityType.WARNING;
                default: return SeverityType.NONE;
            }
        }
        /// <summary>
        /// Adds a reply from Cosmos for a record.
        /// </summary>
        /// <param name="r">the database record which should be a mailslip</param>
        /// <param name="m">the message from cosmos</param>
        public int AddScanResults(ImportedRecord r, Messages m)
        {
            Exception
                ex = null;

            int
                ret = -1;

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // DatabaseID.Value throws when the record has no database ID; that happens
                    // inside the try, so the caller sees it as a "Database error:" exception.
                    BeaconProcessScanResults
                        pr = new BeaconProcessScanResults()
                    {
                        RecordID = r.DatabaseID.Value,
                        InsertDate = DateTime.Now
                    };

                    if (r.FileID.HasValue)
                        pr.FileID = r.FileID.Value;

                    // Blank or null text is stored as "No message given". Text longer than 200
                    // characters keeps its first 199 characters untrimmed; text of 200 or fewer is
                    // trimmed. The length test uses the untrimmed text, so trailing spaces count
                    // toward it.
                    if ( (m.Message == null) || (m.Message.Trim() == ""))
                        pr.Message = "No message given";
                    else
                        if (m.Message.Length > 200)
                            pr.Message = m.Message.Substring(0, 199);
                        else
                            pr.Message = m.Message.Trim();

                    // Same rule as the message above, except the default text ends with a period.
                    if ((m.LocalizedMessage == null) || (m.LocalizedMessage.Trim() == ""))
                        pr.LocalizedMessage = "No message given.";
                    else
                        if (m.LocalizedMessage.Length > 200)
                            pr.LocalizedMessage = m.LocalizedMessage.Substring(0, 199);
                        else
                            pr.LocalizedMessage = m.LocalizedMessage.Trim();

                    // A blank code becomes "00000"; one longer than 10 characters keeps its first
                    // 10 untrimmed, and a shorter one is trimmed.
                    if ((m.MessageCode == null) || (m.MessageCode.Trim() == ""))
                        pr.Code = "00000";
                    else
                        if (m.MessageCode.Length > 10)
                            pr.Code = m.MessageCode.Substring(0,10);
                        else
                            pr.Code = m.MessageCode.Trim();

                    pr.SeverityType = ParseSeverity(m.Severity);
 
                    // An empty apply time is stored as "" here, not filled from the clock as
                    // UpdateFileRecord does.
                    if (!string.IsNullOrEmpty(r.ScanApplyTime))
                        pr.ScanApplyTime = r.ScanApplyTime;
                    else
                        pr.ScanApplyTime = "";

                    string s = "";

                    // Field values are joined with a "|" after each one, so "a" and "b" become
                    // "a|b|"; FormatMessage splits on "|" and drops empty pieces, so the trailing
                    // bar, empty values and any "|" inside a value do not come back as they went
                    // in.
                    foreach (var strVal in m.Fields)
                    {
                        s = s + strVal.StringValue + "|";
                    }
                    pr.NotificationFields = s;

                    // AppliedScans is set only when both ScansRequested and its applied list are
                    // present; otherwise the entity default stays.
                    if (r.ScansRequested != null)
                        if (r.ScansRequested.AppliedScanTypes != null)
                            pr.AppliedScans = r.ScansRequested.AppliedScanTypes;

                    db.ScanResults.Add(pr);
                    db.SaveChanges();
                    // The result row's ID is assigned by the database during SaveChanges.
                    ret = pr.ID;
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }

            if (ex != null)
                throw ex;

            return ret;
        }

        /// <summary>
        /// Deletes the scan results for a record id
        /// </summary>
        public void DeleteScanResults(int recordID)
        {
            Exception
                ex = null;

            List<ImportedRecord>
                files = new List<ImportedRecord>();

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // Removes every result linked to the record, then saves once; a record with no
                    // results makes this a no-op.
                    var rec = (from r in db.ScanResults where r.RecordID == recordID select r);
                    foreach (var rc in rec)
                    {
                        db.ScanResults.Remove(rc);
                    }
                    db.SaveChanges();
                 }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Deletes a scan result.
        /// </summary>
        public void DeleteScanResult(int scanID)
        {
            Exception
                ex = null;

            List<ImportedRecord>
                files = new List<ImportedRecord>();

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // Matches by the result's own primary key, so at most one row is removed; an
                    // unknown ID removes nothing and raises no error.
                    var rec = (from r in db.ScanResults where r.ID == scanID select r);
                    foreach (var rc in rec)
                    {
                        db.ScanResults.Remove(rc);
                    }
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Rebuilds a message from a stored result row; the field list is restored from the
        /// "|"-joined column written by AddScanResults.
        /// </summary>
        private Messages FormatMessage(BeaconProcessScanResults q)
        {
            Messages
                m = new Messages();

            m.DatabaseID = q.ID;

            if (q.NotificationFields != null)
            {
                // Empty pieces are dropped, so a stored "a|b|" gives two fields, "a" and "b".
                string[] v = q.NotificationFields.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string vv in v)
                {
                    m.Fields.Add(new NotificationField() { StringValue = vv });
                }

            }
            m.LocalizedMessage = q.LocalizedMessage;
            m.Message = q.Message;
            m.MessageCode = q.Code;
            // Letters other than E, F, N, S and W, including "X", come back as NONE.
            m.Severity = ParseSeverity(q.SeverityType);
            m.Source = q.Source;
            m.AppliedScans = q.AppliedScans;
            // A null AppliedScans column is returned as "", so callers always get a string.
            if (m.AppliedScans == null)
                m.AppliedScans = "";

            return m;
        }
        /// <summary>
        /// Gets the scan results from a record.
        /// </summary>
        /// <param name="recordID">the database id of the ImportRecord</param>
        /// <returns></returns>
        public List<Messages> GetScanResult(int recordID)
        {
            Exception
                ex = null;

            var
                coll = new List<Messages>();

            using (AllEntities db = new AllEntities(this.Connection))
            {
                try
                {
                    // Returns the results in the order the query yields them, with no explicit
                    // sort; a record with no results gives an empty list.
                    var rec = (from r in db.ScanResults where r.RecordID == recordID select r);
                    foreach (var rc in rec)
                    {
                        coll.Add(FormatMessage(rc));
                    }
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Database error: " + e.Message, e);
                }
            }
            if (ex != null)
                throw ex;

            return coll;
        }
    }
}
