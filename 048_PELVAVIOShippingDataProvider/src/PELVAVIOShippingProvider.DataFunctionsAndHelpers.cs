/*
 * Reads and updates rows of the PELVAVIOShipmentItems table for the shipping provider and maps
 * those rows into ShipmentWriteBackInformation objects. Each data method opens its own
 * PELVAVIOShippingEntities context over the shared Connection and runs either raw SQL or a LINQ
 * query. It catches any exception and reports the outcome in a DatabaseMessage through Status,
 * Message, DetailedError and Result. Failures are flattened by FormatException and passed to
 * LogItem, which writes only when logging is enabled. Successful updates publish a
 * PELVAVIOShipmentChangedEvent unless the _Importing flag is set. The helpers convert shipments to
 * and from XML, derive the edit, delete, ship and print permissions from the stored status, and
 * decrypt account numbers on rows marked as encrypted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;
using PriraVik.BusinessObjects;
using PriraVik.Data.SQLProvider;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.DataProvider.Models;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Reflection;
using PriraVik.Client.Infrastructure;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.Data.Entity;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

namespace PELVAVIO.Shipping.DataProvider
{
    #region Shipment Provider
    public partial class PELVAVIOShippingProvider : ITNTShippingProvider
    {
        #region Data Functions

        /// <summary>
        /// Clears the stored ShipmentXML on every row that has one, in a single statement; the
        /// summary columns of each row are left as they are.
        /// </summary>
        public async Task<DatabaseMessage<string>> PurgeXML()
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;
            string sql = "UPDATE [dbo].[PELVAVIOShipmentItems]";
            // The SQL dialect is chosen from the connection's runtime type name, lowercased. A
            // name containing "sqlce" gets the bare table name, and any other connection gets the
            // [dbo] schema prefix.
            string dbType = Connection.GetType().ToString().ToLower();
            if (dbType.Contains("sqlce"))
            {
                sql = "UPDATE [PELVAVIOShipmentItems]";
            }
            sql += "SET [ShipmentXML] = NULL WHERE [ShipmentXML] IS NOT NULL";
            using (var db = new PELVAVIOShippingEntities(Connection))
            {
                try
                {
                    // ExecuteSqlCommand is synchronous, so it is run on the thread pool with
                    // Task.Run and awaited to keep the caller asynchronous.
                    await Task.Run(() => { db.Database.ExecuteSqlCommand(sql); });
                }
                catch (Exception ex)
                {
                    // The exception is kept rather than rethrown, so the caller always receives a
                    // DatabaseMessage instead of an exception.
                    e = ex;
                }
            }

            // On failure, Status is false, Message holds the outermost exception text and
            // DetailedError holds the whole chain. On success, Result repeats the Message text.
            if (e != null)
            {
                result.Status = false;
                result.Message = e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Message = "PurgeXML Complete";
                result.Status = true;
                result.Result = result.Message;
            }
            return result;
        }
        /// <summary>
        /// Accepts only a Shipment, which it hands to InsertAsync with the user and group and false
        /// as the last argument. A null argument or any other type yields a failure message without
        /// touching the store. Exceptions thrown inside InsertAsync are not caught here, so they
        /// reach the caller.
        /// </summary>
        public async Task<DatabaseMessage<string>> ImportAsync(object a, int? user, int? group)
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;

            if (a == null)
            {
                e = new Exception("Cannot null object into the data store");
            }
            else
            {
                if (a is Shipment)
                {
                    Shipment b = (Shipment)a;
                    await InsertAsync(b, user, group, false);
                }
                else
                {
                    e = new Exception("Cannot import " + a.GetType() + " into a data store made for PriraVik.BusinessObjects.ShipmentWriteBackInformation");
                }
            }
            if (e != null)
            {
                result.Status = false;
                result.Message = "Importing shipments: " + Environment.NewLine + e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Status = true;
                result.Message = "Import complete";
                result.Result = result.Message;
            }
            return result;
        }
        /// <summary>
        /// Negative user or group ids are treated as absent, and the delete is global only when
        /// both are absent. For example, user -1 with group 5 calls DeleteAsync(null, 5, false),
        /// while user -1 with group -1 calls DeleteAsync(null, null, true). The returned message is
        /// a new instance that this method does not fill in.
        /// </summary>
        public async Task<DatabaseMessage<string>> PurgeSourceAsync(int? user, int? group)
        {
            var result = new DatabaseMessage<string>();
            if (user != null && user.Value < 0) user = null;
            if (group != null && group.Value < 0) group = null;
            bool global = false;
            if (user == null && group == null) global = true;
            await DeleteAsync(user, group, global);
            return result;
        }
        /// <summary>
        /// Returns the consignment numbers of every row whose ManifestID equals the argument, in
        /// query order. When nothing matches, the result is an empty list with Status true. On
        /// success, the result's ID echoes the manifest id.
        /// </summary>
        public async Task<DatabaseMessage<List<string>>> GetConsignmentNumbers(string manifestID)
        {
            var result = new DatabaseMessage<List<string>>();
            Exception e = null;
            var cons = new List<string>();
            using (var db = new PELVAVIOShippingEntities(Connection))
            {
                try
                {
                    var q = db.PELVAVIOShipmentItems.Where(a => a.ManifestID == manifestID);
                    // Whole rows are materialized, ShipmentXML included, before the consignment
                    // numbers are picked out.
                    var itemz = await q.ToListAsync();
                    foreach (var c in itemz)
                    {
                        cons.Add(c.ConsignmentNumber);
                    }
                }
                catch (Exception ex)
                {
                    e = ex;
                }
            }
            if (e != null)
            {
                result.Status = false;
                // The failure text is the localized resource string followed by the manifest id
                // and, on a new line, the exception message.
                result.Message = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.GetConsignmentNumberError + " "+manifestID + Environment.NewLine + e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Status = true;
                result.ID = manifestID;
                result.Message = "Get Consignment Numbers complete";
                result.Result = cons;
            }
            return result;
        }
        /// <summary>
        /// Runs one UPDATE per consignment number, each in its own context, so rows updated earlier
        /// stay updated if a later one fails. The loop goes on after a failure and keeps only the
        /// last exception. An empty list runs no SQL, yet still reports success and publishes the
        /// event.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateManifestID(List<string> consignmentNumbers, string manifestID)
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;
            foreach (var s in consignmentNumbers)
            {
                string sql = "UPDATE [dbo].[PELVAVIOShipmentItems]";
                string dbType = Connection.GetType().ToString().ToLower();
                if (dbType.Contains("sqlce"))
                {
                    sql = "UPDATE [PELVAVIOShipmentItems]";
                }
                // {0} and {1} are positional parameters that ExecuteSqlCommand binds from its
                // trailing arguments. A null manifest id or null consignment number is sent as an
                // empty string, so such a number matches rows whose ConsignmentNumber is empty.
                sql += "SET [ManifestID] = {0} WHERE [ConsignmentNumber] = {1}";
                using (var db = new PELVAVIOShippingEntities(Connection))
                {
                    try
                    {
                        await Task.Run(() => { db.Database.ExecuteSqlCommand(sql, manifestID ?? "", s ?? ""); });
                    }
                    catch (Exception ex)
                    {
                        e = ex;
                    }
                }
            }
            if (e != null)
            {
                result.Status = false;
                result.Message = e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Message = "Update Manifest IDs Complete";
                result.Status = true;
                result.Result = result.Message;

                // The change event is skipped while _Importing is true, so a bulk import does not
                // raise a refresh for each update call.
                if (!this._Importing) { _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Update"); }
            }
            return result;
        }
        /// <summary>
        /// Sets the status of each listed consignment with the same per-item loop, context handling
        /// and last-exception reporting as UpdateManifestID. The status is written as its
        /// member-name text, and FormatItem later parses that text back with Enum.TryParse.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateStatus(List<string> consignmentNumbers, ShipmentStatus status)
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;
            foreach (var s in consignmentNumbers)
            {
                string sql = "UPDATE [dbo].[PELVAVIOShipmentItems]";
                string dbType = Connection.GetType().ToString().ToLower();
                if (dbType.Contains("sqlce"))
                {
                    sql = "UPDATE [PELVAVIOShipmentItems]";
                }
                sql += " SET [ShipmentStatus] = '" + status.MemberName() + "'";
                // Moving a row to Deleted also blanks ShipmentXML to an empty string rather than
                // NULL. When such a row is read later, FromXML fails to deserialize it and returns
                // an empty Shipment.
                if (status == ShipmentStatus.Deleted)
                {
                    sql += ", [ShipmentXML] = ''";
                }
                sql += " WHERE [ConsignmentNumber] = {0}";
                using (var db = new PELVAVIOShippingEntities(Connection))
                {
                    try
                    {
                        await Task.Run(() => { db.Database.ExecuteSqlCommand(sql, s ?? ""); });
                    }
                    catch (Exception ex)
                    {
                        e = ex;
                    }
                }
            }
            if (e != null)
            {
                result.Status = false;
                result.Message = e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Message = "Update Status Complete";
                result.Status = true;
                result.Result = result.Message;

                if (!this._Importing) { _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Update"); }
            }
            return result;
        }
        /// <summary>
        /// Updates every row of one manifest in a single statement; the extra braces only scope the
        /// locals. A null manifest id is sent as an empty string, so it matches rows whose
        /// ManifestID is empty.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateStatus(string manifestID, ShipmentStatus status)
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;
            {
                string sql = "UPDATE [dbo].[PELVAVIOShipmentItems]";
                string dbType = Connection.GetType().ToString().ToLower();
                if (dbType.Contains("sqlce"))
                {
                    sql = "UPDATE [PELVAVIOShipmentItems]";
                }
                sql += " SET [ShipmentStatus] = '" + status.MemberName() + "'";
                if (status == ShipmentStatus.Deleted)
                {
                    sql += ", [ShipmentXML] = ''";
                }
                // Only the manifest id is bound as a parameter, while the status name is placed in
                // the text as a quoted literal.
                sql += " WHERE [ManifestID] = {0}";
                using (var db = new PELVAVIOShippingEntities(Connection))
                {
                    try
                    {
                        await Task.Run(() => { db.Database.ExecuteSqlCommand(sql, manifestID ?? ""); });
                    }
                    catch (Exception ex)
                    {
                        e = ex;
                    }
                }
            }
            if (e != null)
            {
                result.Status = false;
                result.Message = e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Message = "Update Status Complete";
                result.Status = true;
                result.Result = result.Message;

                if (!this._Importing) { _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Update"); }
            }
            return result;
        }

        /// <summary>
        /// Sets the status by database ID, one statement per id, with the same error handling and
        /// event publishing as the consignment overload.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateStatus(List<int> ids, ShipmentStatus status)
        {
            var result = new DatabaseMessage<string>();
            Exception e = null;
            foreach (var i in ids)
            {
                string sql = "UPDATE [dbo].[PELVAVIOShipmentItems]";
                string dbType = Connection.GetType().ToString().ToLower();
                if (dbType.Contains("sqlce"))
                {
                    sql = "UPDATE [PELVAVIOShipmentItems]";
                }
                sql += " SET [ShipmentStatus] = '" + status.MemberName() + "'";
                if (status == ShipmentStatus.Deleted)
                {
                    sql += ", [ShipmentXML] = ''";
                }
                // The integer id is appended directly to the SQL text instead of being bound, so
                // this statement takes no parameters.
                sql += " WHERE [ID] = " + i ;
                using (var db = new PELVAVIOShippingEntities(Connection))
                {
                    try
                    {
                        await Task.Run(() => { db.Database.ExecuteSqlCommand(sql); });
                    }
                    catch (Exception ex)
                    {
                        e = ex;
                    }
                }
            }
            if (e != null)
            {
                result.Status = false;
                result.Message = e.Message;
                result.DetailedError = FormatException(e);
                LogItem(e.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                result.Message = "Update Status Complete";
                result.Status = true;
                result.Result = result.Message;

                if (!this._Importing) { _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Update"); }
            }
            return result;
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Writes to the injected logger under the source name "PELVAVIO SQL Provider" only when
        /// loggingEnabled is true; otherwise the message is dropped. The data methods above call it
        /// with High priority, the Error type and id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }
        /// <summary>
        /// Turns a shipment into the XML stored in the ShipmentXML column. A null shipment gives an
        /// empty string. It works on a clone, so the caller's addresses stay in place. On that
        /// clone, each of the four addresses that is null or disabled is set to null before
        /// serializing, so only enabled addresses are written.
        /// </summary>
        private string GetXML(Shipment ship)
        {
            if (ship == null) return "";
            Shipment s = ship.CloneObject();
            if (s.Receiver == null || !s.Receiver.Enabled) s.Receiver = null;
            if (s.Sender == null || !s.Sender.Enabled) s.Sender = null;
            if (s.Pickup == null || !s.Pickup.Enabled) s.Pickup = null;
            if (s.Delivery == null || !s.Delivery.Enabled) s.Delivery = null;

            string r = ReflectionCopy.ObjectAsXML(s);
            // ReflectionCopy.ObjectAsXML signals failure by returning text that starts with
            // "<Error>". That text is shown in the application's notification area and is still
            // returned to the caller as the XML.
            if (r.StartsWith("<Error>"))
            {

                var app = _Container.Resolve<IApplicationCommands>();
                app.NotificationAreaMessage("ERROR MAKING SHIPMENT XML.  FATAL EXCEPTION. " + r);
            }
            return r;
        }
        /// <summary>
        /// Rebuilds a Shipment from stored XML and is the counterpart of GetXML; null XML returns
        /// null. Missing addresses are replaced with disabled placeholders of the matching address
        /// type, so callers can rely on all four being non-null. Pickup and Delivery are also
        /// replaced when they are empty, but Receiver and Sender only when they are null.
        /// </summary>
        private Shipment FromXML(string xml, int id)
        {
            if (xml == null) return null;
            Shipment s = new Shipment();
            // If deserialization throws, the exception is swallowed and the empty Shipment created
            // above is returned, with no placeholder addresses and no DatabaseID.
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    var x = new XmlSerializer(s.GetType());
                    s = (Shipment)x.Deserialize(sr);
                }
                if (s.Pickup == null || s.Pickup.IsEmpty)
                {
                    s.Pickup = new Address(PELVAVIOAddressTypes.Pickup);
                    s.Pickup.Enabled = false;
                }
                if (s.Receiver == null)
                {
                    s.Receiver = new Address(PELVAVIOAddressTypes.Receiver);
                    s.Receiver.Enabled = false;
                }
                if (s.Sender == null)
                {
                    s.Sender = new Address(PELVAVIOAddressTypes.Sender);
                    s.Sender.Enabled = false;
                }
                if (s.Delivery == null || s.Delivery.IsEmpty)
                {
                    s.Delivery = new Address(PELVAVIOAddressTypes.Delivery);
                    s.Delivery.Enabled = false;
                }

                // The row's database id is stamped onto the shipment, because the XML written by
                // GetXML may not carry it.
                s.DatabaseID = id;
            }
            catch (Exception)
            {
            }
            return s;
        }
        /// <summary>
        /// Builds the detailed error text by joining the message of the exception and of each inner
        /// exception, outermost first and with no separator, then appending ProcessException's
        /// output. For example, "A" wrapping "B" gives "AB" followed by that output.
        /// </summary>
        private string FormatException(Exception e)
        {
            string r = "";
            FormatException(e, ref r);
            r += ProcessException(e);
            return r;
        }
        /// <summary>
        /// Recurses down the InnerException chain and appends each message to the same ref string.
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (e != null) s += e.Message;
            if (e.InnerException != null) FormatException(e.InnerException, ref s);
        }
        /// <summary>
        /// Maps a row read without its XML column into the write-back object. The mapping matches
        /// FormatItem except that no Shipment is built, so changes to the field mapping or the
        /// permission rules need to be made in both.
        /// </summary>
        private ShipmentWriteBackInformation FormatItemNoXML(PELVAVIOShipmentItemNoXML itemz)
        {
             var swbi = new ShipmentWriteBackInformation();
            swbi.Address1 = itemz.Address1;
            swbi.City = itemz.City;
            swbi.Company = itemz.Company;
            swbi.Contact = itemz.Contact;
            swbi.Country = itemz.Country;
            swbi.GroupName = itemz.GroupName;
            swbi.Reference = itemz.Reference;
            swbi.IntegrationID = itemz.IntegrationID;
            // Enum.TryParse leaves the default zero member in its out value when the text does not
            // parse, so a null or unknown status string becomes ShipmentStatus member 0.
            ShipmentStatus s = (ShipmentStatus)0;
            Enum.TryParse<ShipmentStatus>(itemz.ShipmentStatus, out s);
            swbi.ShipmentStatus = s;
            // Permissions follow the status. Shipped, PartPrinted and Closed allow printing only.
            // Deleted allows nothing. Hold allows edit, delete, ship and print. Created and
            // EDIXFer allow edit, delete and print but not ship. Any other status leaves the four
            // flags at the object's initial values.
            switch (s)
            {
                case ShipmentStatus.Shipped:
                case ShipmentStatus.PartPrinted:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Deleted:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = false;
                    break;
                case ShipmentStatus.Hold:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = true;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Created:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.EDIXFer:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Closed:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
            }

            // The NONE start value is replaced by TryParse's output, which is the enum's zero
            // member when the text does not parse.
            PELVAVIOAccountType a = PELVAVIOAccountType.NONE;
            Enum.TryParse<PELVAVIOAccountType>(itemz.AccountType, out a);
            swbi.AccountType = a;
            swbi.ConsignmentNumber = itemz.ConsignmentNumber;
            swbi.UserName = itemz.UserName;
            swbi.PostalCode = itemz.PostalCode;
            swbi.DatabaseID = itemz.ID;
            swbi.UniqueID = itemz.UniqueID;
            swbi.PackageCount = itemz.PackageCount;
            swbi.TotalWeight = itemz.TotalWeight;
            swbi.ArticleCount = itemz.ArticleCount;
            swbi.TotalArticleValue = itemz.TotalArticleValue;
            swbi.ShipDate = itemz.ShipDate;
            swbi.ProcessTime = itemz.ProcessTime;
            swbi.ServiceDescription = itemz.ServiceType;
            swbi.ManifestID = itemz.ManifestID;
            swbi.ServiceCode = itemz.ServiceCode;
            swbi.Domestic = itemz.Domestic;
            swbi.SenderID = itemz.SenderID;
            swbi.TotalVolume = itemz.TotalVolume;
            swbi.TotalArticleWeight = itemz.TotalArticleWeight;
            // As with the status, an unparsable shipment type ends up as the zero member rather
            // than the SHIPMENT start value.
            PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType e = PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType.SHIPMENT;
            Enum.TryParse<PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType>(itemz.ShipmentType, out e);
            swbi.ShipmentType = e;
            // Applied after the status rules, so a shipment type with numeric value 1500 cannot
            // print whatever its status.
            if ((int)swbi.ShipmentType == 1500) swbi.CanPrint = false;
            // A null validation error is normalized to an empty string, so consumers never see
            // null here.
            swbi.ValidationError = (string.IsNullOrEmpty(itemz.ValidationError) ? "": itemz.ValidationError);
            // For encrypted rows, a salt is built from the row's InjectionIndex and _EncryptLength
            // and the stored account number is decrypted with it. InjectionIndex.Value throws
            // InvalidOperationException if an encrypted row has no index.
            if (itemz.Encrypt)
            {
                int i = itemz.InjectionIndex.Value;

                string salt = DBEncryptionHelper.CreateNewSalt(i, this._EncryptLength);
                swbi.AccountNumber=  DBEncryptionHelper.Decrypt(itemz.AccountNumber,salt);
            }
            else
            {
                swbi.AccountNumber = itemz.AccountNumber;
            }
            return swbi;
        }
        /// <summary>
        /// Maps a full row, including its XML, into the write-back object. With removeXML true,
        /// deserialization is skipped and Shipment stays null, which avoids the cost of parsing XML
        /// for each row of a list.
        /// </summary>
        private ShipmentWriteBackInformation FormatItem(PELVAVIOShipmentItem itemz, bool removeXML = false)
        {
            var swbi = new ShipmentWriteBackInformation();
            swbi.Address1 = itemz.Address1;
            swbi.City = itemz.City;
            swbi.Company = itemz.Company;
            swbi.Contact = itemz.Contact;
            swbi.Country = itemz.Country;
            swbi.GroupName = itemz.GroupName;
            swbi.Reference = itemz.Reference;
            swbi.IntegrationID = itemz.IntegrationID;
            ShipmentStatus s = (ShipmentStatus)0;
            Enum.TryParse<ShipmentStatus>(itemz.ShipmentStatus, out s);
            swbi.ShipmentStatus = s;
            switch (s)
            {
                case ShipmentStatus.Shipped:
                case ShipmentStatus.PartPrinted:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Deleted:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = false;
                    break;
                case ShipmentStatus.Hold:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = true;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Created:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.EDIXFer:
                    swbi.CanEdit = true;
                    swbi.CanDelete = true;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
                case ShipmentStatus.Closed:
                    swbi.CanEdit = false;
                    swbi.CanDelete = false;
                    swbi.CanShip = false;
                    swbi.CanPrint = true;
                    break;
            }

            PELVAVIOAccountType a = PELVAVIOAccountType.NONE;
            Enum.TryParse<PELVAVIOAccountType>(itemz.AccountType, out a);
            swbi.AccountType = a;
            swbi.ConsignmentNumber = itemz.ConsignmentNumber;
            swbi.UserName = itemz.UserName;
            swbi.PostalCode = itemz.PostalCode;
            swbi.DatabaseID = itemz.ID;
            swbi.UniqueID = itemz.UniqueID;
            swbi.PackageCount = itemz.PackageCount;
            swbi.TotalWeight = itemz.TotalWeight;
            swbi.ArticleCount = itemz.ArticleCount;
            swbi.TotalArticleValue = itemz.TotalArticleValue;
            swbi.ShipDate = itemz.ShipDate;
            swbi.ProcessTime = itemz.ProcessTime;
            swbi.ServiceDescription = itemz.ServiceType;
            swbi.ManifestID = itemz.ManifestID;
            swbi.ServiceCode = itemz.ServiceCode;
            swbi.Domestic = itemz.Domestic;
            swbi.SenderID = itemz.SenderID;
            swbi.TotalVolume = itemz.TotalVolume;
            swbi.TotalArticleWeight = itemz.TotalArticleWeight;
            PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType e = PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType.SHIPMENT;
            Enum.TryParse<PELVAVIO.Shipping.BusinessObjects.Enums.ShimentType>(itemz.ShipmentType, out e);
            swbi.ShipmentType = e;
            if ((int)swbi.ShipmentType == 1500) swbi.CanPrint = false;
            swbi.ValidationError = (string.IsNullOrEmpty(itemz.ValidationError) ? "" : itemz.ValidationError);
            if (removeXML) swbi.Shipment = null;
            else 
            {
                // FromXML returns null when the XML column is null. Otherwise the row's status
                // column is copied onto the Shipment, so the stored column takes precedence over
                // any status held in the XML.
                swbi.Shipment = FromXML(itemz.ShipmentXML, swbi.DatabaseID);
                if (swbi.Shipment != null) swbi.Shipment.Status = swbi.ShipmentStatus;
            }
            // Same account-number handling as FormatItemNoXML: salt from InjectionIndex and
            // _EncryptLength, then decrypt, or a plain copy when the row is not marked as
            // encrypted.
            if (itemz.Encrypt)
            {
                int i = itemz.InjectionIndex.Value;

                string salt = DBEncryptionHelper.CreateNewSalt(i, this._EncryptLength);
                swbi.AccountNumber = DBEncryptionHelper.Decrypt(itemz.AccountNumber, salt);
            }
            else
            {
                swbi.AccountNumber = itemz.AccountNumber;
            }
            return swbi;
        }
        #endregion
    } 
    #endregion
}
