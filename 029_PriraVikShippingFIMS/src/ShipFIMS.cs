/*
 * Creates a single-package international mail shipment through a label web service and turns its
 * reply into a ShipmentReply with saved and printed labels. CreateFIMSShipment first checks the
 * package count. It then maps the shipment's sender, recipient, package, printer and service
 * settings onto a labelRequestType. The request passes through three ITransactionProcessingService
 * hooks (before creation, before send, after send), any of which can cancel, and the last two can
 * also replace the request or the response around TransactionHelper.GetLabel. A successful reply
 * is saved under the labels folder, optionally with an extra ZPL block from AddDocTabZPL, then
 * printed and published on the event aggregator. Deleting only publishes a database-delete event,
 * and both rating methods always return an error reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Shipping.FIMS.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using Message = PriraVik.BusinessObjects.Shipping.Message;

namespace PriraVik.Shipping.FIMS
{
    /// <summary>
    /// Implements both the shipping engine and rating interfaces; only CreateFIMSShipment reaches
    /// the web service, through a TransactionHelper built per call from the shared aggregator and
    /// container.
    /// </summary>
    public class ShipFIMS : IFIMSShippingEngine, IRate
    {
        /// <summary>
        /// Resolves both IPrintDocumentService and the transaction processing hooks; when it is
        /// null, the three hook helpers skip their hooks and report no cancellation.
        /// </summary>
        private IUnityContainer _container;
        private IEventAggregator _eventAggregator;
        private ILogger _logger = null;
        private WSSettings _webServiceSettings;

        /// <summary>
        /// Stores the injected services as given; WebServiceSettings stays null until set through
        /// its property.
        /// </summary>
        public ShipFIMS(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;
        }

        public IUnityContainer Container
        {
            get { return _container; }
        }

        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
        }

        public PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger
        {
            get { return _logger; }
        }

        public WSSettings WebServiceSettings
        {
            get { return _webServiceSettings; }
            set { _webServiceSettings = value; }
        }

        /// <summary>
        /// Returns a reply whose Error flag and Messages report any failure. A cancel from the
        /// first hook returns a fresh error reply with no message, while cancels from the later
        /// hooks return a fresh reply carrying "User Canceled".
        /// </summary>
        public ShipmentReply CreateFIMSShipment(Shipment shipment)
        {
            ShipmentReply results = new ShipmentReply();
            // Decides later whether a ZPL reply gets the extra doc-tab block from AddDocTabZPL
            // before it is saved.
            bool DoMileStone = false;

            results.ShipDate = shipment.ShipDate;

            // Only one package is supported; a PackageCount of 2 or more fails before any hook
            // runs or any transaction GUID is made.
            if (shipment.PackageCount > 1)
            {
                results.Error = true;
                results.Messages.Add(new Message(MessageType.Error, "Multiple piece packages are not supported for PriraVik International Mail Service®.", "", 1));
                return results;
            }

            // One GUID ties together all three hook calls for this shipment.
            string TransactionGUID = System.Guid.NewGuid().ToString();
            bool Cancelled = false;

            // The first hook receives the raw Shipment; a cancel here returns before any request
            // is built.
            Cancelled = BeforeTransactionCreated("SHIP", TransactionGUID, shipment);
            if (Cancelled)
            {
                ShipmentReply cancelledResult = new ShipmentReply();
                cancelledResult.Error = true;
                return cancelledResult;
            }

            // Customer code and service id come from the shipment's FIMS settings and go into the
            // request unchanged.
            string CustomerCode = shipment.FIMS.CustomerCode;
            string ServiceID = shipment.FIMS.ServiceID;

            labelRequestTypeShipper Sender = new labelRequestTypeShipper();

            // When the alternate return address is enabled, it replaces the sender entirely on the
            // label request; the shipper email is sent empty in both branches.
            if (shipment.AlternateReturnAddress.IsEnabled)
            {
                Sender.company = shipment.AlternateReturnAddress.CompanyName;
                Sender.name = shipment.AlternateReturnAddress.ContactName;
                Sender.address1 = shipment.AlternateReturnAddress.Address1;
                Sender.address2 = shipment.AlternateReturnAddress.Address2;
                Sender.city = shipment.AlternateReturnAddress.City;
                Sender.state = shipment.AlternateReturnAddress.State;
                Sender.zipCode = shipment.AlternateReturnAddress.Zip;
                Sender.country = shipment.AlternateReturnAddress.Country;
                Sender.email = "";
                Sender.phone = shipment.AlternateReturnAddress.Phone.CleanString();
            }
            else
            {
                Sender.company = shipment.Sender.CompanyName;
                Sender.name = shipment.Sender.ContactName;
                Sender.address1 = shipment.Sender.Address1;
                Sender.address2 = shipment.Sender.Address2;
                Sender.city = shipment.Sender.City;
                Sender.state = shipment.Sender.State;
                Sender.zipCode = shipment.Sender.Zip;
                Sender.country = shipment.Sender.Country;
                Sender.email = "";
                Sender.phone = shipment.Sender.Phone.CleanString();
            }
            
            // Unlike the shipper, the consignee carries the recipient's email; preCode is sent
            // empty.
            labelRequestTypeConsignee Receiver = new labelRequestTypeConsignee()
            {
                company = shipment.Recipient.CompanyName,
                name = shipment.Recipient.ContactName,
                address1 = shipment.Recipient.Address1,
                address2 = shipment.Recipient.Address2,
                city = shipment.Recipient.City,
                state = shipment.Recipient.State,
                zipCode = shipment.Recipient.Zip,
                country = shipment.Recipient.Country,
                phone = shipment.Recipient.Phone.CleanString(),
                email = shipment.Recipient.Email,
                preCode = ""
            };

            // A recipient tax number of type ValueAddedTaxNumber is sent on the shipper block, not the consignee
            // block; any other type or an empty number sends none.
            if (!String.IsNullOrEmpty(shipment.Recipient.TaxID.Number) && shipment.Recipient.TaxID.Type == TaxIDType.ValueAddedTaxNumber)
            {
                Sender.taxNo = shipment.Recipient.TaxID.Number;
            }

            // Only the first package is used, in line with the single-package check above.
            Package pkg = shipment.Packages[0];
            string Reference = pkg.References.CustomerReference;
            // Both weights derive from one value with a factor of 2.2: a package of 11 LBS gives 5
            // kg here and 11 lb below, and one of 2 KGS gives 2 kg and 4.4 lb. The kilogram value
            // drives the 2 kg service split, and the pound value goes to the request, the doc tab
            // and the reply.
            double pkgWeightKG = pkg.WeightType == WeightType.KGS ? pkg.Weight : pkg.Weight / 2.2;
            double pkgWeightLB = pkg.WeightType == WeightType.LBS ? pkg.Weight : pkg.Weight * 2.2;
            ServiceType service = shipment.Service;
            
            // The labelSize, responseFormat and labelType set here are defaults that the printer
            // and service switches below overwrite in every case that does not return an error.
            // Declaration is converted by member name with Enum.Parse, so the shipment's
            // declaration value must name a member that exists in labelRequestTypeDeclaration, or
            // Enum.Parse throws.
            labelRequestType labelReq = new labelRequestType()
            {
                airWaybill = shipment.FIMS.AWB,
                custCode = CustomerCode,
                serviceId = ServiceID,
                shipper = Sender,
                consignee = Receiver,
                pkgWeight = pkgWeightLB.ToString(),
                parcelId = "",

                declaration = (labelRequestTypeDeclaration)Enum.Parse(typeof(labelRequestTypeDeclaration), shipment.FIMS.Declaration.ToString()),
                labelSize = labelRequestLabelSize.SixInch,
                labelSource = "42",
                labelType = labelRequestTypeLabelType.MailViewLite,
                responseFormat = labelRequestTypeResponseFormat.ZPL,
                shipperReference = Reference
            };


            // Maps the label printer type to the requested reply format (ZPL, PDF or PNG) and a
            // six- or eight-inch size. For example, PDF4x8Stealth requests PDF at EightInch and
            // PNG4x6 requests PNG at SixInch. Any type not listed fails here, before the web call.
            LabelTypes LabelType = shipment.PrinterSettings.LabelPrinter.LabelType;
            switch (LabelType)
            {
                // Among the ZPL types, only this case and ZPLII8x6Stealth set DoMileStone;
                // ZPLII4x6Stealth and Zebra288 get the plain label.
                case LabelTypes.Zebra188:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.ZPL;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    DoMileStone = true;
                    break;
                case LabelTypes.ZPLII4x6Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.ZPL;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.Zebra288:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.ZPL;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.ZPLII8x6Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.ZPL;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    DoMileStone = true;
                    break;
                case LabelTypes.PDF4x6:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PDF4x6Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PDF4x8:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.PDF4x8Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.PDF75x45:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PDF75x45Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PDF4x8_75x75:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.PDF4x8_75x75Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PDF;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.PNG4x6:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PNG;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PNG4x6Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PNG;
                    labelReq.labelSize = labelRequestLabelSize.SixInch;
                    break;
                case LabelTypes.PNG4x8:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PNG;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                case LabelTypes.PNG4x8Stealth:
                    labelReq.responseFormat = labelRequestTypeResponseFormat.PNG;
                    labelReq.labelSize = labelRequestLabelSize.EightInch;
                    break;
                default:
                    results.Error = true;
                    results.Messages.Add(new Message(MessageType.Error, "Selected label Type " + LabelType.ToString() + " not valid for PriraVik International Mail Service®.", "", 1));
                    return results;                    
            }

            // Missing dimensions are sent as "0" for all three sides rather than left empty.
            if (pkg.Dimensions != null)
            {
                labelReq.pkgLength = pkg.Dimensions.Length.ToString();
                labelReq.pkgHeight = pkg.Dimensions.Height.ToString();
                labelReq.pkgWidth = pkg.Dimensions.Width.ToString();
            }
            else
            {
                labelReq.pkgLength = "0";
                labelReq.pkgHeight = "0";
                labelReq.pkgWidth = "0";
            }


            // serviceText appears only on the doc tab, and every non-error branch below sets it.
            string serviceText = "";
            switch (service)
            {
                case ServiceType.InternationalMailServiceStandard:
                    labelReq.labelType = labelRequestTypeLabelType.FIMS_Standard;
                    serviceText = "FIMS STANDARD";
                    break;
                // Premium splits on the kilogram weight at 2 kg inclusive. At 1.5 kg with
                // PremiumLegacy set, it requests FIMSPremium2KgOrLess and shows "FIMS PREMIUM";
                // without PremiumLegacy it requests MailViewLite and shows "PREM MILESTONE". At
                // 2.5 kg it always requests FIMSPremiumAbove2Kg.
                case ServiceType.InternationalMailServicePremium:
                    if (pkgWeightKG <= 2)
                    {
                        labelReq.labelType = shipment.FIMS.PremiumLegacy ? labelRequestTypeLabelType.FIMSPremium2KgOrLess : labelRequestTypeLabelType.MailViewLite;
                        serviceText = labelReq.labelType == labelRequestTypeLabelType.MailViewLite ? "PREM MILESTONE" : "FIMS PREMIUM";
                    }
                    else
                    {
                        labelReq.labelType = labelRequestTypeLabelType.FIMSPremiumAbove2Kg;
                        serviceText = "FIMS PREMIUM";
                    }
                    break;
                // MailView uses the same 2 kg boundary, so an 11 lb package (5 kg) requests
                // MailViewAbove2Kg; the doc tab text is the same on both sides of the boundary.
                case ServiceType.InternationalMailServiceMailView:
                    serviceText = "FIMS MAILVIEW";
                    if (pkgWeightKG <= 2)
                    {
                        labelReq.labelType = labelRequestTypeLabelType.MailView2KgOrLess;
                    }
                    else
                    {
                        labelReq.labelType = labelRequestTypeLabelType.MailViewAbove2Kg;
                    }
                    break;
                // Any other service fails here, before the web call.
                default:
                    results.Error = true;
                    results.Messages.Add(new Message(MessageType.Error, "Service Selected is not valid for PriraVik International Mail Service®.", "", 1));
                    return results;
            }

            decimal declaredValue = 0;
            List<labelRequestTypeCommodity> com = new List<labelRequestTypeCommodity>();

            // declaredValue adds each commodity's UnitValue.Amount once per item, so items of 10
            // and 15 give 25; it is used only as the doc tab's customs value. Each commodity also
            // becomes one request line, with its amount and item weight as text.
            foreach (Commodity c in shipment.International.Commodities.Items)
            {
                declaredValue = declaredValue + c.UnitValue.Amount;
                com.Add(new labelRequestTypeCommodity() {
                    currency = c.TransactionalCustomsCurrency,
                    originCountry = c.CountryOfManufacture,
                    description = c.Description,
                    tariffNo = c.HarmonizedCode,
                    value = c.UnitValue.Amount.ToString(),
                    weight = c.ItemWeight.Weight.ToString()
                });
            }

            labelReq.commodities = com.ToArray();
            labelReq.airWaybill = shipment.FIMS.AWB;

            // The same helper instance performs GetLabel and later saves the label files.
            TransactionHelper transReq = new TransactionHelper(_eventAggregator, _container);
            object currentTransaction = labelReq;
            // The hook receives the built request boxed in currentTransaction and may replace it.
            // The result is cast back below, so any replacement must still be a labelRequestType
            // or the cast throws.
            Cancelled = BeforeSendTransaction("RETURN_TAG_CREATE", TransactionGUID, shipment, ref currentTransaction);
            if (Cancelled)
            {
                ShipmentReply cancelledResult = new ShipmentReply();
                cancelledResult.Error = true;
                cancelledResult.Messages.Add(new Message(MessageType.Error, "User Canceled", "", 1));
                return cancelledResult;
            }

            labelReq = (labelRequestType)currentTransaction;

            labelResponseType labelResp;
            try
            {
                // Any exception from the web call becomes one error message holding the exception
                // text, and the after-send hook is then not run.
                labelResp = transReq.GetLabel(labelReq);
            }
            catch (Exception ex)
            {
                results.Error = true;
                results.Messages.Add(new Message(MessageType.Error, ex.Message, "", 1));
                return results;
            }

            object outputObject = labelResp;
            // The after-send hook sees the sent request and may swap the response. The replacement
            // is cast back to labelResponseType, and a null response falls through to the no-reply
            // branch at the end.
            Cancelled = AfterSendTransaction("RETURN_TAG_CREATE", TransactionGUID, shipment, labelReq, ref outputObject);
            if (Cancelled)
            {
                ShipmentReply cancelledResult = new ShipmentReply();
                cancelledResult.Error = true;
                cancelledResult.Messages.Add(new Message(MessageType.Error, "User Canceled", "", 1));
                return cancelledResult;
            }

            labelResp = (labelResponseType)outputObject;
            if (labelResp != null)
            {                
                // Any responseCode other than "1" is a failure: each returned error string becomes
                // its own message, and an empty errors array yields one generic message. In that
                // case nothing is saved, printed or published.
                if (labelResp.responseCode != "1")
                {                    
                    results.Error = true;
                    if (labelResp.errors.Length > 0)
                    {                        
                        foreach (string error in labelResp.errors)
                        {
                            results.Messages.Add(new Message(MessageType.Error, error, "", 1));
                        }
                    }
                    else
                    {
                        results.Messages.Add(new Message(MessageType.Error, "Error in FIMS Reply.", "", 1));
                    }
                    return results; 
                }

                #region "Reply Tracking"
                    // The master tracking number is the shipment's air waybill, while the single
                    // package tracking entry is the reply's parcelId; both use fixed FormID
                    // values.
                    results.MasterTrackingNumber = new TrackingNumbers()
                    {
                        Number = shipment.FIMS.AWB,
                        FormID = "0670"
                    };
                    results.TrackingNumber = new List<TrackingNumbers>();
                    results.TrackingNumber.Add(new TrackingNumbers()
                    {
                        Number = labelResp.parcelId,
                        FormID = "UPU"
                    });
                    // ShipmentID is left unset when the reply has an empty or null trackingNo.
                    if (labelResp.trackingNo != null && labelResp.trackingNo != "")
                    {
                        results.ShipmentID = labelResp.trackingNo;
                    }

                #endregion

                // The print service is resolved per shipment. The document starts as one copy for
                // the label printer's UNC path and queue, and DocumentType and FileName are set
                // per reply format below.
                var _printer = Container.Resolve<IPrintDocumentService>();
                Printer pr = shipment.PrinterSettings;
                PrintDocument pd = new PrintDocument()
                {
                    DocumentType = PrintDocumentType.PriraVikInternationalLabel,
                    Copies = 1,
                    PrinterUNC = pr.LabelPrinter.PrinterUNC,
                    PrinterName = pr.LabelPrinter.QueueName
                };

                string ext = "";
                // The file name is the labels folder, the current date as six digits in
                // month-day-year order, then the parcelId, with the extension added per format. A
                // second label for the same parcel on the same day therefore gets the same name.
                string filename = PriraVik.Client.Infrastructure.Paths.LabelsPath + "\\" + System.DateTime.Now.ToString("MMddyy");
                filename += labelResp.parcelId;
                DocTabData doc = new DocTabData();

                // The format is taken from the reply, not the request. PDF and PNG are saved
                // straight from the reply and printed; a format outside the three cases saves and
                // prints nothing.
                switch (labelResp.responseFormat)
                {
                    case labelResponseTypeResponseFormat.PDF:
                        ext = ".PDF";
                        transReq.SaveFile(labelResp, filename + ext);
                        pd.FileName = filename + ext;
                        pd.DocumentType = PrintDocumentType.ImagePDF;
                        _printer.Print(pd);
                        break;
                    case labelResponseTypeResponseFormat.PNG:
                        ext = ".PNG";
                        transReq.SaveFile(labelResp, filename + ext);
                        pd.FileName = filename + ext;
                        pd.DocumentType = PrintDocumentType.PNG;
                        _printer.Print(pd);
                        break;
                    case labelResponseTypeResponseFormat.ZPL:
                        ext = ".ZPLII";
                        // The doc tab gathers recipient fields, the package reference numbers, the
                        // summed declared value, the pound weight and the service text, plus the
                        // original label; ShipDate is written as MM/dd/yyyy.
                        if (DoMileStone)
                        {
                            doc = new DocTabData()
                            {
                                Country = shipment.Recipient.Country,
                                Address1 = shipment.Recipient.Address1,
                                AWB = shipment.FIMS.AWB,
                                Company = shipment.Recipient.CompanyName,
                                Contact = shipment.Recipient.ContactName,
                                CustomsValue = declaredValue.ToString(),
                                PriraVikTrack = labelResp.trackingNo,
                                Reference = labelReq.shipperReference,
                                Service = serviceText,
                                State = shipment.Recipient.State,
                                UPU = labelResp.parcelId,
                                Weight = pkgWeightLB.ToString(),
                                City = shipment.Recipient.City,
                                Department = shipment.Sender.Department,
                                PO = pkg.References.PONumber,
                                Error = false,
                                ErrorMsg = "",
                                Invoice = pkg.References.InvoiceNumber,
                                ShipDate = shipment.ShipDate.ToString("MM/dd/yyyy"),
                                OriginalLabel = labelResp.decodedlabel
                            };
                            // AddDocTabZPL either fills ModifiedLabel or sets Error with the
                            // exception text; it does not throw.
                            AddDocTabZPL(ref doc, labelReq.labelSize);
                        }
                        // A doc-tab failure returns an error before any file is saved or printed.
                        // Otherwise the modified ZPL string is saved in place of the reply's
                        // label.
                        if (DoMileStone && ext == ".ZPLII")
                        {
                            if (doc.Error)
                            {
                                results.Error = true;
                                results.Messages.Add(new Message(MessageType.Error, "Unable to add doctab." + Environment.NewLine + doc.ErrorMsg, "", 1));
                                return results; 
                            }
                            transReq.SaveFile(doc.ModifiedLabel, filename + ext);
                        }
                        else
                        {
                            transReq.SaveFile(labelResp, filename + ext);
                        }
                        pd.FileName = filename + ext;
                        pd.DocumentType = PrintDocumentType.ZPL;
                        _printer.Print(pd);
                        break;
                    default:
                        break;
                }

                // Only the one saved file name is returned. The total and billed weight are the
                // pound value converted to decimal, with no dimensional weight.
                results.LabelBuffers.Add(pd.FileName);
                results.Status = ShipmentStatus.Shipped;
                results.TotalShipmentWeight = (decimal)pkgWeightLB;
                results.Recipient = shipment.Recipient;
                results.Sender = shipment.Sender;
                results.Service = shipment.Service;
                results.PackageCount = 1;
                results.Charges.BilledWeight = results.TotalShipmentWeight;
                results.Charges.DimWeightUsed = false;
                results.TransactionPlatform = "FIMS";

                // The package reply reuses the parcelId tracking entry and copies the first
                // package's three references. Its ShipmentID comes from the shipment's
                // TransactionID, not from the web reply.
                PackageReply pkgReply = new PackageReply();
                pkgReply.TotalPackageWeight = results.TotalShipmentWeight;
                pkgReply.ShipmentID = shipment.TransactionID;
                pkgReply.Status = ShipmentStatus.Shipped;
                pkgReply.TrackingNumber = results.TrackingNumber[0];
                pkgReply.References.CustomerReference = shipment.Packages[0].References.CustomerReference;
                pkgReply.References.PONumber = shipment.Packages[0].References.PONumber;
                pkgReply.References.InvoiceNumber = shipment.Packages[0].References.InvoiceNumber;
                results.Packages.Add(pkgReply);
                // Subscribers to AfterShipmentEventEvent are told only about shipments that
                // reached this point, after saving and printing.
                _eventAggregator.GetEvent<AfterShipmentEventEvent>().Publish(new AfterShipmentEventPayload() { Shipment = shipment, Reply = results });
            }
            else
            {
                // A null reply is reported as no reply, including one set to null by the
                // after-send hook.
                results.Error = true;
                results.Messages.Add(new Message(MessageType.Error, "No Reply From PriraVik International Mail Web Service®.", "", 1));
            }

            return results;
        }

        /// <summary>
        /// Does not call the web service. It publishes the tracking numbers, delete method and
        /// open-ship index for database removal, then reports Deleted without error whatever the
        /// subscribers do.
        /// </summary>
        public DeleteReply DeleteFIMSShipment(DeleteShipment shipment)
        {
            PriraVik.BusinessObjects.Shipping.Events.DeletetShipmentArgs info = new PriraVik.BusinessObjects.Shipping.Events.DeletetShipmentArgs();
            info.DeleteMethod = shipment.DeleteMethod;
            info.TrackingNumber = shipment.TrackingNumber;
            info.MasterTrackingNumber = shipment.MasterTrackingNumber;
            info.OpenShipIndex = shipment.OpenShipID;
            _eventAggregator.GetEvent<DeleteShipmentFromDatabaseEvent>().Publish(info);

            DeleteReply results = new DeleteReply();
            results.Error = false;
            results.Status = ShipmentStatus.Deleted;

            return results;
        }

        /// <summary>
        /// Always fails with one error message; RateAll wraps the same kind of reply in a one-item
        /// list.
        /// </summary>
        public ShipmentReply Rate(Shipment s)
        {
            ShipmentReply results = new ShipmentReply();
            results.Error = true;
            results.Messages.Add(new Message(MessageType.Error, "Rating is not currently supported for\nPriraVik International Mail Web Service®.", "", 1));

            return results;
        }

        public List<ShipmentReply> RateAll(Shipment s)
        {
            List<ShipmentReply> results = new List<ShipmentReply>();
            ShipmentReply result = new ShipmentReply();
            result.Error = true;
            result.Messages.Add(new Message(MessageType.Error, "Rating is not currently supported for\nPriraVik International Mail Web Service®.", "", 1));
            results.Add(result);
            
            return results;
        }

        /// <summary>
        /// Runs the first hook with the shipment as input. Returns true only when a resolved
        /// processing service sets RequestCancel; with no container or no service it returns false.
        /// </summary>
        private bool BeforeTransactionCreated(string Name, string GUID, object inputObject, int index = 0)
        {
            bool result = false;

            if (_container != null)
            {
                // The processing service is resolved again on each hook call rather than cached.
                ITransactionProcessingService Transaction = _container.Resolve<ITransactionProcessingService>();

                if (Transaction != null)
                {
                    TransactionSendingEventArgs arg = new TransactionSendingEventArgs();
                    arg.InputObject = inputObject;
                    arg.TransactionProvider = "FIMS";
                    arg.TransactionGUID = GUID;
                    arg.TransactionName = Name;
                    arg.TransactionType = TransactionType.Shipment;
                    Transaction.BeforeTranslationOfObjectToTransaction(arg);
                    result = arg.RequestCancel;
                    inputObject = arg.InputObject;
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same pattern as BeforeTransactionCreated, but also hands the built request
        /// and package index to the service. The possibly replaced Transaction is written back
        /// through the ref parameter before the cancel flag is returned.
        /// </summary>
        private bool BeforeSendTransaction(string Name, string GUID, object inputObject, ref object transaction, int index = 0)
        {
            bool result = false;

            if (_container != null)
            {
                ITransactionProcessingService Transaction = _container.Resolve<ITransactionProcessingService>();

                if (Transaction != null)
                {
                    TransactionSendingEventArgs arg = new TransactionSendingEventArgs();
                    arg.TransactionProvider = "FIMS";
                    arg.InputObject = inputObject;
                    arg.TransactionGUID = GUID;
                    arg.TransactionName = Name;
                    arg.Transaction = transaction;
                    arg.PackageIndex = index;
                    arg.TransactionType = TransactionType.Shipment;
                    Transaction.BeforeSendTransaction(arg);
                    transaction = arg.Transaction;
                    result = arg.RequestCancel;
                }
            }

            return result;
        }

        /// <summary>
        /// Gives the service the input, the sent request and the response. Only OutputTransaction
        /// is written back through ref; OutputObject is set to null before the call and is not read
        /// afterwards.
        /// </summary>
        private bool AfterSendTransaction(string Name, string GUID, object inputObject, object transaction, ref object outputTransaction, int index = 0)
        {
            bool result = false;

            if (_container != null)
            {
                ITransactionProcessingService Transaction = _container.Resolve<ITransactionProcessingService>();

                if (Transaction != null)
                {
                    TransactionSendingEventArgs arg = new TransactionSendingEventArgs();
                    arg.InputObject = inputObject;
                    arg.TransactionGUID = GUID;
                    arg.TransactionName = Name;
                    arg.Transaction = transaction;
                    arg.TransactionProvider = "FIMS";
                    arg.OutputTransaction = outputTransaction;
                    arg.PackageIndex = index;
                    arg.OutputObject = null;
                    arg.TransactionType = TransactionType.Shipment;
                    Transaction.AfterSendTransaction(arg);
                    result = arg.RequestCancel;
                    outputTransaction = arg.OutputTransaction;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a block of ZPL field commands from the doc tab data, inserts it before the
        /// label's end-of-format command ^XZ, and stores the result in ModifiedLabel. Any
        /// exception, such as Trim reached on a null field, is caught into Error and ErrorMsg.
        /// </summary>
        private void AddDocTabZPL(ref DocTabData data, labelRequestLabelSize size)
        {
            try
            {
                // Six-inch labels shift every row down by 9 dots and eight-inch labels by 409. For
                // example, the Ref row's ^FO y is 1235 + 9 = 1244 on a six-inch label and 1235 +
                // 409 = 1644 on an eight-inch one.
                int SmallOffset = size == labelRequestLabelSize.SixInch ? 9 : 409;
                string Label = data.OriginalLabel;
                string modifiefLabel = "";
                // Each row pairs a caption at x 10, 300, 460 or 610 with its value 60 or 50 dots
                // to the right, using font 0 at the given height. ^FO sets the field origin, ^FD
                // the text and ^FS ends the field.
                modifiefLabel = "^FO10," + (1235 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDRef:^FS" + Environment.NewLine;
                // Reference, PO and Invoice pass through Truncate(20), and recipient, address and
                // city through Truncate(25); Department, Service, Country, State and the numbers
                // are inserted as they are.
                modifiefLabel += "^FO70," + (1235 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + (data.Reference).Truncate(20) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO10," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDPO:^FS" + Environment.NewLine;
                modifiefLabel += "^FO70," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + (data.PO).Truncate(20) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO300," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDDate:^FS" + Environment.NewLine;
                modifiefLabel += "^FO350," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.ShipDate + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO460," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDTo:^FS" + Environment.NewLine;
                // The To field shows the trimmed contact name, falling back to the trimmed company
                // name when the contact is blank.
                string Recipient = data.Contact.Trim() == "" ? data.Company.Trim() : data.Contact.Trim();
                modifiefLabel += "^FO510," + (1265 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + Recipient.Truncate(25) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO10," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDInv:^FS" + Environment.NewLine;
                modifiefLabel += "^FO70," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + (data.Invoice).Truncate(20) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO300," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDWgt: ^FS" + Environment.NewLine;
                modifiefLabel += "^FO350," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.Weight + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO460," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDAdd:^FS" + Environment.NewLine;
                modifiefLabel += "^FO510," + (1290 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + (data.Address1).Truncate(25) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO10," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDDept:^FS" + Environment.NewLine;
                modifiefLabel += "^FO70," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.Department + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO300," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDVal: ^FS" + Environment.NewLine;
                modifiefLabel += "^FO350," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.CustomsValue + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO460," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDCity:^FS" + Environment.NewLine;
                modifiefLabel += "^FO510," + (1315 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + (data.City).Truncate(25) + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO10," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDSvc:^FS" + Environment.NewLine;
                modifiefLabel += "^FO70," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.Service + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO300," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDCtry:^FS" + Environment.NewLine;
                modifiefLabel += "^FO350," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.Country + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO460," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDSt:^FS" + Environment.NewLine;
                modifiefLabel += "^FO510," + (1340 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.State + "^FS" + Environment.NewLine;
                // This row sits between the Ref row and the PO row; the ID and Trk values use a
                // smaller font height than the other fields.
                modifiefLabel += "^FO300," + (1245 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDID:^FS" + Environment.NewLine;
                modifiefLabel += "^FO350," + (1245 + SmallOffset).ToString() + "^A0N,19.7555555555556,^FWN^FD" + data.UPU + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO460," + (1245 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDTrk:^FS" + Environment.NewLine;
                modifiefLabel += "^FO510," + (1245 + SmallOffset).ToString() + "^A0N,19.7555555555556,^FWN^FD" + data.PriraVikTrack + "^FS" + Environment.NewLine;
                modifiefLabel += "^FO610," + (1245 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FDAWB:^FS" + Environment.NewLine;
                modifiefLabel += "^FO660," + (1245 + SmallOffset).ToString() + "^A0N,22.5777777777778,^FWN^FD" + data.AWB + "^FS" + Environment.NewLine;
                // The barcode encodes the tracking number when it is not empty and otherwise the
                // UPU parcel id. It is a Code 128 (^BC) field of height 28, placed at y 1215,
                // above the text rows.
                string barcodeinfo = data.PriraVikTrack == "" ? data.UPU : data.PriraVikTrack;
                modifiefLabel += "^FO225," + (1215 + SmallOffset).ToString() + "^BY3^BY2,1,0^BCN,28,N,N,N,N^FWN^^FD" + barcodeinfo + "^FS" + Environment.NewLine;
                // An inverted print orientation ^POI is switched to normal ^PON before the block
                // is added.
                if (Label.Contains("^POI")){
                    Label=Label.Replace("^POI","^PON");
                }
                // String.Replace inserts the block before every ^XZ, so a reply holding several
                // formats gets the block in each; a label without ^XZ is stored unchanged.
                Label = Label.Replace("^XZ",modifiefLabel + "^XZ");
                data.ModifiedLabel = Label;
            }
            catch (Exception ex)
            {
                data.Error = true;
                data.ErrorMsg = ex.Message;
            }
        }
    }
}
