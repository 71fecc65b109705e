/*
 * Turns shipments into printable output: an address label built from an express label reply, plus
 * consignment notes, invoices and an ACS dry ice document built as consignment batches.
 * CreateAddressLabel and CreateDocuments are the entry points; each document passes through a
 * before event that can cancel it, is serialized to XML, logged, sent to TransEdit and wrapped by
 * BuildPrintRequest into print items. BuildPrintRequest picks the format, file name and path from
 * the shipment's printers, and may add a PDF copy. The caller's printRequests list is shared
 * throughout: it is appended to, handed to event handlers, and read by DetermineACSPrinting.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Encryption;
using PriraVik.Languages;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.WebServices;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        #region Internals

        /// <summary>
        /// Needs at least one consignment with at least one consignment label, non-null Delivery
        /// and Sender, and a non-null PieceLabels collection; otherwise the indexing or the loop
        /// throws. Only the first consignment and its first label are cleaned.
        /// </summary>
        private void ModifyLabelFields(ref ExpressLabelResponse routing)
        {
            routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine1 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine1);
            routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine2 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine2);
            routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine3 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine3);
            routing.Consignments[0].ConsignmentLabels[0].Delivery.Name = CleanField(routing.Consignments[0].ConsignmentLabels[0].Delivery.Name);
            routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine1 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine1);
            routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine2 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine2);
            routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine3 = CleanField(routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine3);
            routing.Consignments[0].ConsignmentLabels[0].Sender.Name = CleanField(routing.Consignments[0].ConsignmentLabels[0].Sender.Name);
            routing.Consignments[0].ConsignmentLabels[0].SpecialInstructions = CleanField(routing.Consignments[0].ConsignmentLabels[0].SpecialInstructions);
            routing.Consignments[0].ConsignmentLabels[0].Delivery.ContactName = CleanField(routing.Consignments[0].ConsignmentLabels[0].Delivery.ContactName);
            routing.Consignments[0].ConsignmentLabels[0].Sender.ContactName = CleanField(routing.Consignments[0].ConsignmentLabels[0].Sender.ContactName);

            foreach (var piece in routing.Consignments[0].PieceLabels)
            {
                piece.PieceReference = CleanField(piece.PieceReference);
            }
        }

        /// <summary>
        /// Null, empty or whitespace input comes back as it was. Example: "Smith &amp;amp; Sons"
        /// becomes "Smith &amp; Sons". There is a single pass, so "&amp;amp;lt;" becomes "&amp;lt;"
        /// and is not decoded further.
        /// </summary>
        private string CleanField(string input)
        {
            var output = input;

            if (!string.IsNullOrWhiteSpace(input))
            {
                // Only "&amp;" is turned back into "&". Other entities stay as they are.
                output = output.Replace("&amp;", "&");
            }

            return output;
        }

        /// <summary>
        /// Blanks the account number and country on the first consignment label, depending on the
        /// "Print Account on Label" setting and who pays. With None the account is always cleared.
        /// With SenderOnly it is cleared only when the sender pays, and with ReceiverOnly only when
        /// the receiver pays. Any other value leaves the label unchanged.
        /// </summary>
        private void RemoveLabelFields(ref ExpressLabelResponse routing, Shipment ship)
        {
            var appliedvalue = PrintAccountOnLabelOptionType.SenderOnly;
            // The configured text is parsed by enum name, so it must match a
            // PrintAccountOnLabelOptionType member.
            Enum.TryParse(GetConfigurationItemValue("Print Account on Label"), out appliedvalue);
            switch (appliedvalue)
            {
                case PrintAccountOnLabelOptionType.None:
                    routing.Consignments[0].ConsignmentLabels[0].Account.AccountNumber = string.Empty;
                    routing.Consignments[0].ConsignmentLabels[0].Account.AccountCountryCode = string.Empty;
                    break;

                case PrintAccountOnLabelOptionType.SenderOnly:
                    if (ship.PaymentType.PaymentType == PaymentTypes.SENDER)
                    {
                        routing.Consignments[0].ConsignmentLabels[0].Account.AccountNumber = string.Empty;
                        routing.Consignments[0].ConsignmentLabels[0].Account.AccountCountryCode = string.Empty;
                    }
                    break;

                case PrintAccountOnLabelOptionType.ReceiverOnly:
                    if (ship.PaymentType.PaymentType == PaymentTypes.RECIEVER)
                    {
                        routing.Consignments[0].ConsignmentLabels[0].Account.AccountNumber = string.Empty;
                        routing.Consignments[0].ConsignmentLabels[0].Account.AccountCountryCode = string.Empty;
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies values from the request onto the first label of the reply, but only where the
        /// request has a non-blank value. A blank request field never overwrites what the reply
        /// already holds.
        /// </summary>
        private void AddMissingLabelFields(ref ExpressLabelResponse routing, PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ExpressLabelRequest req)
        {
            #region Special Instructions

            if (!string.IsNullOrWhiteSpace(req.Consignments[0].SpecialInstructions))
            {
                // CDATA wrappers are stripped here and for contact names and customer reference,
                // so the label shows plain text.
                routing.Consignments[0].ConsignmentLabels[0].SpecialInstructions = RemoveCDATA(req.Consignments[0].SpecialInstructions);
            }

            #endregion Special Instructions

            #region Address Line 3 - Sender may not be there, but it has to be validated

            if (!string.IsNullOrWhiteSpace(req.Consignments[0].Sender.AddressLine3))
            {
                routing.Consignments[0].ConsignmentLabels[0].Sender.AddressLine3 = req.Consignments[0].Sender.AddressLine3;
            }

            if (!string.IsNullOrWhiteSpace(req.Consignments[0].Delivery.AddressLine3))
            {
                routing.Consignments[0].ConsignmentLabels[0].Delivery.AddressLine3 = req.Consignments[0].Delivery.AddressLine3;
            }

            #endregion Address Line 3 - Sender may not be there, but it has to be validated

            #region Contact names

            if (!string.IsNullOrWhiteSpace(req.Consignments[0].Sender.ContactName))
            {
                routing.Consignments[0].ConsignmentLabels[0].Sender.ContactName = RemoveCDATA(req.Consignments[0].Sender.ContactName);
            }
            if (!string.IsNullOrWhiteSpace(req.Consignments[0].Delivery.ContactName))
            {
                routing.Consignments[0].ConsignmentLabels[0].Delivery.ContactName = RemoveCDATA(req.Consignments[0].Delivery.ContactName);
            }

            #endregion Contact names

            #region Custom Reference

            if (!string.IsNullOrWhiteSpace(req.Consignments[0].ConsignmentIdentity.CustomerReference))
            {
                routing.Consignments[0].ConsignmentLabels[0].CustomerReference = RemoveCDATA(req.Consignments[0].ConsignmentIdentity.CustomerReference);
            }

            #endregion Custom Reference
        }

        /// <summary>
        /// Removes every CDATA start and end marker anywhere in the text, not only at the ends.
        /// Example: "&lt;![CDATA[Fragile]]&gt;" becomes "Fragile". Null or blank input is returned
        /// unchanged.
        /// </summary>
        private string RemoveCDATA(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                input = input.Replace("<![CDATA[", "").Replace("]]>", "");
            }

            return input;
        }

        /// <summary>
        /// Builds one address label for the listed package IDs. Failures are reported by appending
        /// to errors, never by throwing from this method's own checks. A before event that returns
        /// false ends the method silently, with no error, no print item and no end-of-performance
        /// log entry.
        /// </summary>
        private void CreateAddressLabel(ref Shipment shipment, System.Collections.Generic.List<string> PackageIDsToPrint, ref System.Collections.Generic.List<PrintItem> printRequests, ref System.Collections.Generic.List<string> errors)
        {
            LogPerformance("Start CreateAddressLabel");
            // UK national senders need origin and destination alpha codes before a label can be
            // built. Without them the method stops early, before the label builder or any event
            // runs.
            if ((shipment.Sender != null) && (shipment.Sender.Enabled) && (shipment.Sender.AccountType == PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType.UK_National))
            {
                if (((shipment.RoutingInfo == null) || string.IsNullOrWhiteSpace(shipment.RoutingInfo.DestinationAlphaCode) || string.IsNullOrWhiteSpace(shipment.RoutingInfo.OriginAlphaCode)))
                {
                    string error = "Missing Routing Information for UK Shipment.  Please validate city, postal code, and country.";
                    errors.Add(error);
                    return;
                }
            }

            var expressLabelreply = _ELBuilder.BuildExpressLabelLabel(shipment, PackageIDsToPrint);

            // This one dictionary goes to both the before and the after event, so handlers see the
            // same shipment, reply and live printRequests list. Changes a before handler makes to
            // them carry through.
            Dictionary<string, object> processRequest = new Dictionary<string, object>();
            processRequest.Add("Object", shipment);
            processRequest.Add("DOCUMENT_TYPE", DocumentType.ADDRESSLABEL);
            processRequest.Add("PRINT_REQUEST_LISTS", printRequests);
            processRequest.Add("EXPRESS_LABEL_REPLY", expressLabelreply);
            processRequest.Add("PACKAGES_TO_PRINT", PackageIDsToPrint);
            var processResult = _LinkIntegration.FireBeforeEvent(processRequest, "PELVAVIO_BEFORE_CREATE_DOCUMENT");
            if (!processResult) { return; }

            List<string> validationErrors = new List<string>();
            // Validation runs on the reply before any account blanking. Any validation error
            // cancels serialization, sending, printing and the after event for this label.
            validationErrors = _TNTAPIManager.ExpressLabel_ValidateRoutingLabel(expressLabelreply, false);

            if (validationErrors != null && validationErrors.Count > 0)
            {
                errors.AddRange(validationErrors);
                // The errors were already copied into the caller's list, so clearing the local
                // list loses nothing.
                validationErrors.Clear();
            }
            else
            {
                RemoveLabelFields(ref expressLabelreply, shipment);

                // Account fields are removed before serialization, so the XML that is logged, sent
                // to TransEdit and printed never carries a blanked account.
                var xml = _TNTAPIManager.ExpressLabel_SerializeObject<ExpressLabelResponse>(expressLabelreply);

                string TransmitType = "AddressLabel";
                Log(xml, Priority.High, TraceEventType.Critical, 0);
                DocumentType DocumentType = PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ADDRESSLABEL;
                // RalriNia takes priority over Returns when both are enabled. The transmit type sent
                // with the report data follows the same choice.
                if (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
                {
                    DocumentType = PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL;
                    TransmitType = "RalriniaLabel";
                }
                else if (shipment.Returns != null && shipment.Returns.Enabled)
                {
                    DocumentType = PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL;
                    TransmitType = "ReturnLabel";
                }
                // The package count sent with the report is the number of requested IDs, not the
                // shipment's package total.
                var reportData = PopulateReportData(shipment, TransmitType, PackageIDsToPrint.Count);
                _TNTAPIManager.SendTransactionToTransEdit(xml, TransacationType.CreateShipment, reportData);
                printRequests.AddRange(BuildPrintRequest(shipment, xml, DocumentType));
                // LabelType is set only after a successful build. DetermineACSPrinting checks this
                // value to decide whether its automatic path can run.
                shipment.LabelType = PELVAVIOLabelType.AddressLabel;

                _LinkIntegration.FireAfterEvent(processRequest, "PELVAVIO_AFTER_CREATE_DOCUMENT");
            }

            LogPerformance("End CreateAddressLabel");
        }

        /// <summary>
        /// The service code is the division followed by the product code with no separator. For
        /// example, division "A" and product "12" give "A12". Shipment.Service must be non-null.
        /// </summary>
        private ReportingServiceData PopulateReportData(Shipment shipment, string source, int packageCount)
        {
            ReportingServiceData reportData = new ReportingServiceData
            {
                ModuleName = "PELVAVIO Shipping",
                Source = source,
                IsEnabled = true,
                Service = shipment.Service.Division + shipment.Service.ProductCode,
                Count = packageCount
            };
            return reportData;
        }

        /// <summary>
        /// Does nothing when the shipment has no Documents object. Documents are requested in a
        /// fixed order: ACS dry ice, commercial invoice or CCI, RalriNia invoice, consignment note,
        /// return consignment note, then RalriNia consignment note. Each goes through
        /// CreateDocument, so a cancelled before event skips only that document, and the rest are
        /// still attempted.
        /// </summary>
        private void CreateDocuments(Shipment shipment, ref System.Collections.Generic.List<PrintItem> printRequests)
        {
            LogPerformance("Start CreateDocuments");
            if (shipment.Documents != null)
            {
                var docType = DocumentType.ADDRESSLABEL;

                bool isReturn = false;
                // Return and RalriNia can both be true at once. Unlike the label type choice,
                // neither one overrides the other here.
                if (shipment.Returns != null && shipment.Returns.Enabled)
                {
                    isReturn = true;
                }
                bool isRalrinia = false;
                if (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
                {
                    isRalrinia = true;
                }

                // Convert.ToBoolean gives false for a null setting and accepts "True" or "False"
                // in any case. Any other text throws a FormatException.
                var printACSDefault = Convert.ToBoolean(GetConfigurationItemValue("Print ACS Dry Ice Document"));

                if (printACSDefault)
                {
                    // Passing the shipment by ref lets DetermineACSPrinting record depot codes on
                    // the sender's routing before the ACS document is built.
                    var printACS = DetermineACSPrinting(ref shipment, printRequests, isRalrinia, isReturn);

                    if (printACS == true)
                    {
                        docType = DocumentType.ACSDRYICE;
                        CreateDocument(shipment, docType, ref printRequests);
                    }
                }

                // A single invoice covers both the outbound and the return flag. If the shipment's
                // commercial invoice is marked CCI, a CCI document takes the place of the plain
                // invoice.
                if (shipment.Documents.OutboundCommericalInvoice || shipment.Documents.ReturnCommercialInvoice)
                {
                    docType = DocumentType.INVOICE;
                    if (shipment.CommercialInvoice != null && shipment.CommercialInvoice.CCI)
                    {
                        docType = DocumentType.CCI;
                    }
                    CreateDocument(shipment, docType, ref printRequests);
                }
                // A RalriNia invoice is produced as an outbound commercial invoice. If the outbound
                // flags are also set, two invoices are requested.
                if (shipment.Documents.RalriNiaCommercialInvoice)
                {
                    docType = DocumentType.INVOICE;
                    CreateDocument(shipment, docType, ref printRequests);
                }

                if (shipment.Documents.OutboundConsignmentNote)
                {
                    docType = DocumentType.CONNOTE;
                    CreateDocument(shipment, docType, ref printRequests);
                }

                // Return and RalriNia consignment notes need both the document flag and the matching
                // enabled shipment option.
                if ((shipment.Documents.ReturnConsignmentNote && isReturn))
                {
                    docType = DocumentType.RETURNCONNOTE;
                    CreateDocument(shipment, docType, ref printRequests);
                }
                if ((shipment.Documents.RalriNiaConsignmentNote && isRalrinia))
                {
                    docType = DocumentType.MEDPAKCONNOTE;
                    CreateDocument(shipment, docType, ref printRequests);
                }
            }
            LogPerformance("End CreateDocuments");
        }

        /// <summary>
        /// Determines whether the ACS Dry Ice document has to be printed for the shipment
        /// </summary>
        private bool DetermineACSPrinting(ref Shipment shipment, System.Collections.Generic.List<PrintItem> printRequests, bool isRalrinia, bool isReturn)
        {
            // Two independent ways lead to true. The automatic way reads the first routing label
            // already in printRequests. The manual way needs the user's document selection to
            // include the ACS document and the shipment status to be Shipped or Created.
            var printACS = false;
            // The automatic path needs all of these: at least one applied special service code, a
            // shipment that is neither a return nor RalriNia, a Routing label type, documents the
            // user did not pick by hand, and a routing label already in the print list. Printing
            // the address label first makes CreateAddressLabel set LabelType to Label, so this
            // branch is then skipped.
            if (shipment != null && shipment.SpecialServices != null && shipment.SpecialServices.AppliedSpecialServiceCodes != null && shipment.SpecialServices.AppliedSpecialServiceCodes.Count > 0 &&
                !isReturn && !isRalrinia && shipment.LabelType == PELVAVIOLabelType.ExpressLabel && shipment.Documents != null && !shipment.Documents.UserSelectedPrintedDocuments && printRequests != null && printRequests.Count > 0)
            {
                // "DI" is compared exactly, so case and surrounding spaces matter.
                var hasDryIce = false;
                foreach (var ssc in shipment.SpecialServices.AppliedSpecialServiceCodes)
                {
                    if (ssc == "DI")
                    {
                        hasDryIce = true; break;
                    }
                }
                if (hasDryIce)
                {
                    foreach (var pi in printRequests)
                    {
                        //only the first routing label is read, then move on
                        if (pi.DocumentType == DocumentType.LABELS)
                        {
                            // The stored label data is Base64-encoded XML (see BuildPrintRequest),
                            // so it is decoded and then deserialized back into a reply. Malformed
                            // XML makes Deserialize throw out of this method.
                            System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(ExpressLabelResponse));
                            ExpressLabelResponse routeLabel;
                            using (StringReader sr = new StringReader(_PrintManager.GetBase64Decode((string)pi.Data[0])))
                            {
                                routeLabel = (ExpressLabelResponse)(serializer.Deserialize(sr));
                            }
                            //Check to see if these routing codes exist
                            if (routeLabel != null && routeLabel.Consignments != null && routeLabel.Consignments.Count > 0 && routeLabel.Consignments[0].ConsignmentLabels != null && routeLabel.Consignments[0].ConsignmentLabels.Count > 0 &&
                                routeLabel.Consignments[0].ConsignmentLabels[0].TransportDisplay != null)
                            {
                                // Only an exact "AIR" transport display makes the ACS document
                                // print. Any other value, or a missing one, leaves printACS false.
                                if (routeLabel.Consignments[0].ConsignmentLabels[0].TransportDisplay.Value == "AIR")
                                {
                                    printACS = true;

                                    // Shipment.Sender must be non-null at this point. A routing
                                    // object is created on demand so the depot codes have
                                    // somewhere to go.
                                    if (shipment.Sender.Routing == null)
                                    {
                                        shipment.Sender.Routing = new CityRouting();
                                    }
                                    if (routeLabel.Consignments[0].ConsignmentLabels[0].OriginDepot != null && !string.IsNullOrWhiteSpace(routeLabel.Consignments[0].ConsignmentLabels[0].OriginDepot.DepotCode))
                                    {
                                        shipment.Sender.Routing.DomOriginDepotAlpha = routeLabel.Consignments[0].ConsignmentLabels[0].OriginDepot.DepotCode;
                                    }
                                    if (routeLabel.Consignments[0].ConsignmentLabels[0].DestinationDepot != null && !string.IsNullOrWhiteSpace(routeLabel.Consignments[0].ConsignmentLabels[0].DestinationDepot.DepotCode))
                                    {
                                        shipment.Sender.Routing.DomDestinationDepotAlpha = routeLabel.Consignments[0].ConsignmentLabels[0].DestinationDepot.DepotCode;
                                    }
                                }
                            }
                            // The loop stops at the first LABELS item whether or not it held
                            // usable routing data, so later labels are never inspected.
                            break;
                        }
                    }
                }
            }
            else if (shipment.Documents != null && shipment.Documents.UserSelectedPrintedDocuments && shipment.Documents.ACSDocument && (shipment.Status == ShipmentStatus.Shipped || shipment.Status == ShipmentStatus.Created))
            {
                printACS = true;
            }

            return printACS;
        }

        private void CreateECDocument(Shipment shipment, DocumentType docType, ref System.Collections.Generic.List<PrintItem> printRequests)
        {
            // Only RalriNia and return consignment notes use the configured PDF417 option. Every
            // other document keeps StandardCode128.
            PDF417FormatOptionType fOption = PDF417FormatOptionType.None;
            if (docType == DocumentType.MEDPAKCONNOTE || docType == DocumentType.RETURNCONNOTE)
            {
                fOption = GetPDF417FormatOptionType();
            }

            // The batch is built for a one-shipment list. A null batch means nothing is logged,
            // sent or printed, and the caller is not told.
            var batchMD = _ECBuilder.BuildDocument(new List<Shipment>() { shipment }, docType, fOption);

            if (batchMD != null)
            {
                var xml = _TNTAPIManager.ExpressLabel_SerializeObject<ConsignmentBatch>(batchMD);
                Log(xml, Priority.High, TraceEventType.Critical, 0);
                // No report data goes with these documents, unlike the address label.
                _TNTAPIManager.SendTransactionToTransEdit(xml, TransacationType.CreateShipment, null);
                printRequests.AddRange(BuildPrintRequest(shipment, xml, docType));
            }
        }

        /// <summary>
        /// Only the six listed document types are handled. Any other type falls through the switch
        /// with no events and no output.
        /// </summary>
        private void CreateDocument(Shipment shipment, DocumentType docType, ref System.Collections.Generic.List<PrintItem> printRequests)
        {
            switch (docType)
            {
                case DocumentType.CONNOTE:
                case DocumentType.INVOICE:
                case DocumentType.RETURNCONNOTE:
                case DocumentType.MEDPAKCONNOTE:
                case DocumentType.ACSDRYICE:
                case DocumentType.CCI:
                    {
                        Dictionary<string, object> processRequest = new Dictionary<string, object>();
                        processRequest.Add("Object", shipment);
                        processRequest.Add("DOCUMENT_TYPE", docType);
                        processRequest.Add("PRINT_REQUEST_LISTS", printRequests);

                        var processResult = _LinkIntegration.FireBeforeEvent(processRequest, "PELVAVIO_BEFORE_CREATE_DOCUMENT");
                        // The return leaves only this document out. CreateDocuments carries on
                        // with the next one.
                        if (!processResult) { return; }

                        CreateECDocument(shipment, docType, ref printRequests);

                        _LinkIntegration.FireAfterEvent(processRequest, "PELVAVIO_AFTER_CREATE_DOCUMENT");
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns one print item, or two when a PDF copy is needed. The XML is stored
        /// Base64-encoded as the item's only data entry, which is the form DetermineACSPrinting
        /// decodes later. The sender's AccountType is read, so Shipment.Sender must be set.
        /// </summary>
        private System.Collections.Generic.List<PrintItem> BuildPrintRequest(Shipment shipment, string xml, DocumentType docType, bool isManifest = false)
        {
            System.Collections.Generic.List<PrintItem> pis = new System.Collections.Generic.List<PrintItem>();
            PrintItem pi = new PrintItem
            {
                From = "ToolboxID:" + shipment.SystemID + ", v" + this._ToolboxVersion,
                PrintItemDateTime = System.DateTime.Now,
                DocumentType = docType,
                PrintItemType = PrintItemType.BufferSingle,
                Data = new System.Collections.Generic.List<object> { _PrintManager.GetBase64Encode(xml) }
            };

            if (isManifest)
            {
                pi.ManifestNumber = shipment.ManifestID;
                // The manifest reference joins the manifest ID, sender ID and converted payment
                // type with underscores, for example "M1_S2_" followed by the conversion result.
                pi.DocumentReference = shipment.ManifestID + "_" + shipment.Sender.ID + "_" + shipment.PaymentType.PaymentType.GetPELVAVIOConversion();
            }
            else
            {
                var dr = shipment.ConsignmentNumber;
                if (shipment.Returns != null && shipment.Returns.Enabled)
                {
                    // For an enabled return the return consignment number takes precedence. A
                    // blank number leaves DocumentReference unset.
                    dr = shipment.Returns.ConsignmentNumber;
                }
                if (!string.IsNullOrWhiteSpace(dr))
                {
                    pi.DocumentReference = dr;
                }
            }

            pi.PrintedAccountType = PrintedAccountType.Sender;
            pi.PELVAVIOAccountType = DeterminePELVAVIOEntityType(shipment.Sender.AccountType);

            if (shipment.Printers != null)
            {
                // This runs after DocumentReference is set because the report branch copies that
                // reference into FileBaseName. Without printers, the format type stays at the
                // PrintItem default.
                BuildPrintRequestDetermineDocumentFormatType(shipment, docType, isManifest, ref pi);
            }

            if (pi.DocumentFormatType == DocumentFormatType.XPS)
            {
                pi.PrintItemType = PrintItemType.FileSingle;
                string datePrefix = DateTime.Now.ToString("MMddyy_");
                // The name is the MMddyy_ prefix, then the reference, "001-", the document type
                // name and the format name. Example: reference 123456789 for an INVOICE gives the
                // prefix followed by "123456789001-INVOICE.XPS". This replaces the FileBaseName
                // and path set for report documents.
                string fileName = datePrefix + pi.DocumentReference + "001-" + pi.DocumentType.ToString() + "." + pi.DocumentFormatType.ToString();
                pi.FileBaseName = fileName;
                // CCI and summary manifests are saved under the document path. Every other XPS
                // item, invoices included, goes under the labels path.
                if (pi.DocumentType == DocumentType.CCI || pi.DocumentType == DocumentType.CCI || pi.DocumentType == DocumentType.SUMMARYMANIFEST)
                {
                    pi.FilePath = PriraVik.Client.Infrastructure.Paths.DocumentPath;
                }
                else
                {
                    pi.FilePath = PriraVik.Client.Infrastructure.Paths.LabelsPath;
                }
            }

            BuildPrintRequestBuildExtendedFields(shipment, docType, isManifest, ref pi);

            pis.Add(pi);

            if (pi.DocumentFormatType == DocumentFormatType.XPS)
            {
                // A PDF copy is added when the matching label or report printer is set to Both or
                // Unknown, and always for manifests, but only while the first item is XPS.
                var lp = DetermineLabelPrinter(shipment.Printers, pi.DocumentType);
                var rp = DetermineReportPrinter(shipment.Printers, pi.DocumentType);

                bool createClone = false;
                if (lp != null && (lp.PrintOrSaveType == PrintSaveType.Both || lp.PrintOrSaveType == PrintSaveType.Unknown))
                {
                    createClone = true;
                }
                if (rp != null && (rp.PrintOrSaveType == PrintSaveType.Both || rp.PrintOrSaveType == PrintSaveType.Unknown))
                {
                    createClone = true;
                }

                if (createClone || isManifest)
                {
                    // The copy drops the file name and print item type and is marked as cloned, so
                    // it can be told apart from the XPS original.
                    var clonedPi = pi.CloneObject();

                    clonedPi.IsCloned = true;
                    clonedPi.DocumentFormatType = DocumentFormatType.PDF;
                    clonedPi.FileBaseName = string.Empty;
                    clonedPi.PrintItemType = PrintItemType.None;
                    pis.Add(clonedPi);
                }
            }

            return pis;
        }

        /// <summary>
        /// Labels and return labels take their format from the matching printer's label type.
        /// RalriNia labels use the PDF type no matter which printer is set. Every other document
        /// uses PDF and needs a report printer. A missing printer leaves the format unchanged.
        /// </summary>
        private void BuildPrintRequestDetermineDocumentFormatType(Shipment shipment, DocumentType docType, bool isManifest, ref PrintItem pi)
        {
            if (docType == DocumentType.ADDRESSLABEL || docType == DocumentType.LABELS || docType == DocumentType.LABELS)
            {
                if (shipment.Printers.LabelPrinter != null)
                {
                    pi.DocumentFormatType = DetermineDocumentFormatType(shipment.Printers.LabelPrinter.LabelType, false);
                }
            }
            else if (docType == DocumentType.RETURNLABEL)
            {
                if (shipment.Printers.ReturnLabelPrinter != null)
                {
                    pi.DocumentFormatType = DetermineDocumentFormatType(shipment.Printers.ReturnLabelPrinter.LabelType, false);
                }
            }
            else if (docType == DocumentType.LAROSELABEL)
            {
                // RalriNia labels always use the Many label type whatever printer is set.
                pi.DocumentFormatType = DetermineDocumentFormatType(LabelTypes.PDF, false);
            }
            else
            {
                if (shipment.Printers.ReportPrinter != null)
                {
                    pi.DocumentFormatType = DetermineDocumentFormatType(LabelTypes.PDF, isManifest);
                    pi.FilePath = PriraVik.Client.Infrastructure.Paths.LabelsPath;
                    // For report documents the file name defaults to the document reference, which
                    // may still be null when no consignment number was found.
                    pi.FileBaseName = pi.DocumentReference;
                }
            }
        }

        /// <summary>
        /// UK_National maps to the print UK_National type. Every other account type, including
        /// unexpected values, maps to ExpressInternationalGL.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType DeterminePELVAVIOEntityType(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType accountType)
        {
            PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType tt = PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.ExpressInternationalGL;
            switch (accountType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType.UK_National:
                    tt = PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.UK_National;
                    break;

                default:
                    tt = PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.ExpressInternationalGL;
                    break;
            }

            return tt;
        }

        private void BuildPrintRequestBuildExtendedFields(Shipment shipment, DocumentType docType, bool isManifest, ref PrintItem pi)
        {
            // The date uses US English month abbreviations and two spaces before the time, so the
            // text does not depend on the machine's culture.
            var dtString = System.DateTime.Now.ToString("MMMdd,yyyy  HH:mm", System.Globalization.CultureInfo.GetCultureInfo("en-US"));

            string appen = "ToolboxID:" + shipment.SystemID + " v" + _ToolboxVersion + ", Printed:" + dtString;
            pi.ExtendedFields.Add(new PrintItemExtendedField { Key = "ToolboxInfo", Value = appen });
            // LINK fields are added only when the first extended key is non-blank.
            if (shipment.ExtendedItems != null && !string.IsNullOrWhiteSpace(shipment.ExtendedItems.Key1))
            {
                this.BuildLINKExtendedFields(ref pi, shipment.ExtendedItems);
            }

            if (isManifest)
            {
                this.BuildManifestExtendedFields(ref pi, shipment);
            }

            // Label documents get a package total, so Shipment.Packages must be non-null for them.
            // Example: three packages give "3". A consolidated shipment gives "C" on an address
            // label and "0" on the other label types.
            if (docType == DocumentType.ADDRESSLABEL || docType == DocumentType.LABELS || docType == DocumentType.RETURNLABEL || docType == DocumentType.LAROSELABEL)
            {
                string totalPackages = shipment.Packages.Count.ToString();
                if (shipment.Consolidated)
                {
                    totalPackages = "0";
                    if (docType == DocumentType.ADDRESSLABEL)
                    {
                        totalPackages = "C";
                    }
                }
                pi.ExtendedFields.Add(new PrintItemExtendedField { Key = "TotalPackages", Value = totalPackages });
            }

            if (pi.DocumentType == DocumentType.INVOICE || pi.DocumentType == DocumentType.CCI)
            {
                if (_ProfileService != null && _ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CIUseAltPickupAddress))
                {
                    var pickupAddressesChecked = _ProfileService.ProfileGetBool(SettingsKeys.Shipping_CIUseAltPickupAddress);

                    if (pickupAddressesChecked)
                    {
                        // The field is added only when the profile item is enabled and set to
                        // true, so its value is always "True" when present.
                        pi.ExtendedFields.Add(new PrintItemExtendedField { Key = "UseCollectionForCI", Value = pickupAddressesChecked.ToString() });
                    }
                }

                if (shipment.CommercialInvoice != null)
                {
                    BuildInvoiceExtendedFields(ref pi, shipment.CommercialInvoice);
                }
            }

            else if (pi.DocumentType == DocumentType.ACSDRYICE)
            {
                DateTime date = DateTime.Now;
                // The print date is day first, for example 05/02/yyyy for 5 February, unlike the
                // month-first toolbox stamp.
                string resolvedDate = date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                pi.ExtendedFields.Add(new PrintItemExtendedField { Key = "PrintDate", Value = resolvedDate });
            }

            else if (pi.DocumentType == DocumentType.CONNOTE || pi.DocumentType == DocumentType.RETURNCONNOTE || pi.DocumentType == DocumentType.MEDPAKCONNOTE)
            {
                BuildConnoteExtendedFields(ref pi, shipment);
            }

            // The location provider is resolved from the container on every call. If it is not
            // registered, the resolve fails and no LMF field is added.
            var loc = Container.Resolve<PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider>();

            // The value begins with ", LMF:" so it can be appended straight after the toolbox
            // text. The date is the provider's data load date, not the print time.
            appen = ", LMF:" + loc.DataLoadDate.ToString("MMMdd,yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            pi.ExtendedFields.Add(new PrintItemExtendedField { Key = "LMFInfo", Value = appen });
        }

        #endregion Internals

    }
}
