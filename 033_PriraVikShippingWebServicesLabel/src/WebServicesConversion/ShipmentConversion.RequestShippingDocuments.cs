/*
 * Turns a shipment's document settings into the ship service's request.
 * PopulateShippingDocumentSpecification checks the international, HAZ-MAT, custom document, LTL,
 * return instructions and proforma settings in turn. It collects the requested document types in a
 * local list and gives most documents a PDF format on the request's ShippingDocumentSpecification.
 * PrepareCustomerImages fills the shared static _customerImages array and uploads the chosen image
 * files; the document details copy that array, so it has to run first. The common handlers grow
 * fixed-size arrays on the request (commodities, ETD document references, requested copies) by
 * copying them into a list, adding and writing a new array back, and create parent objects on
 * demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using PriraVik.Shipping.WebServices.Labels.WebUpload;
// The ship service's commodity, which the customs clearance detail holds.
using Commodity = PriraVik.Shipping.WebServices.Labels.WebShip.Commodity;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        #region ShippingDocumentRequest
        /// <summary>
        /// Builds the list of documents to print and the format of each one, then writes that list
        /// to ShippingDocumentTypes at the end. Several blocks create the specification only when
        /// it is null, so the order of the blocks matters. The HAZ-MAT block also creates the
        /// specification only when it is null, so details set before it are kept.
        /// </summary>
        private static void PopulateShippingDocumentSpecification(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            // Collects the document types in the order the blocks below run, and is written to
            // ShippingDocumentTypes only at the end. For an international shipment that asks only
            // for a certificate of origin and a proforma invoice, it ends as
            // CERTIFICATE_OF_ORIGIN, COMMERCIAL_INVOICE, PRO_FORMA_INVOICE.
            List<RequestedShippingDocumentType> requestedDoocs = new List<RequestedShippingDocumentType>();

            #region International Conditions
            if (shipment.International.IsEnabled)
            {
                // Unlike the later blocks, this one assigns a new specification without a null
                // check, so any specification already on webShipment is replaced. The blocks after
                // it reuse this object.
                webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                #region ETD
                if (shipment.International.ElectronicTradeDocuments.IsEnabled)
                {
                    // ETD copies go to SpecialServicesRequested.EtdDetail.RequestedDocumentCopies,
                    // not to requestedDoocs, so they are kept apart from the printed document
                    // list. AddEtdRequestedDocumentCopies reads SpecialServicesRequested without a
                    // null check, so it must be set by this point.
                    AddShipmentSpecialServiceType(ref webShipment, "ELECTRONIC_TRADE_DOCUMENTS");
                    // Each document in the list adds one copy entry of its own type, so two
                    // commercial invoice documents add COMMERCIAL_INVOICE twice. Documents of any
                    // other type add nothing here.
                    foreach (ElectronicTradeDocument document in shipment.International.ElectronicTradeDocuments.Documents)
                    {
                        if (document.DocumentType == ElectronicTradeDocumentType.CommercialInvoice)
                        {
                            AddEtdRequestedDocumentCopies(ref webShipment, RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                        }
                        if (document.DocumentType == ElectronicTradeDocumentType.CertificateOfOrigin)
                        {
                            AddEtdRequestedDocumentCopies(ref webShipment, RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                        }
                        if (document.DocumentType == ElectronicTradeDocumentType.ProFormaInvoice)
                        {
                            AddEtdRequestedDocumentCopies(ref webShipment, RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                        }
                    }
                }
                #endregion
                // Only the type is added here; the format for this document is built in the Custom
                // Shipment Document block further down.
                if (shipment.International.RequestedDocuments.ShipmentDetail)
                {
                    requestedDoocs.Add(RequestedShippingDocumentType.CUSTOM_SHIPMENT_DOCUMENT);
                }
                if (shipment.International.RequestedDocuments.CertificateOfOrigin)
                {
                    requestedDoocs.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);

                    // The certificate of origin detail is built only when that document is
                    // requested. It gets letter-size paper, PDF output and instructions, the same
                    // format as the commercial invoice below.
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin = new CertificateOfOriginDetail();
                    // Stays unset when PrepareCustomerImages selected no image and so left
                    // _customerImages null.
                    if(_customerImages != null)
                    {
                        webShipment.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages = _customerImages;
                    }
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = new ShippingDocumentFormat();
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.ImageType = ShippingDocumentImageType.PDF;
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.ImageTypeSpecified = true;
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.ProvideInstructions = true;
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.ProvideInstructionsSpecified = true;
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.StockType = ShippingDocumentStockType.PAPER_LETTER;
                    webShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat.StockTypeSpecified = true;
                }
                // The commercial invoice is requested for every international shipment, whatever
                // the RequestedDocuments flags say.
                requestedDoocs.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                if (webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail == null)
                    webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail = new CommercialInvoiceDetail();

                if (_customerImages != null)
                {
                    webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages = _customerImages;
                }
                // A new format object is assigned each time, so any format on an existing invoice
                // detail is replaced rather than edited.
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = new ShippingDocumentFormat();
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.ImageType = ShippingDocumentImageType.PDF;
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.ImageTypeSpecified = true;
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.ProvideInstructions = true;
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.ProvideInstructionsSpecified = true;
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.StockType = ShippingDocumentStockType.PAPER_LETTER;
                webShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format.StockTypeSpecified = true;
            }
            #endregion
            #region HAZ-MAT
            // Only the first package's hazardous-materials setting decides whether the OP_900 form
            // is printed, and an empty package list throws here. This block keeps any
            // ShippingDocumentSpecification built in the international block above, so the
            // commercial invoice and certificate of origin details set there are kept when both
            // apply.
            if (shipment.SpecialService.HazardousMaterials.IsEnabled && shipment.Packages[0].SpecialServices.HazardousMaterials.PrintOP900)
            {
                if (webShipment.ShippingDocumentSpecification == null)
                    webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                requestedDoocs.Add(RequestedShippingDocumentType.OP_900);
                // Unlike the letter-paper documents, the OP_900 form uses its own stock type and
                // asks for no instructions.
                webShipment.ShippingDocumentSpecification.Op900Detail = new Op900Detail();
                webShipment.ShippingDocumentSpecification.Op900Detail.Format = new ShippingDocumentFormat();
                webShipment.ShippingDocumentSpecification.Op900Detail.Format.ImageType = ShippingDocumentImageType.PDF;
                webShipment.ShippingDocumentSpecification.Op900Detail.Format.ImageTypeSpecified = true;
                webShipment.ShippingDocumentSpecification.Op900Detail.Format.StockType = ShippingDocumentStockType.OP_900_LL_B;
                webShipment.ShippingDocumentSpecification.Op900Detail.Format.StockTypeSpecified = true;
                if (_customerImages != null)
                {
                    webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages = _customerImages;
                }
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages = new CustomerImageUsage[1];
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages[0] = new CustomerImageUsage();
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages[0].Id = WebShip.ImageId.IMAGE_1;
                // Under the XmlSerializer convention for *Specified members, a false flag leaves
                // the paired value out of the serialized request. Here that applies to the image
                // id, the usage type and the reference below.
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages[0].IdSpecified = false;
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages[0].Type = CustomerImageUsageType.LETTER_HEAD;
                webShipment.ShippingDocumentSpecification.Op900Detail.CustomerImageUsages[0].TypeSpecified = false;
                webShipment.ShippingDocumentSpecification.Op900Detail.Reference = CustomerReferenceType.BILL_OF_LADING;
                webShipment.ShippingDocumentSpecification.Op900Detail.ReferenceSpecified = false;
                webShipment.ShippingDocumentSpecification.Op900Detail.SignatureName = ""; 
            }
            #endregion
            #region Custom Shipment Document
            // Only ShipmentDetail is checked, not International.IsEnabled, so this block also runs
            // for a domestic shipment and creates the specification if no earlier block did. The
            // custom document array is replaced by a single entry whose CustomContent is a new,
            // empty CustomLabelDetail.
            if (shipment.International.RequestedDocuments.ShipmentDetail)
            {
                requestedDoocs.Add(RequestedShippingDocumentType.CUSTOM_SHIPMENT_DOCUMENT);
                if (webShipment.ShippingDocumentSpecification == null)
                    webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail = new CustomDocumentDetail[1];
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0] = new CustomDocumentDetail();
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent = new CustomLabelDetail();
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format = new ShippingDocumentFormat();
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ImageType = ShippingDocumentImageType.PDF;
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ImageTypeSpecified = true;
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ProvideInstructions = true;
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ProvideInstructionsSpecified = true;
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.StockType = ShippingDocumentStockType.PAPER_LETTER;
                webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.StockTypeSpecified = true;
            }
            #endregion
            #region LTL
            if (shipment.LTL.IsEnabled)
            {
                // When the format is neither VICS nor PRIRAVIK, no bill-of-lading type is requested,
                // although FreightBillOfLadingDetail is still built below.
                if (shipment.LTL.BOLFormat == LTLBOLFormat.VICS)
                    requestedDoocs.Add(RequestedShippingDocumentType.VICS_BILL_OF_LADING);
                else if (shipment.LTL.BOLFormat == LTLBOLFormat.PRIRAVIK)
                    requestedDoocs.Add(RequestedShippingDocumentType.PRIRAVIK_FREIGHT_STRAIGHT_BILL_OF_LADING);

                if (webShipment.ShippingDocumentSpecification == null)
                    webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                // A new freight bill-of-lading detail replaces any earlier one on the
                // specification.
                webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail = new FreightBillOfLadingDetail();

                if (shipment.LTL.IsEnabled)
                {
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format = new ShippingDocumentFormat();
                    // Two disposition slots: slot 0 is always RETURNED, and slot 1 is filled with
                    // EMAILED only when BOL emailing is selected below.
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions = new ShippingDocumentDispositionDetail[2];
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[0] = new ShippingDocumentDispositionDetail();
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[0].DispositionType = ShippingDocumentDispositionType.RETURNED;
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[0].DispositionTypeSpecified = true;
                    // Both the email-documents service and its BOL flag must be on before any
                    // recipient is added.
                    if (shipment.LTL.SpecialServices.EmailDocuments.IsEnabled && shipment.LTL.SpecialServices.EmailDocuments.DocumentsToEmail.BOL)
                    {
                        webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1] = new ShippingDocumentDispositionDetail();
                        webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].DispositionType = ShippingDocumentDispositionType.EMAILED;
                        webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].DispositionTypeSpecified = true;
                        webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail = new ShippingDocumentEMailDetail();
                        // Five slots, one for each recipient type checked below, so all five
                        // addresses fit when every one is given.
                        webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients = new ShippingDocumentEMailRecipient[5];
                        // i is the next free slot. Each address that differs from the empty string
                        // takes it, in the fixed order broker, other, recipient, shipper, third
                        // party. With only OtherEmail and SenderEmail given, slot 0 gets OTHER,
                        // slot 1 gets SHIPPER, and i ends at 2.
                        int i = 0;
                        if (shipment.LTL.SpecialServices.EmailDocuments.BrokerEmail != "")
                        {
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i] = new ShippingDocumentEMailRecipient();
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = EMailNotificationRecipientType.BROKER;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.BrokerEmail;
                            i++;
                        }
                        if (shipment.LTL.SpecialServices.EmailDocuments.OtherEmail != "")
                        {
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i] = new ShippingDocumentEMailRecipient();
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = EMailNotificationRecipientType.OTHER;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.OtherEmail;
                            i++;
                        }
                        if (shipment.LTL.SpecialServices.EmailDocuments.RecipientEmail != "")
                        {
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i] = new ShippingDocumentEMailRecipient();
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = EMailNotificationRecipientType.RECIPIENT;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.RecipientEmail;
                            i++;
                        }
                        if (shipment.LTL.SpecialServices.EmailDocuments.SenderEmail != "")
                        {
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i] = new ShippingDocumentEMailRecipient();
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = EMailNotificationRecipientType.SHIPPER;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.SenderEmail;
                            i++;
                        }
                        if (shipment.LTL.SpecialServices.EmailDocuments.ThirdPartyEmail != "")
                        {
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i] = new ShippingDocumentEMailRecipient();
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = EMailNotificationRecipientType.THIRD_PARTY;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                            webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.ThirdPartyEmail;
                            i++;
                        }
                    }
                    // Image and stock type are set on the same format object that holds the
                    // dispositions, so they apply whether or not emailing was added.
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.ImageType = ShippingDocumentImageType.PDF;
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.ImageTypeSpecified = true;
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.StockType = ShippingDocumentStockType.PAPER_LETTER;
                    webShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail.Format.StockTypeSpecified = true;
                }
            }
            #endregion
            #region Return Instructions
            // Return instructions are requested whenever the shipper instructions text is neither
            // null nor empty. This holds for any shipment type, since no other flag is checked.
            if (!string.IsNullOrEmpty(shipment.Returns.SpecialServices.ShipperInstructions.ShipperInstructions))
            {
                if (webShipment.ShippingDocumentSpecification == null)
                    webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                // An existing return instructions detail is kept, but the lines below give it a
                // new format every time.
                if (webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail == null)
                    webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail = new ReturnInstructionsDetail();
                requestedDoocs.Add(RequestedShippingDocumentType.RETURN_INSTRUCTIONS);
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format = new ShippingDocumentFormat();
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.ImageType = ShippingDocumentImageType.PDF;
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.ImageTypeSpecified = true;
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.Localization = new WebShip.Localization();
                // The instructions are always requested with the language code "EN"; no shipment
                // setting changes it.
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.Localization.LanguageCode = "EN";
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.ProvideInstructions = true;
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.ProvideInstructionsSpecified = true;
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.StockType = ShippingDocumentStockType.PAPER_LETTER;
                webShipment.ShippingDocumentSpecification.ReturnInstructionsDetail.Format.StockTypeSpecified = true;
            }
            #endregion
            #region Proforma Invoice
            // Only the type is added. Unlike the certificate of origin, no proforma detail or
            // format is built here. The International.IsEnabled flag is not checked either.
            if (shipment.International.RequestedDocuments.ProformaInvoice)
            {
                requestedDoocs.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
            }
            #endregion
            // With an empty list, ShippingDocumentTypes is left as it was, including any types
            // added earlier through AddRequestedDocumentCopies. With a non-empty list, the new
            // array replaces whatever was there, those types included.
            if (requestedDoocs.Count > 0)
            {
                // Needed when the proforma invoice is the only type requested for a shipment that
                // isn't international, because that block creates no specification.
                if (webShipment.ShippingDocumentSpecification == null)
                {
                    webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
                }
                webShipment.ShippingDocumentSpecification.ShippingDocumentTypes = requestedDoocs.ToArray();
            }
        }
        #endregion

        #region Upload Customer Images
        /// <summary>
        /// Fills the static _customerImages array from the printer settings and uploads the
        /// matching image files. With neither image selected, _customerImages is set to null, so
        /// no value from an earlier shipment stays in place. This must run before
        /// PopulateShippingDocumentSpecification, which copies _customerImages into the document
        /// details.
        /// </summary>
        private static void PrepareCustomerImages(Shipment shipment)
        {
            // The array length equals the number of chosen images: 2 when both the letterhead and
            // the signature are used, 1 when only one is.
            if (shipment.International.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed && shipment.International.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed)
            {
                _customerImages = new CustomerImageUsage[2];
            }
            else if (shipment.International.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed)
            {
                _customerImages = new CustomerImageUsage[1];
            }
            else if (shipment.International.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed)
            {
                _customerImages = new CustomerImageUsage[1];
            }
            else
            {
                _customerImages = null;
            }

            List<UploadImage> uploadImage = new List<UploadImage>();
            // When chosen, the letterhead always sits at index 0.
            if (shipment.International.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed)
            {
                _customerImages[0] = new CustomerImageUsage();
                // The ship-side id IMAGE_4 on the usage and the upload-side id IMAGE_4 come from
                // two different enums and are set in pairs. Changing one without the other breaks
                // the match between the usage and the uploaded image.
                _customerImages[0].Id = WebShip.ImageId.IMAGE_4;
                _customerImages[0].IdSpecified = true;
                _customerImages[0].Type = CustomerImageUsageType.LETTER_HEAD;
                _customerImages[0].TypeSpecified = true;
                string letterHeadImagePath = shipment.International.RequestedDocuments.PrinterSettings.DigitalLetterHeadImagePath;
                UploadImage image = new UploadImage();
                image.Image = GetImageFromFile(letterHeadImagePath);
                image.ImageId = WebUpload.ImageId.IMAGE_4;
                uploadImage.Add(image);
            }
            if (shipment.International.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed)
            {
                // Example: with both images chosen, the signature goes to index 1 after the
                // letterhead. With only the signature chosen, it goes to index 0 of the one-slot
                // array.
                int index = (shipment.International.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed && shipment.International.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed) ? 1 : 0;
                _customerImages[index] = new CustomerImageUsage();
                _customerImages[index].Id = WebShip.ImageId.IMAGE_5;
                _customerImages[index].IdSpecified = true;
                _customerImages[index].Type = CustomerImageUsageType.SIGNATURE;
                _customerImages[index].TypeSpecified = true;
                string signatureImagePath = shipment.International.RequestedDocuments.PrinterSettings.DigitalSignatureImagePath;
                UploadImage image = new UploadImage();
                // The signature bytes are read directly with File.ReadAllBytes, which throws when
                // the path does not exist or cannot be read, so the upload below is then not
                // reached.
                image.Image = File.ReadAllBytes(signatureImagePath);
                image.ImageId = WebUpload.ImageId.IMAGE_5;
                uploadImage.Add(image);
            }
            // One call uploads every chosen image together, letterhead first and signature second.
            // Nothing is uploaded when neither image was chosen.
            if (uploadImage.Count > 0)
            {
                WebUpload.UploadImageReply upLoadImageReply = Ship.Instance.UploadImages(shipment, uploadImage.ToArray());
            }
        }
        /// <summary>
        /// Find a customer image by its usage type.
        /// </summary>
        /// <returns>CustomerImageUsage</returns>
        private static CustomerImageUsage FindCustomerImageByID(CustomerImageUsageType customerImageType)
        {
            // A foreach over a null array throws NullReferenceException, so call this only after
            // PrepareCustomerImages has chosen at least one image. It returns the first usage with
            // a matching type; with both images chosen, asking for SIGNATURE returns element 1.
            foreach (CustomerImageUsage image in _customerImages)
            {
                if (image.Type == customerImageType)
                {
                    return image;
                }
            }
            // Null means no usage of that type was set up for this shipment.
            return null;
        }
        #endregion

        #region Common Handler
        /// <summary>
        /// Sets the description only when the customs clearance detail has no commodities yet,
        /// creating a single commodity for it. If commodities already exist, they are left
        /// unchanged and the description is not stored.
        /// </summary>
        private static void AddCommodityDescription(ref WebShip.RequestedShipment webShipment, string description)
        {
            if (webShipment.CustomsClearanceDetail == null)
            {
                webShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
            }
            if (webShipment.CustomsClearanceDetail.Commodities == null || webShipment.CustomsClearanceDetail.Commodities.Length == 0)
            {
                webShipment.CustomsClearanceDetail.Commodities = new Commodity[1];
                webShipment.CustomsClearanceDetail.Commodities[0] = new Commodity();
                webShipment.CustomsClearanceDetail.Commodities[0].Description = description;
            }
        }
        /// <summary>
        /// Appends one document reference to the ETD detail and keeps the earlier ones, creating
        /// the EtdDetail on first use. SpecialServicesRequested is read without a null check, so it
        /// must already be set. The same reference passed twice is stored twice.
        /// </summary>
        private static void AddDocumentReferences(ref WebShip.RequestedShipment webShipment, UploadDocumentReferenceDetail docReference)
        {
            if (webShipment.SpecialServicesRequested.EtdDetail == null)
            {
                webShipment.SpecialServicesRequested.EtdDetail = new EtdDetail();
            }
            if (webShipment.SpecialServicesRequested.EtdDetail.DocumentReferences == null)
            {
                webShipment.SpecialServicesRequested.EtdDetail.DocumentReferences = new UploadDocumentReferenceDetail[1];
                webShipment.SpecialServicesRequested.EtdDetail.DocumentReferences[0] = docReference;
            }
            else
            {
                // Arrays have a fixed length, so the existing references are copied into a list,
                // the new one is added and a new array is written back. Two existing references
                // become three.
                List<UploadDocumentReferenceDetail> docReferences = new List<UploadDocumentReferenceDetail>(webShipment.SpecialServicesRequested.EtdDetail.DocumentReferences);
                docReferences.Add(docReference);
                webShipment.SpecialServicesRequested.EtdDetail.DocumentReferences = docReferences.ToArray();
            }
        }
        /// <summary>
        /// Adds one document type to the specification's ShippingDocumentTypes, creating the
        /// specification if needed. PopulateShippingDocumentSpecification assigns that array
        /// outright when it has types to request, so its order relative to this method decides
        /// which types are kept.
        /// </summary>
        private static void AddRequestedDocumentCopies(ref WebShip.RequestedShipment webShipment, RequestedShippingDocumentType docType)
        {
            List<RequestedShippingDocumentType> requestedDocs = new List<RequestedShippingDocumentType>();

            if (webShipment.ShippingDocumentSpecification == null)
            {
                webShipment.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();
            }
            // A null array becomes a one-element array holding docType.
            if (webShipment.ShippingDocumentSpecification.ShippingDocumentTypes == null)
            {
                webShipment.ShippingDocumentSpecification.ShippingDocumentTypes = new RequestedShippingDocumentType[1];
                webShipment.ShippingDocumentSpecification.ShippingDocumentTypes[0] = docType;
            }
            else if (webShipment.ShippingDocumentSpecification.ShippingDocumentTypes.Length > 0)
            {
                requestedDocs = new List<RequestedShippingDocumentType>(webShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
                requestedDocs.Add(docType);
                webShipment.ShippingDocumentSpecification.ShippingDocumentTypes = requestedDocs.ToArray();
            }
        }        
        /// <summary>
        /// Adds one document type to the ETD detail's RequestedDocumentCopies and keeps the earlier
        /// entries, creating the EtdDetail on first use. SpecialServicesRequested must already be
        /// set, because it is read without a null check.
        /// </summary>
        private static void AddEtdRequestedDocumentCopies(ref WebShip.RequestedShipment webShipment, RequestedShippingDocumentType docType)
        {
            if (webShipment.SpecialServicesRequested.EtdDetail == null)
            {
                webShipment.SpecialServicesRequested.EtdDetail = new EtdDetail();
            }
            List<RequestedShippingDocumentType> requestedDocs = new List<RequestedShippingDocumentType>();
            // When no copies exist yet, the list starts empty, so the first call leaves a
            // one-element array. A later call grows it to two, in call order.
            if (webShipment.SpecialServicesRequested.EtdDetail.RequestedDocumentCopies != null)
            {
                requestedDocs = new List<RequestedShippingDocumentType>(webShipment.SpecialServicesRequested.EtdDetail.RequestedDocumentCopies);
            }
            requestedDocs.Add(docType);
            webShipment.SpecialServicesRequested.EtdDetail.RequestedDocumentCopies = requestedDocs.ToArray();
        }
        #endregion
    }
}
