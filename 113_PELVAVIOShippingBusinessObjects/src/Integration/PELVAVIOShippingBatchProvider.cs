/*
 * Turns batch-import rows into shipments that are validated, shipped and stored, and prices rows
 * for rating runs. ProcessItem first calls Resolve to load its collaborators from the item's
 * container and settings. It maps the input into a Shipment, lets a link-integration hook cancel
 * it, applies consolidation and commercial invoice totals, and validates it. Depending on the
 * print method it ships the outbound and return legs or holds the shipment, then inserts or
 * updates database records and logs batch errors. ProcessRatingItem uses fields that only Resolve
 * sets, so it needs an earlier ProcessItem call on the same instance.
 */
using System;
using System.Collections.Generic;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using Resources = PriraVik.Languages.Resources.Resources;
using DataHelper = PriraVik.DataHelper.Model;
using System.Linq;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.BusinessObjects;
using System.Xml.Serialization;
using System.Printing;
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;

namespace PELVAVIO.Shipping.BusinessObjects.Integration {
    public class PELVAVIOShippingBatchProvider : IIntegrationBatchable {

        /// <summary>
        /// Collaborators shared by every method here; they are assigned only in Resolve and
        /// overwritten on each ProcessItem call, so they reflect the most recent item.
        /// </summary>
        IUnityContainer _Container;
        IEventAggregator _EventAggregator;
        ILogger _Logger;
        IBatchHelper _BatchHelper;
        ITNTShipmentValidation _ValidationService;
        ITNTShip _ShippingProvider;
        ITNTShippingProvider _ShipmentDatabaseProvider;
        ILocationProvider _LocationProvider;
        IEUCountries _EUCountries;
        ITNTBatchErrorsProvider _BatchErrorProvider;
        IApplicationCommands _Commands;
        IAutoBatchCounter _AutoBatchCounter;
        IPricingBuilder _RateBuilder;

        /// <summary>
        /// Takes the container, event aggregator, logger and batch helper from the item, casting
        /// AdditionalSettings to PELVAVIOBatchAdditionalSettings. It resolves every remaining
        /// service from that container.
        /// </summary>
        private void Resolve(BatchInformation item) {
            _Container = item.Container;
            _EventAggregator = item.EventAggregator;
            _Logger = item.Logger;
            var settings = (PELVAVIOBatchAdditionalSettings)item.AdditionalSettings;
            _BatchHelper = settings.BatchHelper;
            _ValidationService = _Container.Resolve<ITNTShipmentValidation>();
            _ShippingProvider = _Container.Resolve<ITNTShip>();
            _ShipmentDatabaseProvider = _Container.Resolve<ITNTShippingProvider>();
            _LocationProvider = _Container.Resolve<ILocationProvider>();
            _EUCountries = _Container.Resolve<IEUCountries>();
            _BatchErrorProvider = _Container.Resolve<ITNTBatchErrorsProvider>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _AutoBatchCounter = _Container.Resolve<IAutoBatchCounter>();
            _RateBuilder = _Container.Resolve<IPricingBuilder>();
        }

        /// <summary>
        /// Builds a price request from the mapped shipment, sends it through the helper's rate
        /// service and copies the four parsed rate fields onto the shipment. A null price document
        /// leaves the rates untouched and reports no error. Any exception marks both the reply and
        /// the shipment result as errors and carries the exception message. This method does not
        /// call Resolve, so _BatchHelper and _RateBuilder must already be set.
        /// </summary>
        public IntegrationBatchReply ProcessRatingItem(BatchInformation item) {
            var response = new IntegrationBatchReply { BatchJobID = item.BatchID };
            response.RowIndex = item.RowIndex ?? -42;

            var shipment = _BatchHelper.MapPELVAVIOIntegrationObjectsToShipment(item.InputObject);
            var result = new ShipmentReply() { Shipment = shipment };
            var rateResponse = new RateReply();

            try {
                PriceRequest priceRequest = _RateBuilder.BuildPriceRequest(shipment);
                Document price = _BatchHelper.RateService.GetPrice(priceRequest);
                if (price != null) {
                    rateResponse = _RateBuilder.ParsePriceResponse(price);

                    shipment.Rating.Rates.ShipmentRate = rateResponse.Rates.ShipmentRate;
                    shipment.Rating.Rates.VATCharge = rateResponse.Rates.VATCharge;
                    shipment.Rating.Rates.Charges = rateResponse.Rates.Charges;
                    shipment.Rating.Rates.EstimatedArrivalDate = rateResponse.Rates.EstimatedArrivalDate;

                    // The rates are copied even when the parsed response is flagged as an error;
                    // the flag only adds the error state and messages to the result.
                    if (rateResponse.Error) {
                        result.Error = true;
                        result.ReplyMessages = rateResponse.ReplyMessages;
                    }
                }
            } catch (Exception ex) {
                response.Error = true;
                response.Message = ex.Message;

                result.Error = true;
                result.ReplyMessages = new List<PELVAVIOMessage>();
                result.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
            }

            response.InputObject = shipment;
            response.OutputObjects.Add(result);

            response.RowIndex = item.RowIndex ?? -42;
            return response;
        }

        /// <summary>
        /// Logging is skipped without error when the helper or its process logger is missing or the
        /// message is empty.
        /// </summary>
        private void Log(string msg) {
            if (_BatchHelper != null && _BatchHelper.ShippingProcessLogger != null && !String.IsNullOrEmpty(msg)) {
                _BatchHelper.ShippingProcessLogger.LogMessage("BatchProvider", msg);
            }
        }

        /// <summary>
        /// Every exit sets RowIndex, InputObject and one ShipmentReply in OutputObjects. The
        /// validation-failure exit also writes a batch error record, and the final exit fires the
        /// after-process hook.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation item) {
            Resolve(item);
            var person = "Unknown";
            var dateTime = DateTime.Now.ToString("yyyyMMdd_HHmm");
            var response = new IntegrationBatchReply { BatchJobID = item.BatchID };
            response.RowIndex = item.RowIndex ?? -42;

            //Auto Batching Information            
            bool AutoBatch = false;
            // For auto batches the daily counter is incremented and its new count replaces "[N]"
            // in the notification text. The notification is cleared again before the
            // validation-failure return and the final return.
            if (item.AdditionalSettings != null) {
                var AdditionalSettings = (PELVAVIOBatchAdditionalSettings)item.AdditionalSettings;
                if (AdditionalSettings.AutoBatch) {
                    AutoBatch = true;
                    _AutoBatchCounter.Increment();
                    var autoBatchCalls = _AutoBatchCounter.DailyCount;
                    var s = Resources.AutoBatchRecord.Replace("[N]", autoBatchCalls.ToString());
                    _Commands.NotificationAreaMessage(s, true);
                }
                person = AdditionalSettings.Name ?? "unknown";
                // The batch start time replaces the current time as the fallback order ID stamp,
                // so every row of one batch without its own BatchOrderID gets the same ID.
                dateTime = AdditionalSettings.StartTime.ToString("yyyyMMdd_HHmm");
            }

            var shippingResult = new ShipmentReply();
            ShipmentReply returnShippingResult = null;
            Shipment returnShipment = null;

            Log("Start INTG OBJ Convert to SHIP OBJ");
            var shipment = _BatchHelper.MapPELVAVIOIntegrationObjectsToShipment(item.InputObject);
            PELVAVIOIntegrationShipment requestedShipment = (PELVAVIOIntegrationShipment)item.InputObject;
            Log("END INTG OBJ Convert to SHIP OBJ");

            // An empty BatchOrderID is replaced by the timestamp and then copied to IntegrationID.
            if (String.IsNullOrEmpty(requestedShipment.BatchOrderID)) {
                requestedShipment.BatchOrderID = dateTime;
            }

            shipment.IntegrationID = requestedShipment.BatchOrderID;

            var configurationItemsProvider = item.Container.Resolve<ITNTConfigurationItems>();
            var configurationItems = item.Container.ResolveAll<ITNTConfigurationItem>();

            // Consolidation is switched on only when containers register configuration items; the
            // named item's stored value is converted to a boolean.
            if(configurationItems != null && configurationItems.Count() > 0) {
                var configurationItem = configurationItems.FirstOrDefault(k => k.Key == "PELVAVIO_20190710_Consolidation_Enabled");
                shipment.Consolidated = Convert.ToBoolean(configurationItemsProvider.GetValue(configurationItem.Key));
            }

            var printtype = PELVAVIOBatchPrintType.Print;

            // Print is the default when the row carries no batch options.
            if (requestedShipment.BatchOptions != null) printtype = requestedShipment.BatchOptions.PrintMethod;

            //check if third party app is able to process
            var processing = _BatchHelper.LinkIntegration.FireBeforeEvent(shipment, "PELVAVIO_BEFORE_BATCH_PROCESS_ITEM");

            // The before-process hook can veto the row; the row is then returned as an error
            // without validation, shipping or an error record.
            if (!processing) {

                shippingResult.Error = true;
                shippingResult.ReplyMessages = new List<PELVAVIOMessage>() { new PELVAVIOMessage(Resources.CanceledByLinkIntegration, MessageType.Error) };

                response.Error = true;
                response.InputObject = shipment;
                response.OutputObjects.Add(shippingResult);
                // This uses the same ?? fallback as elsewhere, so a null RowIndex gives -42.
                response.RowIndex = item.RowIndex ?? -42;
                response.Message = Resources.CanceledByLinkIntegration;

                return response;
            }

            // Ship dates in the past move to today, and the time part is always dropped, so a date
            // later today at 15:30 becomes that day at midnight.
            if (shipment.ShipDate.Date < DateTime.Now.Date) shipment.ShipDate = DateTime.Now.Date;

            shipment.ShipDate = shipment.ShipDate.Date;

            //Set Printers
            MapPrintersClass.MapPrinters(ref shipment, _BatchHelper.MyPrinters.CloneObject());
            // Both label printers are set to print error labels, which is why the
            // validation-failure branch later always produces error documents.
            shipment.Printers.ReturnLabelPrinter.PrintErrorLabel = true;
            shipment.Printers.LabelPrinter.PrintErrorLabel = true;
            shipment.BatchDatabaseID = 1;

            var validation = new ValidationResponse();

            // At least one empty package is guaranteed so that normalising and the package loops
            // below have something to work with.
            if (shipment.Packages == null || shipment.Packages.Count == 0) {
                shipment.Packages = new List<Package>();
                shipment.Packages.Add(new Package());
            }
            // The UniqueID is captured before consolidation can swap the shipment; comparing it
            // later decides between updating an existing record and inserting a new one.
            var staticID = shipment.UniqueID;

            _BatchHelper.GBCityLookup(shipment);
            
            // For non-return shipments CheckConsolidation returns the shipment to merge into. That
            // shipment keeps the incoming invoice value and insurance, and replaces the working
            // shipment.
            if (shipment.Consolidated && !shipment.Returns.Enabled) 
            {
                var _Shipment = new PELVAVIO.Shipping.BusinessObjects.Shipment();
                _Shipment = _BatchHelper.CheckConsolidation(shipment, true).GetAwaiter().GetResult();
                _Shipment.Consolidated = true;
                _Shipment.InvoiceValue = shipment.InvoiceValue;
                _Shipment.SpecialServices.Insurance = shipment.SpecialServices.Insurance;
                // The incoming packages are appended only when a different shipment came back; a
                // matching UniqueID means the row is its own match and its packages are already
                // there.
                if (shipment.UniqueID != _Shipment.UniqueID) //If these ID's match then this is a duplicate 
                {
                    foreach (var p in shipment.Packages) {
                        _Shipment.Packages.Add(p);
                    }
                }
                shipment = _Shipment;

            }
           

            //Calc CI totals
            CalcCommericialInvoiceTotals(ref shipment);

            // Full validation runs only for Print mode; the duplicate consignment check below runs
            // for every print method and adds its messages to the same response.
            if (printtype == PELVAVIOBatchPrintType.Print) {
                Log("Start shipment validation");
                validation = _ValidationService.Validate(shipment);
                Log("End shipment validation");
            }
           

            var dVal = new ValidationResponse();
            dVal = _ValidationService.ValidateDuplicateConsignmentNumber(shipment);
            validation.Messages.AddRange(dVal.Messages);

            // A consignment number supplied on the row is also checked against the sender's
            // account type.
            if (!string.IsNullOrEmpty(shipment.ConsignmentNumber)) {
                var sVal = _ValidationService.ValidateConsignmentNumber(shipment.ConsignmentNumber, shipment.Sender.AccountType);
                if (sVal.Messages != null && sVal.Messages.Count > 0) validation.Messages.AddRange(sVal.Messages);
            }

            // Any message of type Error stops the row. The first message becomes the reply text,
            // all messages are stored as a batch error record under the job ID and row index, and
            // error documents are produced.
            if (validation != null && validation.Messages.Where(k => k.Type == MessageType.Error).Count() > 0) {
                shippingResult.Error = true;
                shippingResult.ReplyMessages = validation.Messages.ToList();
                response.Error = true;
                response.InputObject = shipment;
                response.OutputObjects.Add(shippingResult);
                response.RowIndex = item.RowIndex ?? -42;
                response.Message = validation.Messages[0].Message;
                Log("Start error record insertion");
                _BatchErrorProvider.Insert(new BatchErrorItem(shipment) { BatchID = item.UniqueJobID, BatchTypeID = item.BatchID, Error = shippingResult.FormattedReplyMessage(), RecordIndex = response.RowIndex }, _BatchHelper.UserID, _BatchHelper.GroupID);
                Log("End error record insertion");

                if (AutoBatch) _Commands.NotificationAreaMessage("", false);
                if (shipment.Printers.LabelPrinter.PrintErrorLabel) {
                    _ShippingProvider.ProcessErrorDocuments(shipment, validation.Messages);
                }
                return response;
            }
            // Service is given a default instance before packages are normalised and shipped.
            if (shipment.Service == null) shipment.Service = new PELVAVIOServiceType();

            Log("Start Normalize Packages");
            shipment.NormalizePackages();
            Log("END Normalize Packages");


            // Only packages not yet PRINTED are passed to the shipping provider by UniqueID, so
            // reprocessing a row skips packages that already have labels.
            List<string> packages = new List<string>();
            foreach (var p in shipment.Packages) {
                if (p.PrintStatus != PrintStatus.PRINTED) packages.Add(p.UniqueID);
            }

            // Having no unprinted packages is an error only when printing now; PrintLater still
            // reaches its branch and stores the shipment.
            if (packages.Count == 0 && printtype != PELVAVIOBatchPrintType.PrintLater) {
                shippingResult.Error = true;
                shippingResult.ReplyMessages.Add(new PELVAVIOMessage(Resources.BatchError_PackageCollectionEmpty, MessageType.Error));
            }
            else {
                switch (printtype) {
                    // Print and any unlisted method share this branch.
                    case PELVAVIOBatchPrintType.Print:
                    default: {
                        if (shipment.Returns != null && shipment.Returns.Enabled) {

                            // A returns-only shipment is shipped once as a RETURN, and that result
                            // serves as both the main and the return result.
                            if (shipment.Returns.Enabled && shipment.Returns.ReturnsOnly) {

                                //set shipment type to return only
                                shipment.ShipmentType = ShimentType.RETURN;

                                Log("Start Shipping Provider Ship");
                                returnShippingResult = _ShippingProvider.Ship(shipment, packages);
                                Log("End Shipping Provider Ship");
                                returnShipment = shipment;
                                shippingResult = returnShippingResult;
                            }
                            else {
                                //Clone the Request
                                Log("Start Return Shipment Clone");
                                // The clone is taken before Returns.Enabled is cleared, so it
                                // keeps returns enabled while the working shipment ships as a
                                // normal outbound.
                                returnShipment = shipment.CloneObject();
                                Log("END Return Shipment Clone");
                                //process the normal shipment
                                shipment.Returns.Enabled = false;
                                Log("Start Shipping Provider Ship Return");
                                shippingResult = _ShippingProvider.Ship(shipment, packages);
                                Log("END Shipping Provider Ship Return");

                                // The return leg ships only when the outbound leg succeeded;
                                // otherwise returnShippingResult stays null and no return record
                                // is written.
                                if (shippingResult.Error == false) {
                                    //if no problems then continue to process now the return
                                    returnShippingResult = _ShippingProvider.Ship(returnShipment, packages);
                                }
                                // The flag is restored so the stored main shipment still shows
                                // that returns were requested.
                                shipment.Returns.Enabled = true;
                            }
                        }
                        else {
                            Log("Start Shipping Provider Ship ");
                            shippingResult = _ShippingProvider.Ship(shipment, packages);
                            Log("END Shipping Provider Ship ");
                        }

                        break;
                    }                       

                    // Held shipments are validated again, and any message, even a non-error one,
                    // marks the row as an error. A clean shipment is set to Hold, and an empty
                    // consignment number is reported as ten zeros.
                    case PELVAVIOBatchPrintType.PrintLater: {
                        //Validate & clone to main object
                        var validation1 = _ValidationService.Validate(shipment);
                        if (validation1.Messages.Count > 0) {
                            shipment.ValidationError = validation1.FormattedMessages;
                            shippingResult.Error = true;
                            shippingResult.ReplyMessages.Add(new PELVAVIOMessage(validation1.FormattedMessages, MessageType.Error));
                            shippingResult.Shipment = shipment;
                        }
                        else {
                            shipment.Status = ShipmentStatus.Hold;
                            shippingResult.Error = false;
                            shippingResult.ReplyMessages.Add(new PELVAVIOMessage("Held shipment inserted into database", MessageType.Information));                                
                            shippingResult.Shipment = shipment;
                            if (shipment.ConsignmentNumber == "") shippingResult.ConsignmentNumber = "0000000000";
                            else shippingResult.ConsignmentNumber = shipment.ConsignmentNumber;
                        }
                        break;
                    }
                }
            }

            // If the main result is null, the return result is used in its place.
            if (shippingResult == null) {
                shippingResult = returnShippingResult;
            }

            // The row counts as failed when either the Error flag is set or any reply message is
            // of type Error, since the two can disagree.
            var hasError = shippingResult.Error;

            //Check for errors in the outcome - normally error value and messages contradict one another

            if (shippingResult.ReplyMessages != null && shippingResult.ReplyMessages.Where(k => k.Type == MessageType.Error).Count() > 0) {
                hasError = true;
            }

            //Create response for the customer
            if (shippingResult.ReplyMessages != null && shippingResult.ReplyMessages.Count > 0) {
                // Messages are joined with "; " and the final separator is removed: "A" and "B"
                // give "A; B; ", which is trimmed to "A; B;" and then cut to "A; B".
                var message = "";
                foreach (var replyMessage in shippingResult.ReplyMessages) message += replyMessage.Message + "; ";
                message = message.Trim();
                if (message.EndsWith(";")) message = message.Substring(0, message.Length - 1);
                response.Message = message;
            }

            // Only Print mode logs failures as batch errors. A PrintLater row with validation
            // messages falls through to the else branch, and its shipment is stored with the
            // messages in ValidationError.
            if (hasError && printtype == PELVAVIOBatchPrintType.Print) {
                response.Error = true;
                if (String.IsNullOrEmpty(response.Message)) response.Message = Resources.BatchError_Unexpected;
                _BatchErrorProvider.Insert(new BatchErrorItem(shipment) { BatchID = item.UniqueJobID, BatchTypeID = item.BatchID, Error = shippingResult.FormattedReplyMessage(), RecordIndex = response.RowIndex }, _BatchHelper.UserID, _BatchHelper.GroupID);
            }
            else {
                //record creation
                response.Error = false;
                var dbReply = new DatabaseMessage<string>();

                // Returns-only shipments skip the main record; they are stored only through the
                // return-record loop below.
                if (shipment.Returns == null || (shipment.Returns != null && !shipment.Returns.ReturnsOnly)) {

                    shippingResult.Shipment.ValidationError = response.Message;

                    Log("Start Shipment insert");

                    // A changed UniqueID means consolidation swapped in an existing shipment, so
                    // that record is updated by its DatabaseID instead of inserting a new one.
                    if (staticID != shipment.UniqueID) {
                        dbReply = _ShipmentDatabaseProvider.UpdateAsync((int)shipment.DatabaseID, shippingResult.Shipment, false).GetAwaiter().GetResult();
                    }
                    else dbReply = _ShipmentDatabaseProvider.InsertAsync(shippingResult.Shipment, _BatchHelper.UserID, _BatchHelper.GroupID, false).GetAwaiter().GetResult();
                    Log("End Shipment insert");

                    // A failed database write turns the row into an error.
                    if (!dbReply.Status) {
                        shipment.DatabaseID = dbReply.RecordID;
                        shippingResult.Error = true;
                        response.Error = true;
                        response.Message = dbReply.DetailedError;
                    }
                }

                // The return record is rebuilt from the Returns settings. The old receiver becomes
                // the sender, the returns receiver becomes the receiver, and service, services,
                // instructions, reference, payment and invoice value come from Returns.
                if (returnShippingResult != null) {
                    var returnDbReply = new DatabaseMessage<string>();
                    returnShipment.Service = returnShipment.Returns.Service;
                    returnShipment.SpecialServices = returnShipment.Returns.SpecialServices;
                    returnShipment.DeliveryInstructions = returnShipment.Returns.DeliveryInstructions;
                    returnShipment.Reference = returnShipment.Returns.Reference;
                    returnShipment.PaymentType.PaymentType = returnShipment.Returns.PaymentType;
                    returnShipment.PaymentType.AccountNumber = returnShipment.Returns.SenderAccountNumber;
                    returnShipment.InvoiceValue = returnShipment.Returns.InvoiceValue;
                    returnShipment.Sender = returnShipment.Receiver.CloneObject();
                    returnShipment.Receiver = returnShipment.Returns.Receiver.CloneObject();
                    returnShipment.Status = ShipmentStatus.Shipped;
                    returnShipment.ShipmentType = ShimentType.RETURN;

                    // Each consignment number in the return reply is saved in turn with its
                    // packages cleared and status Created, so the Shipped status set above is
                    // always replaced inside the loop.
                    foreach (var cNote in returnShippingResult.ReturnReply.ConsignmentNumbers) {
                        returnShipment.ConsignmentNumber = cNote;
                        returnShipment.Packages.Clear();
                        returnShipment.Status = ShipmentStatus.Created;

                        // When the return clone's DatabaseID differs from the main shipment's, it
                        // is updated and a failure throws. Otherwise it is updated when it has an
                        // ID or inserted when it has none, and a failure only adds a database
                        // error message.
                        if (returnShipment.DatabaseID != shipment.DatabaseID) {
                            Log("Start Return Shipment Update");
                            returnDbReply = _ShipmentDatabaseProvider.UpdateAsync((int)returnShipment.DatabaseID, returnShipment, false).GetAwaiter().GetResult();
                            Log("END Return Shipment Update");

                            if (!returnDbReply.Status) throw new Exception(returnDbReply.DetailedError);
                        }
                        else {
                            if (returnShipment.DatabaseID != null) {
                                Log("Start Return Shipment Update");
                                returnDbReply = _ShipmentDatabaseProvider.UpdateAsync((int)returnShipment.DatabaseID, returnShipment, false).GetAwaiter().GetResult();
                                Log("END Return Shipment Update");
                            }
                            else {
                                Log("Start Return Shipment Insert");
                                returnDbReply = _ShipmentDatabaseProvider.InsertAsync(returnShipment, _BatchHelper.UserID, _BatchHelper.GroupID, false).GetAwaiter().GetResult();
                                Log("End Return Shipment Update");
                            }
                            if (!returnDbReply.Status) {
                                returnShipment.DatabaseID = returnDbReply.RecordID;
                                shippingResult.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
                            }
                        }

                    }
                }

                // On this path the reply text is the first result message, or empty when there is
                // none.
                if (shippingResult.ReplyMessages != null && shippingResult.ReplyMessages.Count > 0) response.Message = shippingResult.ReplyMessages[0].Message; else response.Message = "";

            }

            response.InputObject = shipment;
            response.OutputObjects.Add(shippingResult);

            response.RowIndex = item.RowIndex ?? -42;

            //process third party integration is a post action
            var namedParamters = new Dictionary<string, Object>();
            namedParamters.Add("Object", shippingResult);
            _BatchHelper.LinkIntegration.FireBeforeEvent(namedParamters, "PELVAVIO_AFTER_BATCH_PROCESS_ITEM");

            if (AutoBatch) {
                _Commands.NotificationAreaMessage("", false);
            }
            return response;
        }

        /// <summary>
        /// Sums item value times quantity per package, multiplies each package total by the package
        /// quantity and subtracts a positive discount. Articles at 10×2 and 5×1 make 25, and a
        /// quantity of 3 gives 75; a discount of 15 leaves a subtotal of 60. Nothing changes when
        /// there is no commercial invoice.
        /// </summary>
        private void CalcCommericialInvoiceTotals(ref Shipment shipment) {
            decimal sub = 0;
            decimal packageValue = 0;

            if (shipment.CommercialInvoice != null) {
                foreach (var p in shipment.Packages) {
                    foreach (var a in p.Articles) {
                        packageValue += a.ItemValue.Amount * a.Quantity;
                    }
                    sub += packageValue * p.Quantity;
                    packageValue = 0;
                }

                if (shipment.CommercialInvoice.Discount.Amount > 0) sub = sub - shipment.CommercialInvoice.Discount.Amount;

                shipment.CommercialInvoice.InvoiceSubtotal.Amount = sub;
            }
        }

    }
}
