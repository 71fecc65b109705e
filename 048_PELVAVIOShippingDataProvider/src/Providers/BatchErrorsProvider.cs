/*
 * Stores shipment batch errors in a database through an Entity Framework context and reads them
 * back, either as full error records or as summaries of each batch. Every public method opens its
 * own short-lived context on a fresh connection, built from settings loaded once in the
 * constructor. Insert saves the shipment as an XML string; GetBatch and Get(int) turn that XML
 * back into a Shipment, while the list methods leave Shipment null. Ownership is kept in two
 * columns: rows with both UserID and GroupID null are global, rows with only UserID set belong to
 * a user, and rows with only GroupID set belong to a group. The filtered readers combine these
 * three groups. Most methods log, wrap and rethrow database errors, but Delete() and the readers
 * let them pass through unchanged.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.DataProvider.Entities;

namespace PELVAVIO.Shipping.DataProvider.Providers
{
    /// <summary>
    /// Data provider which implements ITNTBatchErrorsProvider.
    /// </summary>
    public class BatchErrorsProvider : ITNTBatchErrorsProvider
    {
        /// <summary>
        /// Connection string read from the loaded settings, applied to every connection the
        /// Connection property creates.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Provider invariant name passed to DbProviderFactories.GetFactory to pick the ADO.NET
        /// provider for each new connection.
        /// </summary>
        private string _provider;
        /// <summary>
        /// Optional logger; null turns logging off, because loggingEnabled returns false without
        /// calling it.
        /// </summary>
        private ILogger _logger = null;

        /// <summary>
        /// Constructor for the DataProvider
        /// </summary>
        /// <param name="logger">ILogger (or null)</param>
        public BatchErrorsProvider(ILogger logger)
        {
            // Settings are read once, at construction; later changes to the stored settings are
            // not seen by this instance.
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load(SettingsImplementationLevel.All, "");
            this._connectionString = settings.ConnectionString;
            this._provider = settings.Provider;
            this._logger = logger;
        }


        /// <summary>
        /// Gets the connection for new entity context
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                // Each read of this property builds a new, unopened connection, so every context
                // created in this class gets its own connection and no connection state is shared
                // between calls.
                System.Data.Common.DbProviderFactory df = System.Data.Common.DbProviderFactories.GetFactory(this._provider);
                System.Data.Common.DbConnection cn = df.CreateConnection();
                cn.ConnectionString = this._connectionString;
                return cn;
            }
        }

        /// <summary>
        /// LogItem checks this before every log call, so a missing logger or a logger that reports
        /// itself disabled both skip logging.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Inserts a Batch Error
        /// </summary>
        /// <param name="BatchError">Batch Error Object</param>
        /// <param name="user">User ID</param>
        /// <param name="group">Group ID</param>
        /// <returns>Database ID of new record</returns>
        public int Insert(BatchErrorItem BatchError, int? user, int? group)
        {
            // Any failure is held here and rethrown only after the using block has disposed the
            // context, so the exception never leaves with the context still open.
            Exception errorException = null;
            // Returned only on success; a failure throws instead, so callers never receive the -1.
            int _returnID = -1;
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                #region Application Code
                try
                {
                    //# Get the Contents of the Shipment and serialize the object so we can store it in the database
                    XmlSerializer xm = new XmlSerializer(BatchError.Shipment.GetType());
                    // The serializer above is built from the runtime type of Shipment, so a null
                    // Shipment throws before any row is built; the catch then wraps that error
                    // like a database failure.
                    StringBuilder sb = new StringBuilder();
                    using (System.IO.StringWriter writer = new System.IO.StringWriter(sb))
                    {
                        xm.Serialize(writer, BatchError.Shipment);
                    }
                    //# Initialize the Shipping Batch Error Object
                    PELVAVIOShippingBatchError ecmr = new PELVAVIOShippingBatchError();
                    // Null fields become empty strings, and text fields are cut to fixed lengths
                    // with SetMaxLength; for example, a 45-character address keeps only its first
                    // 40 characters.
                    ecmr.Address1 = BatchError.Address1 != null ? SetMaxLength(BatchError.Address1, 40) : "";
                    // BatchID and BatchTypeID are copied at full length; unlike the other text
                    // fields, they are only null-checked.
                    ecmr.BatchID = BatchError.BatchID != null ? BatchError.BatchID : "";
                    ecmr.BatchTypeID = BatchError.BatchTypeID != null ? BatchError.BatchTypeID : "";
                    ecmr.City = BatchError.City != null ? SetMaxLength(BatchError.City, 30) : "";
                    ecmr.Company = BatchError.Company != null ? SetMaxLength(BatchError.Company, 40) : "";
                    ecmr.Contact = BatchError.Contact != null ? SetMaxLength(BatchError.Contact, 40) : "";
                    // Country and State keep only their first 2 characters, so "USA" is stored as
                    // "US".
                    ecmr.Country = BatchError.Country != null ? SetMaxLength(BatchError.Country, 2) : "";
                    // A null error text is replaced with a fixed message rather than an empty
                    // string, so a stored row always has error text.
                    ecmr.Error = BatchError.Error != null ? SetMaxLength(BatchError.Error, 256) : "Error not returned";
                    // The XML string is kept whole; GetBatch and Get(int) read it back with a
                    // serializer for Shipment, so the two sides must stay in step.
                    ecmr.Shipment = sb.ToString();
                    // Local time of the insert; GetBatches sorts global batches by this value.
                    ecmr.InsertDate = System.DateTime.Now;
                    ecmr.OpenShipmentID = BatchError.OpenShipmentID != null ? SetMaxLength(BatchError.OpenShipmentID, 12) : "";
                    ecmr.ShipDate = BatchError.ShipDate;
                    ecmr.State = BatchError.State != null ? SetMaxLength(BatchError.State, 2) : "";
                    // A user ID of -1 is stored as null, so the row does not count as the user's.
                    // The GetBatches and Get filters also only use user IDs greater than -1.
                    ecmr.UserID = user == -1 ? null : user;
                    // The group is stored as given; with a null user this makes a group row, and
                    // with both null a global row.
                    ecmr.GroupID = group;
                    ecmr.Zip = BatchError.Zip != null ? SetMaxLength(BatchError.Zip, 10) : "";
                    // RecordIndex and ShipDate are copied unchanged, with no null handling or
                    // truncation.
                    ecmr.RecordIndex = BatchError.RecordIndex;
                    //# We need to hang on to the Reference so that we can send it back
                    if (string.IsNullOrEmpty(BatchError.Shipment.Reference))
                    {
                        // When the shipment has no reference of its own, the first package's
                        // reference is used; with no packages, Reference stays unset on the
                        // entity.
                        if (BatchError.Shipment.Packages != null && BatchError.Shipment.Packages.Count > 0)
                            ecmr.Reference = BatchError.Shipment.Packages[0].Reference ?? "";
                    }
                    else
                    {
                        ecmr.Reference = BatchError.Shipment.Reference;
                    }
                    //# Add the error and save it to the database
                    PELVAVIOShippingBatchError _o = ecmrEntity.ShippingBatchErrors.Add(ecmr);
                    ecmrEntity.SaveChanges();

                    // The ID is read after SaveChanges, which fills in the key generated by the
                    // database.
                    _returnID = ecmr.ID;
                    this.LogItem("Batch Error `" + ecmr.ID + "` Added.");
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception, while its message is
                    // copied into the new one for the log entry.
                    errorException = new Exception("Error adding Batch Error. " + ex.Message.ToString(), ex);
                    this.LogItem(errorException.Message, Priority.High, TraceEventType.Error, 2);
                }
                #endregion
            }

            // Reached after the context is disposed; the wrapped error is rethrown here, already
            // logged with high priority.
            if (errorException != null) //# There was an error
                throw errorException;

            return _returnID;
        }

        /// <summary>
        /// Cuts text to at most Length characters; for example "Springfield" with Length 5 gives
        /// "Sprin". The caller must pass non-null text, which is why every call site checks for
        /// null first.
        /// </summary>
        private string SetMaxLength(string text, int Length)
        {
            if (text.Length > Length)
            {
                return text.Substring(0, Length);
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Deletes a BatchError
        /// </summary>
        /// <param name="ID">Database ID of Batch Error item</param>
        public void Delete(int ID)
        {
            // Same pattern as Insert: the failure is held, logged, and thrown once the context is
            // disposed.
            Exception errorException = null;
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                #region Application Code
                try
                {
                    // Each matching entity is marked for removal and logged; nothing is deleted in
                    // the database until SaveChanges runs.
                    foreach (PELVAVIOShippingBatchError r in ecmrEntity.ShippingBatchErrors.Where(k => k.ID == ID))
                    {
                        ecmrEntity.ShippingBatchErrors.Remove(r);
                        this.LogItem("Batch Error ID `" + ID + "` deleted.");
                    }
                    // With no row matching the ID, this saves nothing and no error is raised, so
                    // deleting a missing ID is silently accepted.
                    ecmrEntity.SaveChanges();
                }
                catch (Exception ex)
                {
                    errorException = new Exception("Error deleting Batch Error: " + ex.Message.ToString(), ex);
                    this.LogItem(errorException.Message, Priority.High, TraceEventType.Error, 2);
                }
                #endregion
            }

            // The exception thrown here already carries the original error as its inner exception.
            if (errorException != null) //# There was an error
                throw errorException;
        }

        /// <summary>
        /// Deletes a Batch
        /// </summary>
        /// <param name="batchID">BatchID</param>
        public void DeleteBatch(string batchID)
        {
            // Removes every error row that shares the batch ID, in one SaveChanges, so the whole
            // batch is deleted or none of it is.
            Exception errorException = null;
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                #region Application Code
                try
                {
                    // The log message uses each row's own database ID, not the batch ID, so a
                    // batch of three errors writes three log entries.
                    foreach (PELVAVIOShippingBatchError r in ecmrEntity.ShippingBatchErrors.Where(k => k.BatchID == batchID))
                    {
                        ecmrEntity.ShippingBatchErrors.Remove(r);
                        this.LogItem("Batch Error ID `" + r.ID + "` deleted.");
                    }
                    // An unknown batch ID matches no rows and completes without error.
                    ecmrEntity.SaveChanges();
                }
                catch (Exception ex)
                {
                    errorException = new Exception("Error deleting Batch Error: " + ex.Message.ToString(), ex);
                    this.LogItem(errorException.Message, Priority.High, TraceEventType.Error, 2);
                }
                #endregion
            }

            if (errorException != null) //# There was an error
                throw errorException;
        }

        /// <summary>
        /// The defaults mark routine messages as low priority information with ID 1; the error
        /// paths pass High, Error and ID 2. All entries use the same fixed source name.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                this._logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// Delete all the Batch Errors.
        /// </summary>
        public void Delete()
        {
            // The list is declared but not read by the rest of the method.
            List<int> itemsToDelete = new List<int>();
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                // The full table is loaded into memory with ToList before removal, so every row is
                // fetched before the single delete save.
                IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Select(a => a);
                foreach (PELVAVIOShippingBatchError er in _o.ToList())
                {
                    try
                    {
                        // A failure to mark one entity is ignored, and the loop moves on to the
                        // next row.
                        ecmrEntity.ShippingBatchErrors.Remove(er);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Unlike the other delete methods, this save is not wrapped or logged; a database
                // error reaches the caller as thrown.
                ecmrEntity.SaveChanges();
            }
        }

        /// <summary>
        /// Returns every error in one batch with its shipment rebuilt from XML; an unknown batch ID
        /// gives an empty list. Exceptions are not caught here.
        /// </summary>
        public List<BatchErrorItem> GetBatch(string ID)
        {
            List<BatchErrorItem> _rList = new List<BatchErrorItem>();

            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                // The projection includes the Shipment XML column, which the list-only Get
                // overloads leave out.
                var wq = from a in ecmrEntity.ShippingBatchErrors.Where(a => a.BatchID == ID)
                         select new
                         {
                             a.Address1,
                             a.BatchID,
                             a.BatchTypeID,
                             a.City,
                             a.Company,
                             a.Contact,
                             a.Country,
                             a.Error,
                             a.GroupID,
                             a.ID,
                             a.InsertDate,
                             a.OpenShipmentID,
                             a.RecordIndex,
                             a.ShipDate,
                             a.Shipment,
                             a.State,
                             a.UserID,
                             a.Zip,
                             a.Reference
                         };
                if (wq != null)
                {
                    foreach (var item in wq.ToList())
                    {
                        // A row is added only if no item with the same database ID is already in
                        // the list; the check scans the whole list each time.
                        if (_rList.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            BatchErrorItem _o = new BatchErrorItem();
                            _o.Address1 = item.Address1;
                            _o.BatchID = item.BatchID;
                            _o.BatchTypeID = item.BatchTypeID;
                            _o.City = item.City;
                            _o.Company = item.Company;
                            _o.Contact = item.Contact;
                            _o.Country = item.Country;
                            _o.DatabaseID = item.ID;
                            _o.Error = item.Error;
                            _o.InsertDate = item.InsertDate;
                            _o.OpenShipmentID = item.OpenShipmentID;
                            _o.RecordIndex = item.RecordIndex;
                            _o.ShipDate = item.ShipDate;
                            // Set to null first and then replaced below by the deserialized
                            // shipment.
                            _o.Shipment = null;
                            _o.State = item.State;
                            _o.Zip = item.Zip;
                            // A null reference in the database becomes an empty string, so callers
                            // never see a null Reference.
                            _o.Reference = item.Reference != null ? item.Reference : "";

                            // Turns the stored XML back into a Shipment; malformed XML makes
                            // Deserialize throw, and that exception goes to the caller as is.
                            using (System.IO.StringReader sr = new System.IO.StringReader(item.Shipment))
                            {
                                XmlSerializer xs = new XmlSerializer(typeof(Shipment));
                                _o.Shipment = (Shipment)xs.Deserialize(sr);
                            }

                            _rList.Add(_o);
                        }
                    }
                }
            }
            // GroupID and UserID were projected but are not copied onto the returned items.
            return _rList;
        }
        /// <summary>
        /// Gets a list of batches
        /// </summary>
        /// <param name="User">User ID, or null</param>
        /// <param name="Groups">List<int> of Group ID's, or null</param>
        /// <param name="returnGlobals">Return globals or not</param>
        /// <returns>List of Batches</returns>
        public List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals)
        {
            // Builds one summary per batch ID, adding global batches first, then the user's own,
            // then the groups'. The first summary found for a batch ID wins, so later passes never
            // replace it.
            List<Batches> _rList = new List<Batches>();
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                if (returnGlobals)
                {
                    // Global rows are those with neither a user nor a group.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == null && a.GroupID == null);
                    // Distinct works on the whole (BatchID, InsertDate, BatchTypeID) tuple, so a
                    // batch whose rows were inserted at different times gives several tuples;
                    // descending order puts the newest first.
                    var wq = (from a in _o
                              select new
                              {
                                  a.BatchID,
                                  a.InsertDate,
                                  a.BatchTypeID

                              }).Distinct().OrderByDescending(k => k.InsertDate);

                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            // Keeps one entry per batch ID. For example, if batch "B1" has rows
                            // inserted at 10:00 and 10:01, both tuples come back sorted newest
                            // first, so the 10:01 summary is kept and the 10:00 one is skipped.
                            if (_rList.Count(k => k.BatchID == item.BatchID) < 1)
                            {
                                Batches _x = new Batches();
                                _x.BatchID = item.BatchID;
                                _x.BatchTypeID = item.BatchTypeID;
                                _x.InsertDate = item.InsertDate;

                                _rList.Add(_x);
                            }
                        }
                    }
                }

                // Null or negative user IDs skip this pass; -1 matches the value Insert stores as
                // null.
                if (User != null && User.Value > -1)
                {
                    // User rows must have no group; a row with both a user and a group matches
                    // none of the three passes.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == User.Value && a.GroupID == null);
                    // Unlike the global pass, these tuples are not ordered, so which InsertDate is
                    // kept for a batch with several depends on the order the database returns
                    // them.
                    var wq = (from a in _o
                              select new
                              {
                                  a.BatchID,
                                  a.InsertDate,
                                  a.BatchTypeID
                              }).Distinct();

                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            if (_rList.Count(k => k.BatchID == item.BatchID) < 1)
                            {
                                Batches _x = new Batches();
                                _x.BatchID = item.BatchID;
                                _x.BatchTypeID = item.BatchTypeID;
                                _x.InsertDate = item.InsertDate;

                                _rList.Add(_x);
                            }
                        }
                    }
                }

                // An empty group list is treated like null and skips this pass.
                if (Groups != null && Groups.Count > 0)
                {
                    // Groups.Contains is turned into an IN list over the given group IDs; only
                    // rows without a user match.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    var wq = (from a in _o
                              select new
                              {
                                  a.BatchID,
                                  a.InsertDate,
                                  a.BatchTypeID
                              }).Distinct();


                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            if (_rList.Count(k => k.BatchID == item.BatchID) < 1)
                            {
                                Batches _x = new Batches();
                                _x.BatchID = item.BatchID;
                                _x.BatchTypeID = item.BatchTypeID;
                                _x.InsertDate = item.InsertDate;

                                _rList.Add(_x);
                            }
                        }
                    }
                }
            }
            // Order of the result is globals, then user batches, then group batches; each pass can
            // be empty.
            return _rList;
        }

        /// <summary>
        /// Get all the BatchErrors
        /// </summary>
        /// <returns>BatchErrorList</returns>
        public List<BatchErrorItem> Get()
        {
            // Lists every stored error regardless of owner, without loading shipments.
            List<BatchErrorItem> _rList = new List<BatchErrorItem>();
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                DbSet<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors;
                // The Shipment XML column is not selected, so this query does not fetch the stored
                // XML and no deserialization takes place.
                var wq = from a in _o
                         select new
                         {
                             a.Address1,
                             a.BatchID,
                             a.BatchTypeID,
                             a.City,
                             a.Company,
                             a.Contact,
                             a.Country,
                             a.Error,
                             a.GroupID,
                             a.ID,
                             a.InsertDate,
                             a.OpenShipmentID,
                             a.RecordIndex,
                             a.ShipDate,
                             a.State,
                             a.UserID,
                             a.Zip,
                             a.Reference
                         };
                if (wq != null)
                {
                    foreach (var item in wq.ToList())
                    {
                        // Keeps each database ID once in the result.
                        if (_rList.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            BatchErrorItem _o2 = new BatchErrorItem();
                            _o2.Address1 = item.Address1;
                            _o2.BatchID = item.BatchID;
                            _o2.BatchTypeID = item.BatchTypeID;
                            _o2.City = item.City;
                            _o2.Company = item.Company;
                            _o2.Contact = item.Contact;
                            _o2.Country = item.Country;
                            _o2.DatabaseID = item.ID;
                            _o2.Error = item.Error;
                            _o2.InsertDate = item.InsertDate;
                            _o2.OpenShipmentID = item.OpenShipmentID;
                            _o2.RecordIndex = item.RecordIndex;
                            _o2.ShipDate = item.ShipDate;
                            // Left null in every item this method returns; callers must use
                            // Get(int) or GetBatch to obtain the shipment.
                            _o2.Shipment = null;
                            _o2.State = item.State;
                            _o2.Zip = item.Zip;
                            _o2.Reference = item.Reference != null ? item.Reference : "";
                            _rList.Add(_o2);
                        }
                    }
                }
            }
            return _rList;
        }

        /// <summary>
        /// Get all the BatchErrors
        /// </summary>
        /// <param name="User">User ID, or null</param>
        /// <param name="Groups">List<int> of Group ID's, or null</param>
        /// <param name="returnGlobals"></param>
        /// <returns>BatchErrorList</returns>
        public List<BatchErrorItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // Returns full error records, without shipments, from the same three owner groups as
            // GetBatches, in the order globals, user, groups.
            List<BatchErrorItem> _rList = new List<BatchErrorItem>();
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {

                if (returnGlobals)
                {
                    // Global rows only: neither UserID nor GroupID is set.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == null && a.GroupID == null);
                    var wq = from a in _o
                             select new
                             {
                                 a.Address1,
                                 a.BatchID,
                                 a.BatchTypeID,
                                 a.City,
                                 a.Company,
                                 a.Contact,
                                 a.Country,
                                 a.Error,
                                 a.GroupID,
                                 a.ID,
                                 a.InsertDate,
                                 a.OpenShipmentID,
                                 a.RecordIndex,
                                 a.ShipDate,
                                 a.State,
                                 a.UserID,
                                 a.Zip,
                                 a.Reference
                             };
                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            // The three filters cannot match the same row, since they need
                            // different null/non-null combinations of UserID and GroupID, so this
                            // check only guards against repeats within a pass.
                            if (_rList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                BatchErrorItem _o2 = new BatchErrorItem();
                                _o2.Address1 = item.Address1;
                                _o2.BatchID = item.BatchID;
                                _o2.BatchTypeID = item.BatchTypeID;
                                _o2.City = item.City;
                                _o2.Company = item.Company;
                                _o2.Contact = item.Contact;
                                _o2.Country = item.Country;
                                _o2.DatabaseID = item.ID;
                                _o2.Error = item.Error;
                                _o2.InsertDate = item.InsertDate;
                                _o2.OpenShipmentID = item.OpenShipmentID;
                                _o2.RecordIndex = item.RecordIndex;
                                _o2.ShipDate = item.ShipDate;
                                _o2.Shipment = null;
                                _o2.State = item.State;
                                _o2.Zip = item.Zip;
                                _o2.Reference = item.Reference != null ? item.Reference : "";
                                _rList.Add(_o2);
                            }
                        }
                    }
                }

                if (User != null && User.Value > -1)
                {
                    // Runs only for a user ID of 0 or more, and takes rows owned by that user with
                    // no group.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == User.Value && a.GroupID == null);
                    var wq = from a in _o
                             select new
                             {
                                 a.Address1,
                                 a.BatchID,
                                 a.BatchTypeID,
                                 a.City,
                                 a.Company,
                                 a.Contact,
                                 a.Country,
                                 a.Error,
                                 a.GroupID,
                                 a.ID,
                                 a.InsertDate,
                                 a.OpenShipmentID,
                                 a.RecordIndex,
                                 a.ShipDate,
                                 a.State,
                                 a.UserID,
                                 a.Zip,
                                 a.Reference
                             };

                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            if (_rList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                BatchErrorItem _o2 = new BatchErrorItem();
                                _o2.Address1 = item.Address1;
                                _o2.BatchID = item.BatchID;
                                _o2.BatchTypeID = item.BatchTypeID;
                                _o2.City = item.City;
                                _o2.Company = item.Company;
                                _o2.Contact = item.Contact;
                                _o2.Country = item.Country;
                                _o2.DatabaseID = item.ID;
                                _o2.Error = item.Error;
                                _o2.InsertDate = item.InsertDate;
                                _o2.OpenShipmentID = item.OpenShipmentID;
                                _o2.RecordIndex = item.RecordIndex;
                                _o2.ShipDate = item.ShipDate;
                                _o2.Shipment = null;
                                _o2.State = item.State;
                                _o2.Zip = item.Zip;
                                _o2.Reference = item.Reference != null ? item.Reference : "";
                                _rList.Add(_o2);
                            }
                        }
                    }
                }

                if (Groups != null && Groups.Count > 0)
                {
                    // Rows with no user whose group is in the given list; a null or empty list
                    // skipped this pass above.
                    IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    var wq = from a in _o
                             select new
                             {
                                 a.Address1,
                                 a.BatchID,
                                 a.BatchTypeID,
                                 a.City,
                                 a.Company,
                                 a.Contact,
                                 a.Country,
                                 a.Error,
                                 a.GroupID,
                                 a.ID,
                                 a.InsertDate,
                                 a.OpenShipmentID,
                                 a.RecordIndex,
                                 a.ShipDate,
                                 a.State,
                                 a.UserID,
                                 a.Zip,
                                 a.Reference
                             };

                    if (wq != null)
                    {
                        foreach (var item in wq.ToList())
                        {
                            if (_rList.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                BatchErrorItem _o2 = new BatchErrorItem();
                                _o2.Address1 = item.Address1;
                                _o2.BatchID = item.BatchID;
                                _o2.BatchTypeID = item.BatchTypeID;
                                _o2.City = item.City;
                                _o2.Company = item.Company;
                                _o2.Contact = item.Contact;
                                _o2.Country = item.Country;
                                _o2.DatabaseID = item.ID;
                                _o2.Error = item.Error;
                                _o2.InsertDate = item.InsertDate;
                                _o2.OpenShipmentID = item.OpenShipmentID;
                                _o2.RecordIndex = item.RecordIndex;
                                _o2.ShipDate = item.ShipDate;
                                _o2.Shipment = null;
                                _o2.State = item.State;
                                _o2.Zip = item.Zip;
                                _o2.Reference = item.Reference != null ? item.Reference : "";
                                _rList.Add(_o2);
                            }
                        }
                    }
                }
            }
            // Every returned item has a null Shipment and a non-null Reference.
            return _rList;
        }

        /// <summary>
        /// Gets a BatchError
        /// </summary>
        /// <param name="ID">Database ID</param>
        /// <returns>Batch</returns>
        public BatchErrorItem Get(int ID)
        {
            // Unlike the list readers, a missing or non-unique ID ends in an exception rather than
            // an empty result.
            Exception errorException = null;
            BatchErrorItem _retVal = null;
            using (PELVAVIOBatchErrorsEntities ecmrEntity = new PELVAVIOBatchErrorsEntities(this.Connection))
            {
                IQueryable<PELVAVIOShippingBatchError> _o = ecmrEntity.ShippingBatchErrors.Where(a => a.ID == ID);
                // The matches are loaded into a list so the count can tell the three cases apart:
                // one row, no row, or several.
                List<PELVAVIOShippingBatchError> items = _o.ToList();

                // Only an exact single match is returned, with its shipment rebuilt from the
                // stored XML.
                if (items.Count == 1)
                {
                    BatchErrorItem _rItem = new BatchErrorItem();
                    _rItem.Address1 = items[0].Address1;
                    _rItem.BatchID = items[0].BatchID;
                    _rItem.BatchTypeID = items[0].BatchTypeID;
                    _rItem.City = items[0].City;
                    _rItem.Company = items[0].Company;
                    _rItem.Contact = items[0].Contact;
                    _rItem.Country = items[0].Country;
                    _rItem.DatabaseID = items[0].ID;
                    _rItem.Error = items[0].Error;
                    _rItem.InsertDate = items[0].InsertDate;
                    _rItem.OpenShipmentID = items[0].OpenShipmentID;
                    _rItem.RecordIndex = items[0].RecordIndex;
                    _rItem.ShipDate = items[0].ShipDate;
                    _rItem.Shipment = null;
                    _rItem.State = items[0].State;
                    _rItem.Zip = items[0].Zip;
                    _rItem.Reference = items[0].Reference != null ? items[0].Reference : "";

                    // Deserialization errors are not wrapped, so they reach the caller directly,
                    // unlike the not-found cases below.
                    using (System.IO.StringReader sr = new System.IO.StringReader(items[0].Shipment))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(Shipment));
                        _rItem.Shipment = (Shipment)xs.Deserialize(sr);
                    }
                    _retVal = _rItem;
                }
                else if (items.Count == 0)
                {
                    // No matching row gives this exception, whose message includes the requested
                    // ID.
                    errorException = new Exception("A shipment was not returned from the database with the ID `" + ID + "`.  The shipment may have been edited or deleted on another device.");
                }
                else
                {
                    // Reached only when more than one row has the same ID.
                    errorException = new Exception("A unique item was not returned from the database.");
                }
            }

            // The exceptions built above are raised here, after the context has been disposed, and
            // are not logged.
            if (errorException != null) //# There was an error
                throw errorException;

            return _retVal;
        }
    }
}
