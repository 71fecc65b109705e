/*
 * Looks up stored shipment rows in three ways: shipments that could be consolidated with a new
 * one, distinct manifest IDs for a date range and status, and whether a consignment number is
 * already used by a live shipment. Each method opens its own PELVAVIOShippingEntities context on
 * the provider's Connection and catches any exception into a local variable. After the context is
 * disposed, it reports through a DatabaseMessage: Status, Message and DetailedError on failure,
 * with a log entry, or Status and Result on success. The methods share nothing beyond the
 * connection and the logging and formatting helpers.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using PELVAVIO.Shipping.BusinessObjects;
using static PriraVik.BusinessObjects.EnumNames;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Encryption;
using System.Linq.Expressions;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using LinqKit;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

namespace PELVAVIO.Shipping.DataProvider
{
    public partial class PELVAVIOShippingProvider : ITNTShippingProvider
    {
        #region GetConsolidate

        /// <summary>
        /// Returns held, part-printed or shipped rows for the same receiver, calendar day and
        /// service. Each row's stored ShipmentXML is rebuilt into a Shipment.
        /// </summary>
        public async Task<DatabaseMessage<List<Shipment>>> GetConsolidateAsync(string senderID, Address receiver, DateTime shipDate, string service)
        {
            DatabaseMessage<List<Shipment>> result = new DatabaseMessage<List<Shipment>>();

            System.Exception exError = null;
            List<Shipment> items = new List<Shipment>();
            // PredicateBuilder.True starts an always-true filter so each And below only narrows
            // it; the order of the And calls does not change which rows match.
            Expression<Func<PELVAVIOShipmentItem, bool>> predicate = PredicateBuilder.True<PELVAVIOShipmentItem>();

            try
            {
                using (var db = new PELVAVIOShippingEntities(this.Connection))
                {
                    // Both sides are trimmed and upper-cased, so a stored " 12 main st" matches a
                    // receiver value of "12 MAIN ST ". A null receiver field or null column makes
                    // Trim throw, which ends in the catch as a failed result.
                    predicate = predicate.And(e => e.Address1.Trim().ToUpper() == receiver.Address1.Trim().ToUpper());
                    predicate = predicate.And(e => e.Company.Trim().ToUpper() == receiver.CompanyName.Trim().ToUpper());
                    predicate = predicate.And(e => e.City.Trim().ToUpper() == receiver.City.Trim().ToUpper());
                    predicate = predicate.And(e => e.PostalCode.Trim().ToUpper() == receiver.PostalCode.Trim().ToUpper());
                    predicate = predicate.And(e => e.Country.Trim().ToUpper() == receiver.Country.Trim().ToUpper());
                    // Only the date part is compared, so two shipments on the same day at
                    // different times still match.
                    predicate = predicate.And(e => e.ShipDate.Date == shipDate.Date);
                    predicate = predicate.And(e => e.ServiceType.Trim().ToUpper() == service.Trim().ToUpper());

                    // Shipments that are deleted, closed or in any other status are never offered
                    // for consolidation.
                    predicate = predicate.And(e => e.ShipmentStatus.Trim().ToUpper() == "HOLD" || e.ShipmentStatus.Trim().ToUpper() == "PARTPRINTED" || e.ShipmentStatus.Trim().ToUpper() == "SHIPPED");

                    var querry = db.PELVAVIOShipmentItems.Where(predicate.Compile()).Select(s => s);

                    LogPerformance("Start get consolidated shipment");

                    var results = await Task.FromResult(querry.ToList());

                    LogPerformance("END get consolidated shipment");
                    if (results != null)
                    {
                        foreach(PELVAVIOShipmentItem e in results)
                        {
                            // FromXML receives the row ID alongside the XML so the rebuilt
                            // Shipment keeps its database identity.
                            items.Add(FromXML(e.ShipmentXML, e.ID));
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                exError = ex;
            }

            // The outcome is reported after the using block, so the context is already disposed
            // before logging runs.
            if (exError != null)
            {
                result.Status = false;
                result.Message = exError.Message;
                result.DetailedError = FormatException(exError);
                LogItem("Shipments Select: " + exError.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
            else
            {
                result.Status = true;
                result.Message = "Get records complete";
                // ToList hands the caller a new list rather than the working list.
                result.Result = items.ToList();
            }

            return result;
        }

        #endregion

        #region GetManifestIDs

        /// <summary>
        /// Lists each manifest ID used by shipments in the date range with the given status.
        /// </summary>
        public async Task<DatabaseMessage<List<string>>> GetManifestIDs(DateTime shipDateStart, DateTime shipDateEnd,
            ShipmentStatus status)
        {
            var result = new DatabaseMessage<List<string>>();

            Exception exError = null;
            var items = new List<string>();
            Expression<Func<PELVAVIOShipmentItem, bool>> predicate = PredicateBuilder.True<PELVAVIOShipmentItem>();

            try
            {
                var shipments = new List<PELVAVIOShipmentItem>();

                using (var db = new PELVAVIOShippingEntities(Connection))
                {
                    // Both bounds are inclusive and compare full date-times, so an end value at
                    // midnight excludes shipments later that same day.
                    predicate = predicate.And(e => e.ShipDate >= shipDateStart &&
                                                   e.ShipDate <= shipDateEnd);
                    // A Closed request also takes EDIXFER rows. Any other status matches its enum
                    // member name upper-cased, so Deleted matches a stored "deleted ".
                    if (status == ShipmentStatus.Closed)
                        predicate = predicate.And(e => e.ShipmentStatus.Trim().ToUpper() == "CLOSED" ||
                                                       e.ShipmentStatus.Trim().ToUpper() == "EDIXFER");
                    else
                        predicate = predicate.And(e => e.ShipmentStatus.Trim().ToUpper() == status.MemberName().ToUpper());

                    var querry = db.PELVAVIOShipmentItems.Where(predicate.Compile()).Select(s => s.ManifestID);

                    // Distinct collapses the many shipments on one manifest into a single ID, e.g.
                    // five rows on manifest A and two on B give two entries.
                    items = await Task.FromResult(querry.Distinct().ToList());
                }
            }
            catch (Exception ex)
            {
                exError = ex;
            }

            if (exError != null)
            {
                result.Status = false;
                result.Message = exError.Message;
                result.DetailedError = FormatException(exError);
                LogItem("GetManifestIDs: " + exError.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High,
                        PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
            else
            {
                result.Status = true;
                result.Message = "Get Manifest IDs complete";
                result.Result = items;
            }

            return result;
        }

        #endregion

        #region ConsignmentNumberExists

        /// <summary>
        /// Result is true when at least one row carries this consignment number and is not marked
        /// Deleted. ID echoes the number back to the caller.
        /// </summary>
        public async Task<DatabaseMessage<bool>> ConsignmentNumberExists(string consignmentNumber)
        {
            DatabaseMessage<bool> result = new DatabaseMessage<bool>();
            bool found = false;

            Exception exError = null;
            ShipmentWriteBackInformation item = new ShipmentWriteBackInformation();

            using (var db = new PELVAVIOShippingEntities(this.Connection))
            {
                try
                {
                    // Only the argument is trimmed; stored values must equal it exactly, so a
                    // stored number with trailing spaces depends on the database's comparison
                    // rules.
                    IQueryable<PELVAVIOShipmentItem> q = db.PELVAVIOShipmentItems.Where(a => a.ConsignmentNumber == consignmentNumber.Trim());
                    List<PELVAVIOShipmentItem> itemz = await q.ToListAsync();

                    if (itemz.Count >= 1)
                    {
                        foreach (PELVAVIOShipmentItem i in itemz)
                        {
                            // The status test ignores case by upper-casing both sides. A null
                            // ShipmentStatus throws here and is reported as an error rather than
                            // as not found.
                            if (i.ShipmentStatus.ToUpper() != ShipmentStatus.Deleted.MemberName().ToUpper() && i.ShipmentStatus.ToUpper() != ShipmentStatus.Deleted.MemberName().ToUpper())
                            {
                                found = true;
                                // The loop stops at the first live row, because one is enough to
                                // prove the number is in use.
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    exError = ex;
                }
            }

            if (exError != null)
            {
                result.Status = false;
                // The failure message names the consignment number, then the exception text on a
                // new line, so logs and callers can tell which lookup failed.
                result.Message = "Error checking duplicate con#: " + consignmentNumber.ToString() + Environment.NewLine + exError.Message;
                result.DetailedError = FormatException(exError);
                LogItem(exError.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
            else
            {
                result.Status = true;
                // ID is set only on success, letting a caller tie the true or false result to the
                // number it asked about.
                result.ID = consignmentNumber;
                result.Result = found;
            }

            return result;
        }
        #endregion
    }
}
