/*
 * Fills print items with template key/value fields for manifests, consignment notes, integration
 * keys and commercial invoices. It then takes a shipment's print responses and sends each returned
 * document to a label or report printer, and to optional save folders. The Build methods append
 * PrintItemExtendedField entries to the PrintItem passed by ref. The manifest and connote builders
 * both call AddPayerExtendedField, so both documents carry the same payer text.
 * HandlePrintResponses walks the responses in order and records errors on the ShipmentReply;
 * HandlePrinting picks printers and a copy count from the shipment's settings, turns each data
 * item into a file name or written file, and passes it on. Package print status is set to printed
 * only after a successful label-type response.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.ShippingProvider.Utilities;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        /// <summary>
        /// Appends fields in a fixed order: ManifestID, then whatever AddPayerExtendedField adds,
        /// then the local print date and time.
        /// </summary>
        private void BuildManifestExtendedFields(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.Shipment shipment)
        {
            // ManifestID is added as stored, with no blank check, unlike most fields in this file,
            // which are skipped when empty.
            pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "ManifestID", Value = shipment.ManifestID });
            AddPayerExtendedField(ref pi, shipment);
            // DateTime.Now is read once so the date and time fields come from the same instant and
            // cannot fall on either side of midnight between the two ToString calls.
            DateTime dt = DateTime.Now;
            // In a custom format string the slash is the current culture's date separator, so the
            // date is year, two-digit month and two-digit day joined by that separator; HH is a
            // 24-hour hour, so 2:05 pm prints as 14:05.
            pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "PrintDate", Value = dt.ToString("yyyy/MM/dd") });
            pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "PrintTime", Value = dt.ToString("HH:mm") });
        }

        /// <summary>
        /// Adds at most one HarmonizedCode field, then the payer fields, the dangerous goods text
        /// and the copy type, in that order. A null or empty package list skips only the harmonized
        /// code search; the rest still runs.
        /// </summary>
        private void BuildConnoteExtendedFields(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.Shipment shipment)
        {
            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                // Holds the first non-blank article code found; if none exists it stays empty and
                // no HarmonizedCode field is added.
                string harmonizedCode = string.Empty;
                foreach (PELVAVIO.Shipping.BusinessObjects.Package package in shipment.Packages)
                {
                    if (package.Articles != null && package.Articles.Count > 0)
                    {
                        // Articles are read in order. If package A has no coded articles and
                        // package B's second article is coded, that code is used: the break below
                        // leaves this loop and the check after it leaves the package loop, so
                        // later codes are ignored.
                        foreach (PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article in package.Articles)
                        {
                            if (!string.IsNullOrWhiteSpace(article.HarmonizedCode))
                            {
                                harmonizedCode = article.HarmonizedCode;
                            }

                            if (!string.IsNullOrWhiteSpace(harmonizedCode))
                            {
                                break;
                            }
                        }
                    }

                    // Stops the package loop as soon as an article in this package or an earlier
                    // one supplied a code.
                    if (!string.IsNullOrWhiteSpace(harmonizedCode))
                    {
                        break;
                    }
                }

                if (!string.IsNullOrWhiteSpace(harmonizedCode))
                {
                    pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "HarmonizedCode", Value = harmonizedCode });
                }
            }

            // Called after the harmonized code search, so Payer and ReceiverAccount come after
            // HarmonizedCode in the field list.
            AddPayerExtendedField(ref pi, shipment);

            string DangerousGoods = string.Empty;
            // Each link of the chain is null-checked, so a shipment without SpecialServices or
            // HazMat settings prints as non dangerous rather than throwing.
            if (shipment.SpecialServices != null && shipment.SpecialServices.HazMat != null && shipment.SpecialServices.HazMat.Enabled)
            {
                DangerousGoods = "DANGEROUS GOODS";
            }
            else
            {
                DangerousGoods = "NON DANGEROUS GOODS";
            }

            // Both branches above set non-blank text, so the DangerousGoods field is added for
            // every connote built here.
            if (!string.IsNullOrWhiteSpace(DangerousGoods))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "DangerousGoods", Value = DangerousGoods });
            }

            // The copy type is taken from pi.DocumentType, so the print item's document type must
            // be set before this builder runs.
            AddConnoteCopyTypeExtendedField(ref pi, shipment);
        }

        /// <summary>
        /// MEDPAKCONNOTE gets Customs_Controlled. RETURNCONNOTE gets Data_Entry when the shipment
        /// is customs controlled and All otherwise. Every other type gets Data_Entry. The field
        /// value is the enum member's name from ToString, for example "Data_Entry".
        /// </summary>
        private void AddConnoteCopyTypeExtendedField(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.Shipment shipment)
        {
            // None is only a starting value; every switch branch overwrites it, so None is never
            // written.
            PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType copyType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType.None;
            switch (pi.DocumentType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                    copyType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType.Customs_Controlled;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                    if (shipment.CustomsControlled)
                    {
                        copyType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType.Data_Entry;
                    }
                    else
                    {
                        copyType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType.All;
                    }
                    break;
                default:
                    copyType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ConnoteCopyType.Data_Entry;
                    break;
            }

            pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "ConnoteCopyType", Value = copyType.ToString() });
        }

        /// <summary>
        /// Writes the Payer text and, for receiver-paid items, a ReceiverAccount field. When
        /// returns are enabled, both the payment type and the account come from the return side
        /// instead of the outbound shipment.
        /// </summary>
        private void AddPayerExtendedField(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.Shipment shipment)
        {
            bool returnsAreEnabled = false;

            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                returnsAreEnabled = true;
            }

            // shipment.PaymentType is read even when the returns setting overrides it, so it must
            // be non-null on every call.
            PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes paymentType = shipment.PaymentType.PaymentType;
            if (returnsAreEnabled)
            {
                paymentType = shipment.Returns.PaymentType;
            }

            string payer = string.Empty;
            // Only RECIEVER and SENDER produce text; any other payment type leaves payer empty,
            // and no Payer field is added.
            if (paymentType == PaymentTypes.RECIEVER)
            {
                payer = "RECEIVER PAYS";
                // The account is printed only when the item's PrintedAccountType is Receiver or
                // Both; the Payer text is written either way.
                if (pi.PrintedAccountType == PELVAVIO.Shipping.BusinessObjects.Print.PrintedAccountType.Receiver || pi.PrintedAccountType == PELVAVIO.Shipping.BusinessObjects.Print.PrintedAccountType.Both)
                {
                    string account = shipment.Receiver.AccountNumber;
                    // For a return, the sender's account number is printed under the
                    // ReceiverAccount key. A blank account adds no field, but Payer is still
                    // written.
                    if (returnsAreEnabled)
                    {
                        account = shipment.Sender.AccountNumber;
                    }

                    if (!string.IsNullOrWhiteSpace(account))
                    {
                        pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "ReceiverAccount", Value = account });
                    }
                }
            }
            else if (paymentType == PaymentTypes.SENDER)
            {
                payer = "SENDER PAYS";
            }

            if (!string.IsNullOrWhiteSpace(payer))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Payer", Value = payer });
            }
        }

        /// <summary>
        /// Copies each non-blank value from Key1 to Key10 into a field of the same name, in
        /// ascending order. Blank keys are skipped, so with only Key2 and Key5 set the item gets
        /// exactly two fields. items must be non-null.
        /// </summary>
        private void BuildLINKExtendedFields(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.IntegrationExtendedItems items)
        {
            if (!string.IsNullOrWhiteSpace(items.Key1))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key1", Value = items.Key1 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key2))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key2", Value = items.Key2 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key3))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key3", Value = items.Key3 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key4))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key4", Value = items.Key4 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key5))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key5", Value = items.Key5 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key6))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key6", Value = items.Key6 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key7))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key7", Value = items.Key7 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key8))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key8", Value = items.Key8 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key9))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key9", Value = items.Key9 });
            }

            if (!string.IsNullOrWhiteSpace(items.Key10))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Key10", Value = items.Key10 });
            }
        }

        /// <summary>
        /// Text properties are added when non-blank. Each money property is added when its object
        /// exists and Amount is zero or more, so a zero discount prints as "0" while a negative or
        /// missing one adds nothing. ci must be non-null.
        /// </summary>
        private void BuildInvoiceExtendedFields(ref PELVAVIO.Shipping.BusinessObjects.Print.PrintItem pi, PELVAVIO.Shipping.BusinessObjects.CommercialInvoice ci)
        {
            if (!string.IsNullOrWhiteSpace(ci.ReasonForExport))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "ReasonForExport", Value = ci.ReasonForExport });
            }

            if (!string.IsNullOrWhiteSpace(ci.InvoiceNumber))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "InvoiceNumber", Value = ci.InvoiceNumber });
            }

            if (!string.IsNullOrWhiteSpace(ci.PONumber))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "PONumber", Value = ci.PONumber });
            }

            if (!string.IsNullOrWhiteSpace(ci.InvoiceTextCode))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "InvoiceTextCode", Value = ci.InvoiceTextCode });
            }

            if (!string.IsNullOrWhiteSpace(ci.Heading))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Heading", Value = ci.Heading });
            }

            if (!string.IsNullOrWhiteSpace(ci.IncoTerms))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "IncoTerms", Value = ci.IncoTerms });
            }

            if (ci.Discount != null && ci.Discount.Amount >= 0)
            {
                // Amount uses ToString with no format string, so the current culture governs how
                // the number is written.
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Discount", Value = ci.Discount.Amount.ToString() });
            }

            if (ci.InvoiceSubtotal != null && ci.InvoiceSubtotal.Amount >= 0)
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "InvoiceSubtotal", Value = ci.InvoiceSubtotal.Amount.ToString() });
            }

            if (ci.FreightCharges != null && ci.FreightCharges.Amount >= 0)
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "FreightCharges", Value = ci.FreightCharges.Amount.ToString() });
            }

            if (ci.OtherCharges != null && ci.OtherCharges.Amount >= 0)
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "OtherCharges", Value = ci.OtherCharges.Amount.ToString() });
            }

            if (ci.InsuranceCharges != null && ci.InsuranceCharges.Amount >= 0)
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "InsuranceCharges", Value = ci.InsuranceCharges.Amount.ToString() });
            }

            if (ci.InvoiceTotal != null && ci.InvoiceTotal.Amount >= 0)
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "InvoiceTotal", Value = ci.InvoiceTotal.Amount.ToString() });
            }

            if (!string.IsNullOrWhiteSpace(ci.Signed))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Signed", Value = ci.Signed });
            }

            if (!string.IsNullOrWhiteSpace(ci.Title))
            {
                pi.ExtendedFields.Add(new PELVAVIO.Shipping.BusinessObjects.Print.PrintItemExtendedField { Key = "Title", Value = ci.Title });
            }
        }

        /// <summary>
        /// Processes responses in list order. A failed response is reported and, if it is for a
        /// label type, ends the loop. A successful response is printed, and a successful label also
        /// marks the requested packages as printed. A null or empty list produces only the two
        /// performance log entries.
        /// </summary>
        private void HandlePrintResponses(ref PELVAVIO.Shipping.BusinessObjects.Shipment shipment, List<PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse> responses, List<string> PackageIDsToPrint, ref PELVAVIO.Shipping.BusinessObjects.ShipmentReply reply)
        {
            LogPerformance("Start HandlePrintResponses");
            if (responses != null && responses.Count > 0)
            {
                foreach (PrintResponse r in responses)
                {
                    // A response counts as failed only when Error has a non-blank Description; an
                    // Error object with a blank description goes to the printing branch below.
                    if (r.Error != null && !string.IsNullOrWhiteSpace(r.Error.Description))
                    {
                        // The localized template's {PLACEHOLDER1}, {ERRORCODE} and {ERRORDESC}
                        // tokens are replaced with the document type name, the error code and the
                        // description; a token missing from the template is simply not filled.
                        string message = PriraVik.Languages.Resources.PELVAVIOShippingProvider.ERROR_MESSAGE;
                        message = message.Replace("{PLACEHOLDER1}", r.DocumentType.ToString());
                        message = message.Replace("{ERRORCODE}", r.Error.Code);
                        message = message.Replace("{ERRORDESC}", r.Error.Description);

                        // The message is added before the label-type check, so a failed label is
                        // both reported in ReplyMessages and flagged on the reply.
                        reply.ReplyMessages.Add(new PELVAVIOMessage(message, MessageType.Error));

                        // Label types are OutboundLabel, ReturnLabel, RalriNiaLabel, RalriNiaLabelPod,
                        // ReturnLabelPod and the address label. An error on any of them marks the whole shipment
                        // failed and stops handling the remaining responses. Errors on other
                        // documents are only reported.
                        if (!(r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ADDRESSLABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL) ||
                            r.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL)
                        {
                            // Clearing LabelType, setting reply.Error and breaking means that
                            // responses after the failed label are neither printed nor marked,
                            // even if they succeeded.
                            shipment.LabelType = PELVAVIOLabelType.NONE;
                            reply.Error = true;
                            break;
                        }
                    }
                    else
                    {
                        // Same label-type test as in the error branch; it is true for LABELS,
                        // RETURNLABEL, LAROSELABEL and ADDRESSLABEL.
                        if (!(r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ADDRESSLABEL &&
                            r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL) ||
                            r.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL)
                        {
                            // RalriNiaLabelPod counts as a label for package status, but it is
                            // printed with isLabel false. That routes it to the report path, and
                            // DetermineReportPrinter sends it to the RalriNia label printer.
                            if (r.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL)
                            {
                                HandlePrinting(shipment, reply, r, false);
                            }
                            else
                            {
                                HandlePrinting(shipment, reply, r, true);
                            }

                            // Runs once per successful label response, so a shipment with two such
                            // responses updates status and sleeps twice for each listed package.
                            // shipment.Packages and PackageIDsToPrint must be non-null here.
                            foreach (PELVAVIO.Shipping.BusinessObjects.Package package in shipment.Packages)
                            {
                                // Only packages whose UniqueID appears in PackageIDsToPrint
                                // change; the others keep their current PrintStatus.
                                if (PackageIDsToPrint.Contains(package.UniqueID))
                                {
                                    UpdateStatus(PriraVik.Languages.Resources.PELVAVIOShippingProvider.PRINTING_PACKAGE_PREFIX + package.ConsignmentNumber, shipment.UniqueID);
                                    // Blocks the calling thread for 500 ms per matched package, so
                                    // 4 matched packages add 2 seconds to each label response.
                                    Thread.Sleep(500);

                                    package.PrintStatus = PrintStatus.PRINTED;
                                }
                            }
                        }
                        else
                        {
                            // Non-label documents print with isLabel false and leave package
                            // status untouched.
                            HandlePrinting(shipment, reply, r, false);
                        }
                    }
                }
            }

            LogPerformance("End HandlePrintResponses");
        }

        /// <summary>
        /// Resolves the copy count and both candidate printers once, then handles every data item
        /// in the response. Buffer responses carry base64 strings that decode to a file name or to
        /// document content. Other responses carry items that are first written to numbered files
        /// under Paths.LabelsPath and then passed on by path. A null Data list does nothing.
        /// </summary>
        private void HandlePrinting(PELVAVIO.Shipping.BusinessObjects.Shipment shipment, PELVAVIO.Shipping.BusinessObjects.ShipmentReply reply, PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse r, bool isLabel)
        {
            LogPerformance("Start HandlePrinting");
            // The MMddyy_ pattern yields seven characters, six digits and an underscore, which
            // prefix every file name produced here.
            string fileDateTimePrefix = DateTime.Now.ToString("MMddyy_");
            int numberOfCopies = 1;
            numberOfCopies = DetermineNumberOfCopies(shipment, r.DocumentType);
            // Either printer may be null for a document type; each branch below checks the one it
            // needs and skips printing when it is missing.
            PELVAVIO.Shipping.BusinessObjects.LabelPrinter label = DetermineLabelPrinter(shipment.Printers, r.DocumentType);
            PELVAVIO.Shipping.BusinessObjects.ReportPrinters report = DetermineReportPrinter(shipment.Printers, r.DocumentType);
            if (r.Data != null)
            {
                // On the buffer path isLabel is not consulted; the printer is chosen from the
                // format and document type alone.
                if (r.PrintItemType == PrintItemType.BufferSingle || r.PrintItemType == PrintItemType.BufferMultiple)
                {
                    foreach (object data in r.Data)
                    {
                        if (data != null)
                        {
                            if (!string.IsNullOrWhiteSpace(data.ToString()))
                            {
                                // For non-XPS buffers the decoded text, with the date prefix, is
                                // used as a file name and goes only to the label printer; the
                                // report printer is not used on this branch.
                                if (r.DocumentFormatType != DocumentFormatType.XPS)
                                {
                                    string fileName = fileDateTimePrefix + _PrintManager.GetBase64Decode(data.ToString());
                                    if (label != null)
                                    {
                                        HandleLabelPrinting(shipment, reply, label, fileName, r);
                                    }
                                }
                                else
                                {
                                    // For XPS the decoded text itself, not a file path, is passed
                                    // on as fileName. Both handlers skip their save-copy step for
                                    // XPS, so this text reaches only the print call.
                                    string encoding = _PrintManager.GetBase64Decode(data.ToString());
                                    // This list leaves out RalriNiaLabelPod. An XML RalriNiaLabelPod
                                    // therefore goes to the report printer, while the other four
                                    // label types go to the label printer.
                                    if (!(r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS &&
                                        r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL &&
                                        r.DocumentType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL) ||
                                        r.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL)
                                    {
                                        if (label != null)
                                        {
                                            HandleLabelPrinting(shipment, reply, label, encoding, r);
                                        }
                                    }
                                    else
                                    {
                                        if (report != null)
                                        {
                                            HandleReportPrinting(shipment, r, numberOfCopies, report, encoding);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An indexed loop is used because the position forms part of the file name.
                    // Null items are skipped but still use up their index, so items 1 and 3 of
                    // three produce files 001 and 003.
                    for (int i = 0; i < r.Data.Count; i++)
                    {
                        if (r.Data[i] != null)
                        {
                            // One-based index padded to three digits: i = 0 gives "001" and i = 11
                            // gives "012"; from the thousandth item on, the index grows to four
                            // digits.
                            string index = (i + 1).ToString().PadLeft(3, Convert.ToChar("0"));
                            // Reference and index are joined with no separator: reference R1,
                            // first item, LABELS in ZPL gives the date prefix followed by
                            // R1001-LABELS.ZPL.
                            string outputFile = fileDateTimePrefix + r.DocumentReference + index + "-" + r.DocumentType.ToString() + "." + r.DocumentFormatType.ToString();
                            string outputFilePath = Path.Combine(Paths.LabelsPath, outputFile);
                            // FileMode.Create replaces an existing file, so output with the same
                            // day, reference, index, type and format overwrites the earlier file.
                            using (FileStream fsLocalFile = new FileStream(outputFilePath, FileMode.Create))
                            {
                                byte[] mybytelocal;
                                // Non-ZPL label items are base64 strings decoded here. ZPL labels
                                // and every non-label item must already be byte arrays, or the
                                // cast throws InvalidCastException.
                                if (isLabel && r.DocumentFormatType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.ZPL)
                                {
                                    mybytelocal = Convert.FromBase64String(r.Data[i].ToString());
                                }
                                else
                                {
                                    mybytelocal = (byte[])r.Data[i];
                                }

                                fsLocalFile.Write(mybytelocal, 0, mybytelocal.Length);
                                fsLocalFile.Dispose();
                            }
                            // The file is written before the printer check, so it stays in
                            // LabelsPath even when no printer is set up for this type.
                            if (isLabel)
                            {
                                if (label != null)
                                {
                                    HandleLabelPrinting(shipment, reply, label, outputFilePath, r);
                                }
                            }
                            else
                            {
                                if (report != null)
                                {
                                    HandleReportPrinting(shipment, r, numberOfCopies, report, outputFilePath);
                                }
                            }
                        }
                    }
                }
            }

            LogPerformance("End HandlePrinting");
        }

        /// <summary>
        /// Acts on the report printer's PrintOrSaveType: Copy saves, Print prints, PrintAndCopy
        /// does both, and any other value does neither.
        /// </summary>
        private void HandleReportPrinting(PELVAVIO.Shipping.BusinessObjects.Shipment shipment, PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse r, int numberOfCopies, PELVAVIO.Shipping.BusinessObjects.ReportPrinters report, string fileName)
        {
            if (report.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.Copy ||
                report.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintAndCopy)
            {
                // XPS output is never copied to SaveFilePath; File.Copy needs a real source path,
                // and for XPS buffers fileName holds content instead.
                if (r.DocumentFormatType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.XPS)
                {
                    if (!string.IsNullOrWhiteSpace(report.SaveFilePath))
                    {
                        // The folder is created on demand. An existing target is deleted first,
                        // because File.Copy without the overwrite flag throws when the destination
                        // exists.
                        if (!Directory.Exists(report.SaveFilePath))
                        {
                            Directory.CreateDirectory(report.SaveFilePath);
                        }

                        // Only the file name part is kept, so the copy lands directly in
                        // SaveFilePath wherever the source lives.
                        string destFileName = Path.Combine(report.SaveFilePath, Path.GetFileName(fileName));
                        if (File.Exists(destFileName))
                        {
                            File.Delete(destFileName);
                        }
                        File.Copy(fileName, destFileName);
                    }
                }
            }

            if (report.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.Print ||
                report.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintAndCopy)
            {
                // A cloned response may still be copied above, but it is not sent to the printer.
                if (!r.IsCloned)
                {
                    // numberOfCopies comes from DetermineNumberOfCopies and is passed through
                    // unchanged.
                    PrintReport(report, fileName, numberOfCopies, shipment, r.DocumentFormatType);
                }
            }
        }

        /// <summary>
        /// Follows the same save-then-print rules as HandleReportPrinting but saves to
        /// LocalSaveFilePath. PrintLabel gets no copy count, so DetermineNumberOfCopies does not
        /// affect label copies.
        /// </summary>
        private void HandleLabelPrinting(PELVAVIO.Shipping.BusinessObjects.Shipment shipment, PELVAVIO.Shipping.BusinessObjects.ShipmentReply reply, PELVAVIO.Shipping.BusinessObjects.LabelPrinter label, string fileName, PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse response)
        {
            if (label.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.Copy ||
                label.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintAndCopy)
            {
                if (response.DocumentFormatType != PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.XPS)
                {
                    if (!string.IsNullOrWhiteSpace(label.LocalSaveFilePath))
                    {
                        if (!Directory.Exists(label.LocalSaveFilePath))
                        {
                            Directory.CreateDirectory(label.LocalSaveFilePath);
                        }

                        // As with reports, only the file name is kept and any existing file of
                        // that name in LocalSaveFilePath is replaced.
                        string destFileName = Path.Combine(label.LocalSaveFilePath, Path.GetFileName(fileName));
                        if (File.Exists(destFileName))
                        {
                            File.Delete(destFileName);
                        }
                        File.Copy(fileName, destFileName);
                    }
                }
            }

            if (label.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.Print ||
                label.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.PrintAndCopy)
            {
                if (!response.IsCloned)
                {
                    PrintLabel(shipment, reply, label, fileName, response.DocumentFormatType);
                }
            }
        }

        /// <summary>
        /// This returns null for any document type not listed. Label types other than
        /// RalriNiaLabelPod have no report printer.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.ReportPrinters DetermineReportPrinter(PELVAVIO.Shipping.BusinessObjects.Printer printers, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType documentType)
        {
            // printers is read without a null check whenever the type has a case, so the
            // shipment's printer set must exist for those types.
            PELVAVIO.Shipping.BusinessObjects.ReportPrinters selected = null;
            switch (documentType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL:
                    selected = printers.RalriNiaLabelPrinter;
                    break;
                // The three connote kinds share the consignment note printer, and INVOICE and CCI
                // share the commercial invoice printer, so one printer setting serves each group.
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                    selected = printers.ConsignmentNotePrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.INVOICE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CCI:
                    selected = printers.CommercialInvoicePrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.DETAILEDMANIFEST:
                    selected = printers.DetailedManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST:
                    selected = printers.PDFManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.SUMMARYMANIFEST:
                    selected = printers.SummaryManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ACSDRYICE:
                    selected = printers.ACSPrinter;
                    break;
            }

            return selected;
        }

        /// <summary>
        /// Only the label types (the address label on the label printer) map to label printers. ReturnLabelPod has its own printer, and
        /// RalriNiaLabelPod has none here.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.LabelPrinter DetermineLabelPrinter(PELVAVIO.Shipping.BusinessObjects.Printer printers, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType documentType)
        {
            // RETURNLABEL uses ReturnLabelPrinter; LAROSELABEL, LABELS and ADDRESSLABEL share
            // LabelPrinter, and every other type yields null, which callers treat as no label
            // printing.
            PELVAVIO.Shipping.BusinessObjects.LabelPrinter selected = null;
            switch (documentType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ADDRESSLABEL:
                    selected = printers.LabelPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL:
                    selected = printers.ReturnLabelPrinter;
                    break;
            }

            return selected;
        }

        /// <summary>
        /// Returns 1 unless the document type has its own setting. The chosen setting is returned
        /// as stored, without clamping, so a configured 0 passes through. A null Documents object
        /// also yields 1.
        /// </summary>
        private int DetermineNumberOfCopies(PELVAVIO.Shipping.BusinessObjects.Shipment shipment, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType docType)
        {
            int result = 1;
            bool returnsAreEnabled = false;
            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                returnsAreEnabled = true;
            }

            bool isRalriNiaShipment = false;
            if (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
            {
                isRalriNiaShipment = true;
            }

            if (shipment != null && shipment.Documents != null)
            {
                switch (docType)
                {
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE:
                        // RalriNia takes precedence over returns when both are enabled.
                        if (isRalriNiaShipment)
                        {
                            result = shipment.Documents.RalriNiaConsignmentNoteCopies;
                        }
                        else if (returnsAreEnabled)
                        {
                            // A single return with Copies above 1 overrides the document setting:
                            // Copies 3 with MultipleReturns false gives 3, while Copies 1, or
                            // MultipleReturns true, falls back to ReturnConsignmentNoteCopies.
                            if (shipment.Returns.Copies > 1 && !shipment.Returns.MultipleReturns)
                            {
                                result = shipment.Returns.Copies;
                            }
                            else
                            {
                                result = shipment.Documents.ReturnConsignmentNoteCopies;
                            }
                        }
                        else
                        {
                            result = shipment.Documents.OutboundConsignmentNoteCopies;
                        }
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.INVOICE:
                        // The same order holds for invoices: a RalriNia group shipment uses its
                        // own count even when returns are enabled.
                        if (isRalriNiaShipment)
                        {
                            result = shipment.Documents.RalriNiaCommercialInvoiceCopies;
                        }
                        else if (returnsAreEnabled)
                        {
                            result = shipment.Documents.ReturnCommercialInvoiceCopies;
                        }
                        else
                        {
                            result = shipment.Documents.OutboundCommercialInvoiceCopies;
                        }
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                        // MEDPAKCONNOTE uses the RalriNia connote count whether or not the
                        // shipment is a RalriNia group shipment.
                        result = shipment.Documents.RalriNiaConsignmentNoteCopies;
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                        // Returns is read here without a null or Enabled check, so a RETURNCONNOTE
                        // requires shipment.Returns to be set.
                        if (shipment.Returns.Copies > 1 && !shipment.Returns.MultipleReturns)
                        {
                            result = shipment.Returns.Copies;
                        }
                        else
                        {
                            result = shipment.Documents.ReturnConsignmentNoteCopies;
                        }
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ACSDRYICE:
                        result = shipment.Documents.ACSDocumentCopies;
                        break;
                    // Labels, manifests, CCI and any other type keep the default of 1.
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up a configuration value by item name. It resolves the ITNTConfigurationItem
        /// instances from the container, takes the first whose Name equals v exactly
        /// (case-sensitive), and returns the configuration value stored under that item's Key as a
        /// string. An unmatched name, or no resolved items, yields an empty string.
        /// </summary>
        private string GetConfigurationItemValue(string v)
        {
            string output = string.Empty;
            IEnumerable<ITNTConfigurationItem> executedProviders = Container.ResolveAll<ITNTConfigurationItem>();
            if (executedProviders != null)
            {
                if (executedProviders.Count() > 0)
                {
                    ITNTConfigurationItem t = executedProviders.FirstOrDefault(e => e.Name == v);
                    if (t != null)
                    {
                        // ToString is called directly on the result, so GetValue must return a
                        // non-null value for any matched key.
                        output = _Configuration.GetValue(t.Key).ToString();
                    }
                }
            }

            return output;
        }
    }
}
