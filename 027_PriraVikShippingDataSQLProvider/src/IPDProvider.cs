/*
 * Stores IPD shipments through an Entity Framework context built on a newly created provider
 * connection, translating between the business IPD object and the IPDShipment row. Insert and
 * Update map the fields one by one, encrypt the three account numbers with a salt rebuilt from a
 * random index kept on the row, save, and then publish a DatabaseUpdateEvent and log. The read
 * methods map rows back through FormatItem, which reverses that encryption when the row is
 * flagged. Write failures are caught, wrapped with a prefix, logged, and rethrown once the context
 * is disposed. Import and PurgeSource route the generic import interface onto Insert and the bulk
 * Delete.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using System.Linq;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using MoreLinq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Data.Entity.Core.EntityClient;
using System.Collections;
using System.Reflection;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// IPD Provider
    /// </summary>
    public class IPDProvider : IImportableProvider, IIPDProvider
    {
        #region Localized Variables

        /// <summary>
        /// The connection string and provider invariant name are read once in the constructor and
        /// reused for every connection this instance creates.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
      
        /// <summary>
        /// Passed both to RandomIndex and to CreateNewSalt. FormatItem rebuilds the salt from the
        /// stored index and this same length, so reads must use the value the rows were written
        /// with.
        /// </summary>
        private int _EncryptLength = 9;
        #endregion

        #region Consutrctor

        /// <summary>
        /// IPDProvider Constructor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="eventaggregator"></param>
        public IPDProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // Settings are loaded only here, so a settings change after construction does not
            // reach this instance.
            var ConnectionSettings = new DatabaseConnection();
            ConnectionSettings.Load();

            _eventaggregator = eventaggregator;

            _connectionString = ConnectionSettings.ConnectionString;
            _provider = ConnectionSettings.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Fire a databse event into the event aggregator
        /// </summary>
        /// <param name="item"></param>
        /// <param name="action"></param>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            // Any exception while building or publishing the payload is swallowed, so a failing
            // subscriber or mapping never turns a completed database change into an error for the
            // caller.
            try
            {
                // Without an aggregator the provider still works; it just publishes nothing.
                if (_eventaggregator == null)
                    return;
                var Payload = new DatabaseUpdatePayload();
                Payload.Action = action;
                Payload.DatabaseName = "IPD_SHIPMENTS";
                Payload.Item = item;
                // Rows are converted to the business IPD via FormatItem, so subscribers get the
                // same shape the Get methods return, with account numbers decrypted when the row
                // is flagged encrypted. Anything else, such as the already-mapped IPD that Delete
                // passes, goes out unchanged.
                if (item is SQLProvider.IPDShipment)
                {
                    Payload.Item = FormatItem((SQLProvider.IPDShipment)item);
                }
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(Payload);
            }
            catch (Exception) { }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns a SqlConnection based on resources settings
        /// </summary>
        public DbConnection Connection
        {
            get 
            {
                // A new, unopened DbConnection is created on every read of this property, from the
                // factory registered under the provider invariant name. Each method below passes
                // its own connection to a new IPDEntities.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = this._connectionString;
                return connection; 
            }
        }

        #endregion

        #region Public Implementations
        /// <summary>
        /// Insert a IPD Shipment
        /// </summary>
        /// <param name="ipd">IPD object to insert into the database</param>
        /// <exception cref="Exception">Thrown an excpetion if duplicate IPD shipment exist in the database</exception>
        public void Insert(BusinessObjects.Shipping.IPD ipd)
        {
            //Check to see if the IPD exist or not
            Exception Error = null;
                
                using (var context = new SQLProvider.IPDEntities(Connection))
                {
                    try
                    {
                        // Query for an existing destinations
                        if (context.IPDShipments.Count(k => k.TrackingNumber == ipd.TrackingNumber) > 0)
                        {
                            // An existing tracking number stops the insert. The exception is only
                            // assigned here, not thrown, so it skips the catch below, is not
                            // logged or wrapped, and is thrown after the context is disposed.
                            string Msg = "An IPD shipment already exist with the tracking number `" + ipd.TrackingNumber + "' in the database.  Please resubmit with a different Name.";
                            Error = new Exception(Msg);
                        }
                        else
                        {
                            //Add a new IPD shipment
                            var Shipment = new IPDShipment();
                            Shipment.CommoditySummary = ipd.CommoditySummary;
                            Shipment.CountryCode = ipd.Country;
                            // RateCurrency and several other enums are stored with ToString, the
                            // rest through EnumNames.MemberName. FormatItem parses every one of
                            // them back with Enum.TryParse, so a stored text that does not match a
                            // member name is not read back as that member.
                            Shipment.CurrencyType = ipd.RateCurrency.ToString();
                            Shipment.CustomsAmount = Convert.ToDouble(ipd.CustomsValue.Amount);
                            // A missing duty/tax payment is stored as payer "Sender" with an empty
                            // account number; that empty string is still encrypted below with the
                            // other account numbers.
                            if (ipd.DutyTaxPaymentType == null)
                            {
                                Shipment.DutyTaxesAccountNumber = "";
                                Shipment.DutyTaxesPaymentType = "Sender";
                            }
                            else
                            {
                                Shipment.DutyTaxesAccountNumber = ipd.DutyTaxPaymentType.AccountNumber;
                                Shipment.DutyTaxesPaymentType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.DutyTaxPaymentType.PaymentType);
                            }

                            Shipment.InvoiceNumber = ipd.InvoiceNumber;
                            Shipment.IORFacilityCode = ipd.IORFacilityCode;
                            Shipment.PaymentType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.PaymentType.PaymentType);
                            Shipment.PortRoutingUsed = ipd.PortRoutingUsed;
                            Shipment.PackageType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.PackageType);
                            // ProcessTime records the local time of this insert, not the ship
                            // date.
                            Shipment.ProcessTime = DateTime.Now;
                            Shipment.PurposeOfShipment = ipd.PurposeOfShipment.ToString();
                            Shipment.Reference = ipd.Reference;
                            Shipment.ServiceType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.ServiceType);
                            Shipment.ShipDate = ipd.ShipDate;
                            Shipment.Status = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.Status);
                            Shipment.TermsOfSale = ipd.TermOfSale.ToString();
                            Shipment.TotalCustomsValueUsed = ipd.TotalCustomsValueForShipmentUsed;
                            Shipment.TrackingNumber = ipd.TrackingNumber;

                            Shipment.WeightType = ipd.WeightType.ToString();
                            Shipment.ServiceType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.ServiceType);
                            // Only AES and FTR filings set SEDFillingType; any other filing type
                            // leaves it unset, and FormatItem reads that back as AES.
                            if (ipd.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                                Shipment.SEDFillingType = "AES";
                            else if (ipd.EEI.EEIFilingType == SEDEEIFilingType.FTRExemption)
                                Shipment.SEDFillingType = "FTR";

                            
                            // AESFTRNumber holds the citation number for AES and otherwise the FTR
                            // exemption's enum name; FormatItem uses SEDFillingType to decide
                            // which of the two to read.
                            if (ipd.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                                Shipment.AESFTRNumber = ipd.EEI.AESCitationNumber;
                            else
                                Shipment.AESFTRNumber = ipd.EEI.FTRExemptionType.ToString();
                            
                            // A random index is stored on the row and turned into the salt.
                            // Because the index is kept rather than the salt, FormatItem can
                            // rebuild the same salt to decrypt.
                            Shipment.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                            string s_Encrypt = DBEncryptionHelper.CreateNewSalt(Shipment.InjectionIndex.Value, _EncryptLength);

                            Shipment.PaymentAccountNumber = DBEncryptionHelper.Encrypt(ipd.PaymentType.AccountNumber, s_Encrypt);
                            Shipment.AccountNumber = DBEncryptionHelper.Encrypt(ipd.ShippingAccountNumber, s_Encrypt);
                            // This re-reads the value set earlier (an account number, or the empty
                            // string from the null branch) and replaces it with its encrypted
                            // form, so that earlier plain assignment must stay before this line.
                            Shipment.DutyTaxesAccountNumber = DBEncryptionHelper.Encrypt(Shipment.DutyTaxesAccountNumber, s_Encrypt);

                            
                            context.IPDShipments.Add(Shipment);
                            // SaveChanges runs before the event and the log line, so both only
                            // report rows that were actually written.
                            context.SaveChanges();
                            FireDatabaseEvent(Shipment, DatabaseAction.ADD);
                        LogItem("IPD Shipment `" + Shipment.TrackingNumber + "` Added.", Priority.Information);

                        }


                    }
                    catch (Exception Errors)
                    {
                        // Any failure, including a null nested property on ipd, is wrapped with
                        // the "Error adding IPD shipment." prefix, keeps the original as
                        // InnerException, and is logged at High priority with event id 2.
                        Error = new Exception("Error adding IPD shipment. " + Errors.Message.ToString(), Errors);
                        LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);

                    }

                
            }

            // Throwing here, after the using block, lets the context be disposed before the caller
            // sees the error.
            if (Error != null) throw Error;
        }
        /// <summary>
        /// Delete an IPD shipment specified
        /// </summary>
        /// <param name="trackingNumber">Shipment to delete</param>
        public void Delete(string trackingNumber)
        {
            //Check to see if the IPD exist or not
            Exception Error = null;
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                    try
                    {
                        // Every row with this tracking number is removed, not just one. With no
                        // match, nothing is removed, logged or published, and no error is raised.
                        var IPDs = from ipd in context.IPDShipments
                                   where ipd.TrackingNumber == trackingNumber
                                   select ipd;


                        foreach (var IPD in IPDs)
                        {
                            context.IPDShipments.Remove(IPD);
                            LogItem("IPD Shipment `" + trackingNumber + "` deleted.", Priority.Information);
                            // The row is mapped while its values are still loaded, and the event
                            // and log line go out once per removed row inside the same try as the
                            // save.
                            FireDatabaseEvent(FormatItem(IPD), DatabaseAction.DELETE);

                        }

                        context.SaveChanges();

                    }
                    catch (Exception Errors)
                    {
                        Error = new Exception("Error deleting IPD shipment: " + Errors.Message.ToString(), Errors);
                        LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);
                    }
             }
           


            if (Error != null)
                throw Error;
        }

        /// <summary>
        /// Every entry uses the source "Shipping SQL Data Provider". Callers pass High, Error and
        /// id 2 for failures, and the defaults for successes.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Information, TraceEventType e = TraceEventType.Information, int id = 1)
        {

            if (loggingEnabled) { 
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Returns false when no logger was supplied, so LogItem does nothing instead of
        /// dereferencing null.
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
        /// Delete all IPD shipments
        /// </summary>
        public void Delete()
        {
            // Tracking numbers are read up front in a separate context that is closed before any
            // delete starts, so each Delete(string) call works in its own context.
            List<string> Files = new List<string>();
            // Query for an existing destinations
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                var Query = from f in context.IPDShipments
                            select f.TrackingNumber;

                Files = Query.ToList<string>();
            }

            foreach (var file in Files)
            {
                try
                {
                    // Each failure has already been wrapped and logged inside Delete(string).
                    // Swallowing it here lets the remaining numbers still be deleted, so this
                    // method raises no error even when some rows remain.
                    Delete(file);
                }
                catch (Exception)
                {
                    
                }
            }
        }

        /// <summary>
        /// Gets all IPD shipments
        /// </summary>
        /// <returns></returns>
        public List<BusinessObjects.Shipping.IPD> Get()
        {
            // All rows are loaded and mapped one by one, then sorted by IORFacilityCode in memory
            // rather than in the query.
            List<BusinessObjects.Shipping.IPD> Results = new List<BusinessObjects.Shipping.IPD>();
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                var Shipments = from shipment in context.IPDShipments select shipment;
                foreach (var Shipment in Shipments)
                {
                    Results.Add(FormatItem(Shipment));
                }
            }
            return Results.OrderBy(k=>k.IORFacilityCode).ToList();
        }
        /// <summary>
        /// Gets all IPD destinations arranged by IOR Code
        /// </summary>
        /// <param name="ShipDate1">Start ship date to get</param>
        /// <param name="ShipDate2">End ship date to get</param>
        /// <returns>List of IPD destinations</returns>
        public List<BusinessObjects.Shipping.IPD> Get(DateTime ShipDate1, DateTime ShipDate2,ShipmentStatus status = ShipmentStatus.Open)
        {
            List<BusinessObjects.Shipping.IPD> Results = new List<BusinessObjects.Shipping.IPD>();
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                // The same-day check compares short date strings, so any two times on one calendar
                // day count as a single day.
                bool ShipDateTodayOnly = false;
                if (ShipDate1.ToShortDateString() == ShipDate2.ToShortDateString())
                    ShipDateTodayOnly = true;

                var Shipments = from shipment in context.IPDShipments where  shipment.ShipDate >= ShipDate1 && shipment.ShipDate <= ShipDate2   select shipment;
                
                if (ShipDateTodayOnly)
                {
                    // For a single day, the range test is replaced by a day, month and year match.
                    // With both arguments at 08:00, the range would match only rows shipped at
                    // exactly 08:00, while this matches any time that day.
                    Shipments = from shipment in context.IPDShipments where shipment.ShipDate.Day == ShipDate1.Day && shipment.ShipDate.Month == ShipDate1.Month && shipment.ShipDate.Year == ShipDate1.Year   select shipment;
 
                }
                  
                // Each case rebuilds the query from context.IPDShipments rather than narrowing the
                // one above. Nothing runs until the foreach, so only the last assignment reaches
                // the database. All keeps the date-only query, and so does any status without a
                // case.
                switch (status)
                {
                    case ShipmentStatus.All:
                        break;
                    // Closed falls through to Shipped: both select rows whose Status is "Closed"
                    // or "Shipped", matching FormatItem, which maps both texts to
                    // ShipmentStatus.Shipped.
                    case ShipmentStatus.Closed:
                    
                    case ShipmentStatus.Shipped:
                        Shipments = from shipment in context.IPDShipments 
                                    where shipment.ShipDate >= ShipDate1 && 
                                    shipment.ShipDate <= ShipDate2 && 
                                    (shipment.Status == "Closed" || shipment.Status == "Shipped")
                                    select shipment; 

                        if (ShipDateTodayOnly)
                        {
                            Shipments = from shipment in context.IPDShipments
                                        where shipment.ShipDate.Day == ShipDate1.Day &&
                                        shipment.ShipDate.Month == ShipDate1.Month && 
                                        shipment.ShipDate.Year == ShipDate1.Year &&
                                        (shipment.Status == "Closed" || shipment.Status == "Shipped")
                                        select shipment;

                        }   
                        break;
                    
                    // Deleted and Open rows are filtered by their exact Status text, with the same
                    // range-or-single-day choice as above.
                    case ShipmentStatus.Deleted:
                        
                        Shipments = from shipment in context.IPDShipments
                                    where shipment.ShipDate >= ShipDate1 &&
                                    shipment.ShipDate <= ShipDate2 && 
                                    shipment.Status == "Deleted"
                                    select shipment;

                        
                        if (ShipDateTodayOnly)
                        {
                            Shipments = from shipment in context.IPDShipments
                                        where shipment.ShipDate.Day == ShipDate1.Day &&
                                        shipment.ShipDate.Month == ShipDate1.Month && 
                                        shipment.ShipDate.Year == ShipDate1.Year &&
                                        shipment.Status == "Deleted"
                                        select shipment;
                        }
                        break;
                    case ShipmentStatus.Open:
                        Shipments = from shipment in context.IPDShipments
                                    where shipment.ShipDate >= ShipDate1 &&
                                    shipment.ShipDate <= ShipDate2 && 
                                    shipment.Status == "Open"
                                    select shipment;

                        if (ShipDateTodayOnly)
                        {
                            Shipments = from shipment in context.IPDShipments
                                        where shipment.ShipDate.Day == ShipDate1.Day &&
                                        shipment.ShipDate.Month == ShipDate1.Month && 
                                        shipment.ShipDate.Year == ShipDate1.Year &&
                                        shipment.Status == "Open"
                                        select shipment;
                        }
                        break;
                }
                foreach (var Shipment in Shipments)
                {
                    Results.Add(FormatItem(Shipment));
                }


            }
            // Sorted by IORFacilityCode after mapping, as in the parameterless Get.
            return Results.OrderBy(k => k.IORFacilityCode).ToList();

        }
        /// <summary>
        /// Gets an IPD shipment by its tracking number
        /// </summary>
        /// <param name="trackingNumber">Tracking number to get</param>
        /// <returns>IPD Shipment</returns>
        public BusinessObjects.Shipping.IPD Get(string trackingNumber)
        {
            BusinessObjects.Shipping.IPD Result = null;
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                var Shipments = from shipment in context.IPDShipments
                                where shipment.TrackingNumber == trackingNumber
                                select shipment;

                // The list is materialized so its count can be checked. Zero matches and duplicate
                // tracking numbers both throw the same exception, and only a single row is ever
                // mapped.
                var List = Shipments.ToList();
                if ( List.Count == 1)
                {
                    Result = FormatItem(List[0]);
                }
                else
                {
                    throw new Exception("A unique IPD shipment was not returned from the database.");
                }

            }
            return Result;
        }
        /// <summary>
        /// Gets an IPD destination by its IOR Code
        /// </summary>
        /// <param name="IORCode">IOR  Code to get</param>
        /// <returns>IPD Shipment</returns>
        public BusinessObjects.Shipping.IPD GetIOR(string IORCode)
        {
            BusinessObjects.Shipping.IPD Result = null;
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                var Shipments = from shipment in context.IPDShipments
                                where shipment.IORFacilityCode == IORCode
                                orderby shipment.ShipDate
                                select shipment;

                // Exactly one shipment must carry this IOR code; none, or several such as two
                // shipments to the same facility, throws.
                var List = Shipments.ToList();
                if ( List.Count == 1)
                {
                    Result = FormatItem(List[0]);
                }
                else
                {
                    throw new Exception("A unique IPD shipment was not returned from the database.");
                }

            }
            return Result;
        }

        /// <summary>
        /// Get the latest IOR information
        /// </summary>
        /// <returns>Return a list of latest IPD shipments</returns>
        public List<BusinessObjects.Shipping.IPD> GetLatestIORs()
        {
            List<BusinessObjects.Shipping.IPD> Result = new List<BusinessObjects.Shipping.IPD>();
            IEnumerable<SQLProvider.IPDShipment> Rslt;

            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                // Rows are sorted newest ship date first in SQL, then pulled into memory for
                // MoreLinq's DistinctBy. DistinctBy keeps the first row per IORFacilityCode, so
                // each facility is represented by its most recent shipment, de-duplicated over
                // every row in memory.
                Rslt = context.IPDShipments.OrderByDescending(k => k.ShipDate).AsEnumerable().DistinctBy(k => k.IORFacilityCode);

                foreach (var item in Rslt)
                {
                    // A row is mapped and added only if its facility code is not yet in Result.
                    if (Result.Count(k => k.IORFacilityCode == item.IORFacilityCode) == 0)
                    {
                        Result.Add(FormatItem(item));
                    }


                }

            }
            return Result;

        }

        /// <summary>
        /// Update an IPD shipment
        /// </summary>
        /// <param name="ipd"></param>
        public void Update(BusinessObjects.Shipping.IPD ipd)
        {
            Exception Error = null;
            using (var context = new SQLProvider.IPDEntities(Connection))
            {
                // Single throws when the tracking number matches no row or several; either case
                // lands in the catch below and comes back as the wrapped update error.
                try
                {
                    // Query for an existing destinations
                    var Shipment = (from s in context.IPDShipments
                                    where s.TrackingNumber == ipd.TrackingNumber
                                    select s).Single();
                    //Build the shipment
                    Shipment.CommoditySummary = ipd.CommoditySummary;
                    Shipment.CountryCode = ipd.Country;
                    Shipment.CurrencyType = ipd.RateCurrency.ToString();
                    Shipment.CustomsAmount = Convert.ToDouble(ipd.CustomsValue.Amount);
                    // Unlike Insert, there is no null branch for DutyTaxPaymentType here, so the
                    // caller must supply it or the dereference fails into the catch.
                    Shipment.DutyTaxesPaymentType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.DutyTaxPaymentType.PaymentType);
                    Shipment.InvoiceNumber = ipd.InvoiceNumber;
                    Shipment.IORFacilityCode = ipd.IORFacilityCode;
                    Shipment.PackageType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.PackageType);
                    // This plain account number is overwritten with its encrypted form further
                    // down; only that later value is saved.
                    Shipment.PaymentAccountNumber = ipd.PaymentType.AccountNumber;
                    Shipment.PaymentType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.PaymentType.PaymentType);
                    Shipment.PortRoutingUsed = ipd.PortRoutingUsed;
                    Shipment.ProcessTime = DateTime.Now;
                    Shipment.PurposeOfShipment = ipd.PurposeOfShipment.ToString();
                    Shipment.Reference = ipd.Reference;
                    Shipment.ServiceType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.ServiceType);
                    Shipment.ShipDate = ipd.ShipDate;
                    Shipment.Status = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.Status);
                    Shipment.TermsOfSale = ipd.TermOfSale.ToString();
                    Shipment.TotalCustomsValueUsed = ipd.TotalCustomsValueForShipmentUsed;
                    // The row was found by this same tracking number, so writing it back does not
                    // change which row is updated.
                    Shipment.TrackingNumber = ipd.TrackingNumber;
                    Shipment.WeightType = ipd.WeightType.ToString();
                    Shipment.PackageType = PriraVik.BusinessObjects.EnumNames.MemberName(ipd.PackageType);

                    if (ipd.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                        Shipment.SEDFillingType = "AES";
                    else if (ipd.EEI.EEIFilingType == SEDEEIFilingType.FTRExemption)
                        Shipment.SEDFillingType = "FTR";


                    if (ipd.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                        Shipment.AESFTRNumber = ipd.EEI.AESCitationNumber;
                    else
                        Shipment.AESFTRNumber = ipd.EEI.FTRExemptionType.ToString();

                    // A fresh index and salt are drawn on every update, and all three account
                    // numbers are re-encrypted with them, because one salt serves the whole row
                    // and FormatItem decrypts all three with it.
                    Shipment.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    string s_Encrypt = DBEncryptionHelper.CreateNewSalt(Shipment.InjectionIndex.Value, _EncryptLength);

                    Shipment.PaymentAccountNumber = DBEncryptionHelper.Encrypt(ipd.PaymentType.AccountNumber, s_Encrypt);
                    Shipment.AccountNumber = DBEncryptionHelper.Encrypt(ipd.ShippingAccountNumber, s_Encrypt);
                    Shipment.DutyTaxesAccountNumber = DBEncryptionHelper.Encrypt(ipd.DutyTaxPaymentType.AccountNumber, s_Encrypt);
           

                    FireDatabaseEvent(Shipment, DatabaseAction.UPDATE);
                    context.SaveChanges();
                    LogItem("IPD Shipment  `" + ipd.TrackingNumber + "` Updated.", Priority.Information);

                }
                catch (Exception Errors)
                {
                    // Wrapped with the "Error updating IPD Shipment: " prefix and the original as
                    // InnerException, logged at High with id 2, and thrown after the context is
                    // disposed.
                    Error = new Exception("Error updating IPD Shipment: " + Errors.Message, Errors);
                    LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);

                }
            }

            if (Error != null)
                throw Error;

        }

        /// <summary>
        /// Maps a stored row back to the business IPD, and a null row gives null. Each text column
        /// holding an enum is read with Enum.TryParse, which does not throw on unknown or null
        /// text, so a bad stored value does not stop the read.
        /// </summary>
        private BusinessObjects.Shipping.IPD FormatItem(SQLProvider.IPDShipment a)
        {
            if (a == null)
                return null;

            var Result = new BusinessObjects.Shipping.IPD();
           
            Result.CommoditySummary = a.CommoditySummary;
            Result.Country = a.CountryCode;

            CurrencyOptions CA = CurrencyOptions.USD;
            Enum.TryParse<CurrencyOptions>(a.CurrencyType, out CA);

            Result.RateCurrency = CA;
            
            Result.CustomsValue = new Money();
            // The currency is taken from CustomsCurrency on the new object; the stored
            // CurrencyType column feeds only RateCurrency.
            Result.CustomsValue.Currency = Result.CustomsCurrency;
            Result.CustomsValue.Amount =  Convert.ToDecimal(a.CustomsAmount);
            
            Result.DutyTaxPaymentType = new DutyTaxPayment();
            DutyTaxPaymentTypes DTP = DutyTaxPaymentTypes.BillRecipient;
            Enum.TryParse<DutyTaxPaymentTypes>(a.DutyTaxesPaymentType, out DTP);
            Result.DutyTaxPaymentType.PaymentType = DTP;
            
            Result.EEI = new SEDEEI();

            AdmissibilityPackageType admisType = AdmissibilityPackageType.CTN;
            // PackageType is checked for null before ToString is called on it; the other text
            // columns go to TryParse directly.
            if(a.PackageType != null)
                Enum.TryParse<AdmissibilityPackageType>(a.PackageType.ToString(), out admisType);
            Result.PackageType = admisType;

            // A null SEDFillingType, as Insert leaves it for filing types other than AES and FTR,
            // is read as an AES citation.
            if (a.SEDFillingType == null || a.SEDFillingType == "AES")
            {
                Result.EEI.EEIFilingType = SEDEEIFilingType.AESCitation;
                Result.EEI.AESCitationNumber = a.AESFTRNumber;
            }
            else
            {
                Result.EEI.EEIFilingType = SEDEEIFilingType.FTRExemption;
                FTRExemptionTypes eft = FTRExemptionTypes.NO_LICSENSE;
                Enum.TryParse<FTRExemptionTypes>(a.AESFTRNumber, out eft);
                Result.EEI.FTRExemptionType = eft;
            }



            Result.InvoiceNumber = a.InvoiceNumber;
            Result.IORFacilityCode = a.IORFacilityCode;
            
            Result.PaymentType = new Payment();
            PaymentTypes PT = PaymentTypes.BillRecipient;
            Enum.TryParse<PaymentTypes>(a.PaymentType, out PT);
            Result.PaymentType.PaymentType = PT;
            
            Result.PortRoutingUsed = a.PortRoutingUsed;
            
            CIPurposeOfShipment COS = CIPurposeOfShipment.BARTER;
            Enum.TryParse<CIPurposeOfShipment>(a.PurposeOfShipment, out COS);
            Result.PurposeOfShipment = COS;
            
            Result.Reference = a.Reference;

            ServiceType ST = ServiceType.ECONOMY;
            Enum.TryParse<ServiceType>(a.ServiceType, out ST);

            Result.ServiceType = ST;
            Result.ShipDate = a.ShipDate;


            TermsOfSale TS = TermsOfSale.CostsAndFreight_CostsPaidTo;
            Enum.TryParse<TermsOfSale>(a.TermsOfSale, out TS);
            Result.TermOfSale = TS;
            
            Result.TrackingNumber = a.TrackingNumber;
            Result.TotalCustomsValueForShipmentUsed = a.TotalCustomsValueUsed;
            WeightType WT = WeightType.KGS;
            Enum.TryParse<WeightType>(a.WeightType, out WT);
            Result.WeightType = WT;
            // Encrypt decides whether the three account numbers are decrypted with the salt
            // rebuilt from the stored InjectionIndex and _EncryptLength, or copied as they are;
            // InjectionIndex must have a value whenever Encrypt is true.
            if (a.Encrypt)
            {
                int i = a.InjectionIndex.Value;
                string s = DBEncryptionHelper.CreateNewSalt(i,_EncryptLength);
                Result.ShippingAccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, s);
                Result.PaymentType.AccountNumber = DBEncryptionHelper.Decrypt(a.PaymentAccountNumber, s);
                Result.DutyTaxPaymentType.AccountNumber = DBEncryptionHelper.Decrypt(a.DutyTaxesAccountNumber, s);
            }
            else
            {
                Result.ShippingAccountNumber = a.AccountNumber;
                Result.PaymentType.AccountNumber = a.PaymentAccountNumber;
                Result.DutyTaxPaymentType.AccountNumber = a.DutyTaxesAccountNumber;
            }
      

            // Closed and Shipped both become Shipped. Any other text, including null, leaves
            // Status as the new IPD object set it.
            switch (a.Status)
            {
                case "Closed":
                case "Shipped":
                    Result.Status = ShipmentStatus.Shipped;
                    break;
                case "Deleted":
                    Result.Status = ShipmentStatus.Deleted;
                    break;
                case "Open":
                    Result.Status = ShipmentStatus.Open;
                    break;

            }
            
            return Result;

        }
        #endregion


        /// <summary>
        /// All parameters are ignored; the purge always removes every IPD shipment through the bulk
        /// Delete, which swallows per-row failures.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            this.Delete();
        }

        /// <summary>
        /// Only a BusinessObjects.Shipping.IPD is accepted, and it goes through Insert, so a
        /// duplicate tracking number throws here too; user and group are not used.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("Can not null object into the data store");
            }

            if (a is BusinessObjects.Shipping.IPD)
            {
                BusinessObjects.Shipping.IPD Result = (BusinessObjects.Shipping.IPD)a;
                this.Insert(Result);
            }
            else
            {
                // The type mismatch is logged as an error with id 2 before the same message is
                // thrown.
                LogItem("Can not import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Shipping.IPD", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Shipping.IPD");
            }
         
        }
    }
}
