/*
 * Ships, reprints and prints documents for a shipping provider. Ship runs one or more passes over
 * cloned copies of a shipment: one pass by default, or one per RalriNia copy, or one per
 * multiple-return copy. Each pass goes through HandleShipment, and the results are merged into a
 * single reply holding status, messages and consignment numbers; plain outbound shipments can then
 * be rated. ProcessErrorDocuments builds an error reply and can print error labels and documents.
 * PrintLabel and PrintReport send an existing file to a printer between before and after
 * integration events, and the before event can cancel the print. Manifest print responses are
 * either recorded as errors on a CloseReply or saved under the document path.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIOAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType;
using Paths = PriraVik.Client.Infrastructure.Paths;
using IPrinters = PELVAVIO.Shipping.BusinessObjects.Services.IPrinters;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Resources = PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        /// <summary>
        /// Trading partner segment for EDI file names. It never returns null: a missing
        /// configuration value and any failure while resolving or reading both give an empty
        /// string.
        /// </summary>
        public string TradingPartnerID
        {
            get
            {
                try
                {
                    // The configuration service is resolved from the container on every read, so
                    // each access goes through the container again.
                    ITNTConfigurationItems oConfigurationItems = Container.Resolve<ITNTConfigurationItems>();
                    return oConfigurationItems.GetValue<string>("PELVAVIO_20190603_TRADE_PTR") ?? "";
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so a caller building a file name gets
                    // an empty segment instead of a failure.
                    Log(ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Handle all the manifest print responses and log an error if there is one, otherwise just send it off to be saved
        /// </summary>
        /// <param name="responses">List of print responses</param>
        /// <param name="shipment">Shipment information</param>
        /// <param name="reply">Reply to set errors</param>
        private void HandleManifestPrintResponses(List<PrintResponse> responses, Shipment shipment, ref CloseReply reply)
        {
            // A null or empty response list leaves the reply untouched. Each response is handled
            // on its own, so an error on one response does not stop later responses from being
            // saved.
            if (responses != null && responses.Count > 0)
            {
                foreach (PrintResponse r in responses)
                {
                    // A response with a non-null Error but a blank description is treated as a
                    // success and saved like any other.
                    if (r.Error != null && !string.IsNullOrWhiteSpace(r.Error.Description))
                    {
                        // The localized template is filled with the sender ID, the error code and
                        // the error description. A placeholder missing from the template simply
                        // makes that Replace call do nothing.
                        string message = Resources.PELVAVIOShippingProvider.ERROR_MESSAGE;
                        message = message.Replace("{PLACEHOLDER1}", shipment.Sender.ID);
                        message = message.Replace("{ERRORCODE}", r.Error.Code);
                        message = message.Replace("{ERRORDESC}", r.Error.Description);

                        CloseReportsPrintStatus errorStatus = new CloseReportsPrintStatus() { DocumentType = r.DocumentType.ToString(), Printed = false, Message = message };
                        WriteCloseLog(message, TraceEventType.Error, Priority.High, 432);
                        // The failed document is reported with Printed set to false. ReportsStatus
                        // belongs to the caller's reply and must already exist.
                        reply.ReportsStatus.Add(errorStatus);
                    }
                    else
                    {
                        WriteCloseLog("Start Print Manifest", TraceEventType.Verbose, Priority.Normal, 432);
                        HandlePrintManifest(shipment, r);
                    }
                }
            }
        }

        /// <summary>
        /// Write all the manifests to the disk so the client can use their spool software to print them when in production
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="r"></param>
        private void HandlePrintManifest(Shipment shipment, PrintResponse r)
        {
            // The date prefix is computed once, so every file written from this response shares
            // the same six-digit month-day-year prefix.
            string dt = DateTime.Now.ToString("MMddyy_");

            // One saved location per element of r.Data; an empty Data list writes nothing and logs
            // nothing.
            for (int i = 0; i < r.Data.Count; i++)
            {
                string printLocation = string.Empty;
                // PDF data is not written here; printLocation takes whatever GetBase64Decode
                // returns for the element's string form, and that value is what gets logged.
                if (r.DocumentFormatType == DocumentFormatType.PDF)
                {
                    //the caller will need to deal with this data type too
                    printLocation = _PrintManager.GetBase64Decode(r.Data[i].ToString());
                }
                else
                {

                    // Name shape is prefix + DocumentReference + "-" + type + "." + format. For
                    // example, reference "ABC", type PDFMANIFEST, element index 1 and format F
                    // give "<MMddyy>_ABC-SUMMARYMANIFEST.F".
                    string fileName = dt + r.DocumentReference + "-";

                    // In a PDFMANIFEST response, the second element is named as the summary
                    // manifest, which keeps it from landing on the same file name as the first
                    // element.
                    if (r.DocumentType == DocumentType.PDFMANIFEST && i == 1)
                    {
                        fileName += DocumentType.SUMMARYMANIFEST.ToString();
                    }
                    else
                    {
                        fileName += r.DocumentType.ToString();
                    }

                    fileName = fileName +  "." + r.DocumentFormatType.ToString();

                    printLocation = Path.Combine(Paths.DocumentPath, fileName);

                    // FileMode.Create replaces any existing file with the same name, for example
                    // the same reference saved again on the same day. Each element must be a byte
                    // array; otherwise the cast throws, and files already written by earlier
                    // elements stay on disk.
                    using (FileStream fs = new FileStream(printLocation, FileMode.Create))
                    {
                      
                        //convert to byte array
                        var y = (byte[])r.Data[i];

                        //write to disk
                        fs.Write(y, 0, y.Length);
                        fs.Dispose();
                    }
                }

                // Logged for both branches, so PDF entries record the decoded value and other
                // formats record the full file path.
                WriteCloseLog($"Save print manifest: {printLocation}", TraceEventType.Verbose, Priority.Normal, 432);
            }

        }

        /// <summary>
        /// Based on the "AccountNumber" and the "EntityType" a filename is constructed that is specific to PELVAVIO American, Canada and United Kingdom EDI files.
        /// </summary>
        /// <param name="countryCode">the country code</param>
        /// <param name="accountNumber">the account number</param>
        /// <param name="entityType">the entity type</param>
        /// <returns>EDI filename</returns>
        public string GetTNTEDIFileName(string countryCode, string accountNumber, PELVAVIOAccountType entityType)
        {
            // Builds prefix_account_country_TB_timestamp_partner plus an extension. Both branches
            // below replace the default extension.
            string result = "";
            string extension = ".000"; // default, should never actually be used but is a safeguard for development.

            // determine the type of EDI file to save
            if (entityType == PELVAVIOAccountType.UK_National)
            {
                // UK national accounts are padded to ten digits and get ".002"; for example,
                // "12345" becomes "0000012345".
                result += "FDUKNFF";
                accountNumber = accountNumber.PadLeft(10, '0');
                extension = ".002";
            }
            else
            {
                // Every other account type is padded to nine digits and gets ".001"; for example,
                // "12345" becomes "000012345". PadLeft never shortens a longer account number.
                result += "FD6CNFF";
                accountNumber = accountNumber.PadLeft(9, '0');
                extension = ".001";
            }
            result += "_" + accountNumber;
            // A null country code throws here. The code is upper-cased and then trimmed, so " gb"
            // becomes "GB".
            result += "_" + countryCode.ToUpper().Trim();
            result += "_TB";
            // The timestamp runs to milliseconds (fifteen digits, yyMMddHHmmssfff), so two calls
            // in the same millisecond with the same inputs produce the same name.
            result += "_" + DateTime.Now.ToString("yyMMddHHmmssfff");
            // An empty TradingPartnerID leaves an underscore straight before the extension. For
            // example, UK national, "12345", "gb" and partner "P" give
            // "FDUKNFF_0000012345_GB_TB_<15 digits>_P.002".
            result += "_" + TradingPartnerID;
            result += extension;

            return result;
        }

        public ShipmentReply Reprint(Shipment shipment, List<string> PackageIDsToPrint)
        {
            // Reprinting follows exactly the same path as shipping; the package ID list is passed
            // through to HandleShipment for each pass.
            return Ship(shipment, PackageIDsToPrint);
        }

        internal void PrintLabel(Shipment shipment, ShipmentReply reply, LabelPrinter printer, string fileName, DocumentFormatType documentFormatType = DocumentFormatType.None)
        {
            // The initial value is always replaced by the result of the before event.
            var eventLink = true;

            // The same dictionary instance is passed to both the before and the after event, so
            // after-event handlers see the shipment, reply, file name and printer under these
            // keys, including anything a before handler changed.
            var eventData = new Dictionary<string, object>
            {
                {"Object", shipment},
                {"REPLY_OBJECT", reply},
                {"FILE_NAME", fileName},
                {"PRINTER", printer}
            };

            // A false result skips everything silently: no print, no after event and no exception.
            eventLink = _LinkIntegration.FireBeforeEvent(eventData, "PELVAVIO_BEFORE_PRINT_LABEL");
            if (eventLink)
            {
                // The label file must already exist; otherwise the buffer-missing message is
                // logged and thrown.
                if (File.Exists(fileName))
                {
                    IPrintDocumentService printService = Container.Resolve<IPrintDocumentService>();
                    // Rejects drive-letter paths: "C:\labels" (longer than three characters with
                    // ':' second) throws, while "\\server\queue" passes. This check sits outside
                    // the try block, so its exception is not wrapped in the unable-to-print
                    // message.
                    if (printer.PrinterUNC.Length > 3 && printer.PrinterUNC[1] == ':')
                        throw new Exception(Resources.PELVAVIOShippingProvider.PRINT_FILE_PATH_NOT_UNC);

                    // Sets how many times the print loop below sends the document; each send
                    // carries Copies = 1.
                    int repeats = 1;

                    // Defaults, may be changed below
                    PrintDocument doc = new PrintDocument()
                    {
                        DocumentType = PrintDocumentType.LABEL_PDF,
                        Copies = 1,
                        FileName = fileName,
                        PrinterUNC = printer.PrinterUNC,
                        PrinterName = printer.QueueName
                    };

                    try
                    {
                        // Get the print document type
                        switch (printer.LabelType)
                        {
                            // Maps the printer's label type to a print document type: PNG sizes to
                            // LABEL_PNG, Zebra types to RAW and Eltron types to LABEL_EPL. Any
                            // other label type throws, and the catch below rewraps that error.
                            case LabelTypes.PNG4x6:
                            case LabelTypes.PNG4x9:
                            case LabelTypes.PNG4x8:
                            case LabelTypes.PNG3_5x5:
                                doc.DocumentType = PrintDocumentType.LABEL_PNG;
                                break;
                            case LabelTypes.Zebra188:
                            case LabelTypes.Zebra288:
                            case LabelTypes.Zebra388:
                            case LabelTypes.Zebra488:
                                doc.DocumentType = PrintDocumentType.RAW;
                                break;
                            case LabelTypes.Eltron199:
                            case LabelTypes.Eltron299:
                            case LabelTypes.Eltron399:
                            case LabelTypes.Eltron499:
                                doc.DocumentType = PrintDocumentType.LABEL_EPL;
                                break;
                            default:
                                string errorDescription = Resources.PELVAVIOShippingProvider.LABELTYPE_ERROR_MESSAGE;
                                errorDescription = errorDescription.Replace("{PLACEHOLDER1}", printer.LabelType.ToString());
                                throw new Exception(errorDescription);
                        }

                        // A PDF format overrides the label-type mapping with XPS, but only after
                        // the label type has passed the switch, so an unsupported label type still
                        // fails even for PDF.
                        if (documentFormatType == DocumentFormatType.PDF)
                        {
                            doc.DocumentType = PrintDocumentType.XPS;
                        }

                        if (doc.DocumentType != PrintDocumentType.LABEL_PDF)
                        {
                            // After printing, the after event fires only when nothing in this
                            // block threw.
                            for (int i = 1; i <= repeats; i++)
                            {
                                printService.Print(doc);
                            }
                        }

                        // do the event
                        _LinkIntegration.FireAfterEvent(eventData, "PELVAVIO_AFTER_PRINT_LABEL");
                    }
                    catch (Exception ee)
                    {
                        // Every failure inside the try, including the label-type error and
                        // exceptions from after-event handlers, is logged in full and rethrown.
                        // The new message is the label-specific text, a newline, then the inner
                        // message, and the original exception is kept as the inner exception.
                        Log(ee.ToString());

                        string errorMessage = Resources.PELVAVIOShippingProvider.PRINT_UNABLE_TO_PRINT_LABEL;
                        errorMessage = errorMessage.Replace("{PLACEHOLDER1}", fileName);

                        throw new Exception(errorMessage + Environment.NewLine + ee.Message, ee);
                    }
                }
                else
                {
                    // Reached when the label file is missing.
                    string errorMessage = Resources.PELVAVIOShippingProvider.PRINT_LABEL_REPORT_BUFFER_MISSING;
                    errorMessage = errorMessage.Replace("{PLACEHOLDER1}", fileName);

                    Log(errorMessage, Priority.Medium, TraceEventType.Verbose, 0);
                    throw new Exception(errorMessage);
                }

            }
        }

        /// <summary>
        /// Prints a file to a report printer. A null shipment is replaced with an empty one, so
        /// event handlers always receive a shipment object.
        /// </summary>
        internal void PrintReport(ReportPrinters printer, string fileName, int copies = 1, Shipment s = null, DocumentFormatType documentFormatType = DocumentFormatType.None)
        {
            // default if we are using the reprint screen, this comes pre-loaded
            if (s == null)
                s = new Shipment();

            if (File.Exists(fileName))
            {
                IPrinters printers = Container.Resolve<IPrinters>();
                IPrintDocumentService printService = Container.Resolve<IPrintDocumentService>();
                // Same drive-letter rejection as PrintLabel, thrown before any event fires.
                if (printer.PrinterUNC.Length > 3 && printer.PrinterUNC[1] == ':')
                    throw new Exception(Resources.PELVAVIOShippingProvider.PRINT_FILE_PATH_NOT_UNC);

                // Defaults, may be changed below
                PrintDocument doc = new PrintDocument()
                {
                    DocumentType = PrintDocumentType.LABEL_PDF,
                    Copies = 1,
                    FileName = fileName,
                    PrinterUNC = printer.PrinterUNC,
                    PrinterName = printer.QueueName
                };
                // Only the format decides the type: PDF gives XPS, and every other value,
                // including None, gives RAW.
                switch (documentFormatType)
                {
                    case DocumentFormatType.PDF:
                        doc.DocumentType = PrintDocumentType.XPS;
                        break;
                    default:
                        doc.DocumentType = PrintDocumentType.RAW;
                        break;
                }

                try
                {
                    var eventLink = true;

                    var eventData = new Dictionary<string, object>
                    {
                        {"Object", doc},
                        {"SHIPMENT_OBJECT", s },
                        {"FILE_NAME", fileName}
                    };

                    // Handlers receive the PrintDocument itself under "Object", so changes they
                    // make to its properties reach the print call. A false result returns without
                    // printing and without the after event.
                    eventLink = _LinkIntegration.FireBeforeEvent(eventData, "PELVAVIO_BEFORE_PRINT_DOCUMENT");
                    if (!eventLink) return;

                    // Prints the document copies times; copies of zero or less prints nothing, yet
                    // the after event still fires. With more than one copy, a 250 ms pause follows
                    // every print, including the last one.
                    for (int i = 1; i <= copies; i++)
                    {
                        printService.Print(doc);
                        if (copies > 1)
                        {
                            Thread.Sleep(250);
                        }
                    }

                    // do the event
                    _LinkIntegration.FireAfterEvent(eventData, "PELVAVIO_AFTER_PRINT_DOCUMENT");
                }
                catch (Exception e)
                {
                    // Failures from printing or from either event are logged and rethrown with the
                    // printer-error text, and the original exception is kept as the inner
                    // exception.
                    Log(e.ToString());

                    string errorMessage = Resources.PELVAVIOShippingProvider.PRINT_PRINTER_ERROR;
                    errorMessage = errorMessage.Replace("{PLACEHOLDER1}", e.Message);

                    throw new Exception(errorMessage, e);
                }
            }
            else
            {
                // Reached when the report file is missing.
                string errorMessage = Resources.PELVAVIOShippingProvider.PRINT_LABEL_REPORT_BUFFER_MISSING;
                errorMessage = errorMessage.Replace("{PLACEHOLDER1}", fileName);

                Log(errorMessage, Priority.Medium, TraceEventType.Verbose, 0);
                throw new Exception(errorMessage);
            }
        }

        public ShipmentReply ProcessErrorDocuments(Shipment shipment, List<PELVAVIOMessage> errors)
        {
            // A null shipment, null errors or an empty error list return this empty reply with
            // Error left false.
            ShipmentReply reply = new ShipmentReply();

            if (shipment != null && errors != null && errors.Count > 0)
            {
                try
                {
                    // The caller's shipment is marked as errored in place, so the change is
                    // visible after return.
                    if (shipment.Status != ShipmentStatus.ERROR)
                    {
                        shipment.Status = ShipmentStatus.ERROR;
                    }
                    bool isReturns = false;

                    if (shipment.Returns != null && shipment.Returns.Enabled)
                    {
                        isReturns = true;
                    }

                    // The reply is rebuilt with Error set to true whatever happens afterwards.
                    reply = new ShipmentReply()
                    {
                        Error = true,
                        Shipment = shipment,
                        ConsignmentNumber = shipment.ConsignmentNumber
                    };
                    // For a returns shipment, messages go on the return reply; otherwise they go
                    // on the main reply. In both cases the list is replaced with a fresh one
                    // holding the given errors.
                    if (isReturns)
                    {
                        reply.ReturnReply.ReplyMessages = new List<PELVAVIOMessage>();
                        reply.ReturnReply.ReplyMessages.AddRange(errors);
                    }
                    else
                    {
                        reply.ReplyMessages = new List<PELVAVIOMessage>();
                        reply.ReplyMessages.AddRange(errors);
                    }

                    List<PrintItem> printItems = new List<PrintItem>();
                    List<PrintResponse> printResponses = new List<PrintResponse>();
                    bool printError = false;

                    if (isReturns)
                    {
                        // Whether anything prints depends on the PrintErrorLabel flag of the
                        // printer matching the shipment kind. When it is false, the reply carries
                        // the messages and nothing is printed.
                        printError = shipment.Printers.ReturnLabelPrinter.PrintErrorLabel;
                    }
                    else
                    {
                        printError = shipment.Printers.LabelPrinter.PrintErrorLabel;
                    }

                    if (printError)
                    {
                        // Error labels are queued first, then error documents, but documents only
                        // when at least one outbound, RalriNia or return document flag is set.
                        CreateErrorLabel(shipment, errors, ref printItems);
                        if (shipment.Documents.OutboundCommericalInvoice ||
                            shipment.Documents.OutboundConsignmentNote ||
                            shipment.Documents.RalriNiaCommercialInvoice ||
                            shipment.Documents.RalriNiaConsignmentNote ||
                            shipment.Documents.ReturnCommercialInvoice ||
                            shipment.Documents.ReturnConsignmentNote)
                        {
                            CreateErrorDocument(shipment, errors, ref printItems);
                        }

                        if (printItems != null && printItems.Count > 0)
                        {
                            try
                            {
                                // A print failure does not fail the method: its message is
                                // appended to the matching message list, and the reply already has
                                // Error set to true. An empty package ID list is passed to the
                                // response handler.
                                printResponses = _PrintManager.PrintDocuments(printItems);
                                HandlePrintResponses(ref shipment, printResponses, new List<string>() { }, ref reply);
                            }
                            catch (Exception ex)
                            {
                                Log(ex.ToString());
                                if (isReturns)
                                {
                                    reply.ReturnReply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
                                }
                                else
                                {
                                    reply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
                                }
                            }

                        }
                        reply.Shipment = shipment;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures outside the print step, such as building labels or reading
                    // printer settings; the message is appended to the main reply's list.
                    Log(ex.ToString());
                    reply.Error = true;
                    reply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
                }
            }

            return reply;

        }

        public ShipmentReply Ship(Shipment shipment, List<string> PackageIDsToPrint)
        {
            // Paired with "End Ship" below; both lines run even when the shipment is null.
            LogPerformance("Start Ship");

            // A null shipment returns this empty reply without an error.
            ShipmentReply reply = new ShipmentReply();

            // If we have an shipment
            if (shipment != null)
            {
                try
                {
                    // Defaults to one pass; RalriNia copies set the count first, and multiple
                    // returns with more than one copy override it, so a return count wins when
                    // both are set.
                    int totalShipmentsIterations = 1;

                    // Note: Run RalriNia before Hybrid

                    //this section will determine if we are running a RalriNia and setup multiple iterations
                    bool isRalrinia = false;

                    // RalriNia copies greater than one set the number of passes; null or one copy
                    // keeps a single pass.
                    if (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
                    {
                        isRalrinia = true;

                        // Determined if this is a one box ralrinia
                        if (shipment.GroupShipment.RalriNia.Copies != null && shipment.GroupShipment.RalriNia.Copies > 1)
                        {
                            totalShipmentsIterations = (shipment.GroupShipment.RalriNia.Copies ?? 1);
                        }
                    }

                    bool isReturn = false;

                    // Handle Hybrids / Returns
                    if (shipment.Returns != null && shipment.Returns.Enabled)
                    {
                        isReturn = true;
                        // For example, RalriNia copies of 3 together with multiple returns of 2
                        // copies give 2 passes.
                        if (shipment.Returns.MultipleReturns && shipment.Returns.Copies > 1)
                        {
                            totalShipmentsIterations = shipment.Returns.Copies;
                        }

                        // Returns Only
                        if (!string.IsNullOrWhiteSpace(shipment.ConsignmentNumber) && !shipment.Returns.ReturnsOnly)
                        {
                            // Unless the shipment is returns-only, an existing consignment number
                            // is cleared so the outbound side gets a new number.
                            shipment.ConsignmentNumber = string.Empty;
                        }

                    }

                    // If the ship date is todays, send the date with the current time
                    if (shipment.ShipDate == DateTime.Today)
                    {
                        // DateTime.Today has no time of day, so only a ship date set to exactly
                        // midnight today gets the current time; a date that already carries a time
                        // is left unchanged.
                        shipment.ShipDate = DateTime.Now;
                    }

                    // Document types and routing are set once on the original before the loop, so
                    // every clone starts from the same routing and status.
                    SetDocumentTypes(ref shipment, isReturn, isRalrinia);

                    // Always get the routing information before starting, as this holds the status of the shipment
                    GetShipmentRoutingInfo(ref shipment, isReturn);

                    // Put the Shipment creation into a loop so that hybrid shipments 
                    // can call the exact same service and not have inconsistencies with the data
                    for (int shipmentCounter = 0; shipmentCounter < totalShipmentsIterations; shipmentCounter++)
                    {
                        // Clone the Shipment so that in the event there is an error or data is changed we 
                        // have access to the Shipment as it went into this call
                        LogPerformance("Start Clone Shipment");
                        // Each pass works on a fresh clone, leaving the original unchanged by
                        // HandleShipment. ShipDate and BatchDatabaseID are then reassigned from
                        // the original.
                        Shipment clone = shipment.CloneObject();
                        clone.ShipDate = shipment.ShipDate;
                        if (shipment.BatchDatabaseID.HasValue) { clone.BatchDatabaseID = shipment.BatchDatabaseID; }
                        LogPerformance("End Clone Shipment");

                        // if we have iterated more than once and we have no consignment number
                        // the intent is to generate a new consignment number.
                        // we will just make sure that this is blank in that scenario
                        if (shipmentCounter > 0 && !string.IsNullOrWhiteSpace(clone.ConsignmentNumber))
                        {
                            // Passes after the first always start without a consignment number;
                            // only the first pass may keep an existing one.
                            clone.ConsignmentNumber = string.Empty;
                        }

                        // Note: HandleShipment changes the status etc.
                        ShipmentReply shipmentReply = HandleShipment(ref clone, PackageIDsToPrint, isRalrinia, isReturn);

                        // A null reply from HandleShipment skips all merging for that pass, and
                        // the loop moves on.
                        if (shipmentReply != null)
                        {
                            // The first successful pass's clone becomes reply.Shipment, and its
                            // consignment numbers are copied back to the original. Later passes
                            // only update the status on reply.Shipment, so their other clone data
                            // does not reach the reply.
                            if (shipmentCounter == 0)
                            {
                                // Set the reply status
                                reply.Shipment = clone;
                                shipment.ConsignmentNumber = clone.ConsignmentNumber;

                                if (isReturn) shipment.Returns.ConsignmentNumber = clone.Returns.ConsignmentNumber;
                            }
                            else
                            {
                                reply.Shipment.Status = clone.Status;
                            }
                            // The original's status follows the most recent pass.
                            shipment.Status = clone.Status;

                            #region Determined if we need to handle new messages

                            // Messages from every pass are accumulated; later passes append to
                            // earlier ones.
                            if (shipmentReply.ReplyMessages != null && shipmentReply.ReplyMessages.Count > 0)
                            {
                                reply.ReplyMessages.AddRange(shipmentReply.ReplyMessages);
                            }

                            if (shipmentReply.ReturnReply.ReplyMessages != null && shipmentReply.ReturnReply.ReplyMessages.Count > 0)
                            {
                                reply.ReturnReply.ReplyMessages.AddRange(shipmentReply.ReturnReply.ReplyMessages);
                            }
                            #endregion

                            if (shipmentReply.DoNotDisplayError)
                            {
                                reply.DoNotDisplayError = true;
                            }

                            // determine if we are to continue with any following shipments
                            if (shipmentReply.Error)
                            {
                                // The first error, main or return, stops further passes. The
                                // failing pass's consignment numbers are not recorded, and rating
                                // is skipped.
                                reply.Error = true;
                                break;
                            }
                            if (shipmentReply.ReturnReply.Error)
                            {
                                reply.ReturnReply.Error = true;
                                break;
                            }

                            // ralrinia
                            if (isRalrinia)
                            {
                                // Each pass's number is appended to both the reply's shipment and
                                // the original, and reply.ConsignmentNumber ends as the last
                                // pass's number. For example, passes producing A, B and C append
                                // A, B, C, and ConsignmentNumber is C.
                                reply.Shipment.GroupShipment.RalriNia.ConsignmentNumbers.Add(shipmentReply.Shipment.ConsignmentNumber);

                                reply.ConsignmentNumber = shipmentReply.Shipment.ConsignmentNumber;
                                shipment.GroupShipment.RalriNia.ConsignmentNumbers.Add(shipmentReply.Shipment.ConsignmentNumber);
                            }
                            else if (isReturn)
                            {
                                // For returns, the consignment numbers from every pass accumulate
                                // on the return reply.
                                reply.ReturnReply.ConsignmentNumbers.AddRange(shipmentReply.ReturnReply.ConsignmentNumbers);
                            }
                            else
                            {
                                // For plain shipments, the reply keeps the number from the latest
                                // pass.
                                reply.ConsignmentNumber = shipmentReply.ConsignmentNumber;
                            }

                            // Rating while shipping applies only to plain outbound shipments that
                            // had no error; returns and RalriNia shipments are never rated here.
                            if (!reply.Error && !reply.ReturnReply.Error && !isReturn && !isRalrinia)
                            {
                                var p = false;
                                // Rating runs only when the profile item is enabled and its
                                // boolean value is true.
                                if (_ProfileService.ProfileItemEnabled("RatingWhileShipping-73E6-4B14-816-6A3B7"))
                                {
                                    var v = _ProfileService.ProfileGetBool("RatingWhileShipping-73E6-4B14-816-6A3B7");
                                    p = v;
                                }

                                if (p)
                                {
                                    // Rating runs on the original shipment with rating forced on.
                                    // Rated mirrors the absence of an error, and the reply gets a
                                    // clone of the resulting rating along with the rate reply.
                                    shipment.Rating.Enabled = true;
                                    Rate r = new Rate(_EventAggregator, Container, _Logger);
                                    var rateReply = r.RateShipment(shipment);
                                    if (!rateReply.Error) rateReply.Rated = true; else rateReply.Rated = false;

                                    reply.Shipment.Rating = shipment.Rating.CloneObject();
                                    reply.RateReply = rateReply;
                                }

                            }
                        }
                    }

                    // After all passes, a garbage collection is forced when the reply's shipment
                    // resolves to XPS printing. reply.Shipment may be null if no pass produced a
                    // reply, and the helper returns false in that case.
                    if (DetermineIfXPSPrinting(reply.Shipment, isRalrinia, isReturn))
                    {
                        GC.Collect();
                    }

                }
                catch (Exception ex)
                {
                    // Any failure, including during setup before the loop, is logged and appended
                    // to the main messages with Error set to true; messages and numbers gathered
                    // from completed passes stay on the reply.
                    Log(ex.ToString());
                    reply.Error = true;
                    reply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
                }

            }

            LogPerformance("End Ship");

            return reply;
        }

        /// <summary>
        /// Returns true only when XPS printing is configured and the resolved format is PDF; a null
        /// shipment, documents or printers give false.
        /// </summary>
        private bool DetermineIfXPSPrinting(Shipment shipment, bool isRalrinia, bool isReturn)
        {
            bool result = false;

            // the shipment could come null due to error
            // the printer settings could come back null as well..
            // this validation saves us from an exception that will hide the error message 
            if (shipment != null &&
                shipment.Documents != null &&
                shipment.Printers != null)
            {
                // A null configuration value converts to false; a string other than "true" or
                // "false" throws a FormatException, which callers must handle.
                bool xpsPrinting = Convert.ToBoolean(GetConfigurationItemValue("XPS Printing"));
                DocumentFormatType labelType = DocumentFormatType.None;

                // if xps printing is enabled take the printer label that is being used 
                // and configure it as a pdf to be opened into memory as an XPSDocument
                // rather than a physical file

                if (xpsPrinting)
                {
                    // no matter the printer selection
                    // if there are any documents selected, print as xps
                    if (shipment.Documents.ACSDocument ||
                        shipment.Documents.RalriNiaCommercialInvoice ||
                        shipment.Documents.RalriNiaConsignmentNote ||
                        shipment.Documents.OutboundCommericalInvoice ||
                        shipment.Documents.OutboundConsignmentNote ||
                        shipment.Documents.ReturnCommercialInvoice ||
                        shipment.Documents.ReturnConsignmentNote ||
                        isRalrinia) // medpaks always have clcn
                    {
                        // Any selected document, or any RalriNia shipment, forces PDF regardless
                        // of the printer's label type.
                        labelType = DocumentFormatType.PDF;
                    }
                    else if (isReturn)
                    {
                        if (shipment.Printers.ReturnLabelPrinter != null)
                        {
                            // A returns shipment without a return label printer leaves the format
                            // as None, so the result is false.
                            labelType = DetermineDocumentFormatType(shipment.Printers.ReturnLabelPrinter.LabelType);
                        }
                    }
                    else // normal
                    {
                        // Plain shipments take the format from the main label printer's label
                        // type.
                        labelType = DetermineDocumentFormatType(shipment.Printers.LabelPrinter.LabelType);
                    }

                    // if we are printing an xps document tell return that we need to do a clean up
                    if (labelType == DocumentFormatType.PDF)
                    {
                        result = true;
                    }
                }

            }

            // False unless XPS printing is enabled and the chosen format is PDF.
            return result;
        }

    }
}
