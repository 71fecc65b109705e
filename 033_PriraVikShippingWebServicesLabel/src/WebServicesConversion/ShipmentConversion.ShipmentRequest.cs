/*
 * Maps business Shipment objects to web-service request types, and maps web-service upload replies
 * back to business reply objects. MapToWebShipment is the central path. It resets the shared
 * static totals and runs a fixed sequence of Populate steps that fill one RequestedShipment passed
 * by ref, branching between a freight (LTL) path and a package path. It then adds email alerts and
 * shipping documents. MapToWebShipmentReturn first overwrites the shipment's own fields with its
 * return data, then reuses MapToWebShipment and layers return and customs-option details on top.
 * The two upload-reply mappers start from the request items and mark the failures reported in the
 * reply's status list.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.WebServices.Labels.WebUpload;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessObjects = PriraVik.BusinessObjects;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;
using WebUpload = PriraVik.Shipping.WebServices.Labels.WebUpload;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        #region Private Methods

        /// <summary>
        /// Fills the handling-charge block. The rate type basis is always ACCOUNT. The three
        /// charge-type checks are independent ifs, so at most one matches, and a charge type
        /// matching none of them leaves only the basis set. For example, a percentage-of-net-charge
        /// charge with Amount 5 yields PercentValue 5 and element basis NET_CHARGE.
        /// </summary>
        private static void PopulateHandlingCharges(Shipment shipment, HandlingCharge handlingCharge, ref WebShip.RequestedShipment webShipment)
        {
            webShipment.VariableHandlingChargeDetail = new WebShip.VariableHandlingChargeDetail();
            webShipment.VariableHandlingChargeDetail.RateTypeBasis = WebShip.RateTypeBasisType.ACCOUNT;
            webShipment.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;

            if (handlingCharge.ChargeType == HandlingChargeTypes.FixedHandlingCharge)
            {
                webShipment.VariableHandlingChargeDetail.FixedValue = new WebShip.Money();
                webShipment.VariableHandlingChargeDetail.FixedValue.Amount = handlingCharge.Amount;
                // Fixed charges take their currency from the first package's declared value, so
                // Packages must hold at least one package with special services and a declared
                // value by the time this runs.
                webShipment.VariableHandlingChargeDetail.FixedValue.Currency = shipment.Packages[0].SpecialServices.DeclaredValue.Currency.ToString();

            }

            // Percentage amounts go into PercentValue unchanged, and the matching Specified flags
            // are set with them so the optional values are written into the serialized request.
            if (handlingCharge.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge)
            {
                webShipment.VariableHandlingChargeDetail.PercentValue = handlingCharge.Amount;
                webShipment.VariableHandlingChargeDetail.PercentValueSpecified = true;
                // This charge type is sent with NET_CHARGE_EXCLUDING_TAXES as its element basis,
                // while the net-charge type below is sent with NET_CHARGE.
                webShipment.VariableHandlingChargeDetail.RateElementBasis = WebShip.RateElementBasisType.NET_CHARGE_EXCLUDING_TAXES;
                webShipment.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
            }

            if (handlingCharge.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge)
            {
                webShipment.VariableHandlingChargeDetail.PercentValue = handlingCharge.Amount;
                webShipment.VariableHandlingChargeDetail.PercentValueSpecified = true;
                webShipment.VariableHandlingChargeDetail.RateElementBasis = WebShip.RateElementBasisType.NET_CHARGE;
                webShipment.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
            }
        }

        /// <summary>
        /// Builds the image upload reply from the request images, then marks the entries whose
        /// status in the reply is a failure. The list holds the same objects as imageRequests, so
        /// these updates are also visible through the caller's array.
        /// </summary>
        internal static UploadImageReply MapToUploadImageReply(Shipment s, UploadImage[] imageRequests, UploadImagesReply webServicesReply)
        {
            var uploadImageReply = new UploadImageReply();
            uploadImageReply.UploadImages = imageRequests.ToList();

            // We are expecting to see one ImageUploadStatus for each image we sent.
            foreach (var imageUploadStatusDetail in webServicesReply.ImageStatuses)
            {
                // Statuses without StatusSpecified are skipped, and so are successful ones, so
                // those images keep whatever UploadSuccess and ErrorMessage they came in with.
                if (imageUploadStatusDetail.StatusSpecified)
                {
                    // If the upload status was not a success, then we need match this one up with
                    //  the auto to our input and write "No" to the UploadSuccess field. We will also 
                    //  pass the status details message to the output for processing and display. 
                    if (imageUploadStatusDetail.Status != UploadImageStatusType.SUCCESS)
                    {
                        // A failure is recorded only when StatusInfo is present; a failed status
                        // with no info leaves the image unchanged.
                        if (imageUploadStatusDetail.StatusInfoSpecified)
                        {
                            // Status entries are matched to input images by ImageId against the
                            // reply's Id. An Id with no matching image is ignored, and Find
                            // returns the first image when several share an Id.
                            var uploadImage = uploadImageReply.UploadImages.Find(i => i.ImageId == imageUploadStatusDetail.Id);

                            if (uploadImage != null)
                            {
                                // Only non-success statuses reach this line, so UploadSuccess
                                // becomes false and the error message is then filled from
                                // StatusInfo.
                                uploadImage.UploadSuccess = imageUploadStatusDetail.Status == UploadImageStatusType.SUCCESS;

                                if (!uploadImage.UploadSuccess)
                                {
                                    if (imageUploadStatusDetail.StatusInfoSpecified)
                                    { uploadImage.ErrorMessage = imageUploadStatusDetail.StatusInfo.ToString(); }
                                }
                            }
                        }
                    }
                }
            }

            return uploadImageReply;
        }

        /// <summary>
        /// Follows the same pattern as the image mapper, but matches by DocumentID. For successful
        /// uploads it also records the producer and the document type returned by the service.
        /// </summary>
        internal static UploadDocumentReply MapToUploadDocumentReply(Shipment s, UploadDocument[] documents, UploadDocumentsReply webServicesReply)
        {
            var uploadDocumentReply = new UploadDocumentReply();
            uploadDocumentReply.UploadDocuments = documents.ToList();

            // We are expecting to see one UploadDocumentStatus for each image we sent.
            foreach (var uploadDocumentStatusDetail in webServicesReply.DocumentStatuses)
            {
                // The lookup happens before any status check, so the failure and success branches
                // below both work on the same matched document. It is null when no input document
                // has that ID.
                var uploadDocument = uploadDocumentReply.UploadDocuments.Find(i => i.DocumentID == uploadDocumentStatusDetail.DocumentId);

                if (uploadDocumentStatusDetail.StatusSpecified)
                {
                    // If the upload status was not a success, then we need match this one up with
                    //  the auto to our input and write "No" to the UploadSuccess field. We will also 
                    //  pass the status details message to the output for processing and display. 
                    if (uploadDocumentStatusDetail.Status != UploadDocumentStatusType.SUCCESS)
                    {
                        // As with images, a failed status without StatusInfo leaves the document
                        // untouched.
                        if (uploadDocumentStatusDetail.StatusInfoSpecified)
                        {
                            if (uploadDocument != null)
                            {
                                uploadDocument.UploadSuccess = uploadDocumentStatusDetail.Status == UploadDocumentStatusType.SUCCESS;

                                if (!uploadDocument.UploadSuccess)
                                {
                                    if (uploadDocumentStatusDetail.StatusInfoSpecified)
                                    { uploadDocument.ErrorMessage = uploadDocumentStatusDetail.StatusInfo.ToString(); }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Successful uploads copy the producer only when the reply flags it as
                        // present. The document type is always converted through
                        // FromWebDocumentType and overwrites the input's type.
                        if (uploadDocumentStatusDetail.DocumentProducerSpecified)
                        { uploadDocument.DocumentProducer = uploadDocumentStatusDetail.DocumentProducer.ToString(); }

                        uploadDocument.DocumentType = uploadDocumentStatusDetail.DocumentType.FromWebDocumentType();
                    }

                }
            }

            return uploadDocumentReply;
        }

        /// <summary>
        /// Sets label options for freight (LTL) shipments. It reuses an existing LabelSpecification
        /// if one is present, and always replaces its disposition array with a new two-slot array.
        /// </summary>
        private static void PopulateFreightLabel(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            if (webShipment.LabelSpecification == null)
            {
                webShipment.LabelSpecification = new WebShip.LabelSpecification();
            }

            // Slot 0 is always the RETURNED disposition. Slot 1 is filled only when document
            // emailing is enabled; otherwise it stays null.
            webShipment.LabelSpecification.Dispositions = new WebShip.ShippingDocumentDispositionDetail[2];
            webShipment.LabelSpecification.Dispositions[0] = new WebShip.ShippingDocumentDispositionDetail();
            webShipment.LabelSpecification.Dispositions[0].DispositionType = WebShip.ShippingDocumentDispositionType.RETURNED;
            webShipment.LabelSpecification.Dispositions[0].DispositionTypeSpecified = true;

            // Image type and stock type come from the configured label printer through the
            // conversion extensions, and the format is fixed at COMMON2D. Unlike the package path,
            // no printing orientation is set here.
            webShipment.LabelSpecification.ImageType = shipment.PrinterSettings.LabelPrinter.LabelType.ToWebImageType();
            webShipment.LabelSpecification.ImageTypeSpecified = true;
            webShipment.LabelSpecification.LabelFormatType = WebShip.LabelFormatType.COMMON2D;
            webShipment.LabelSpecification.LabelStockType = shipment.PrinterSettings.LabelPrinter.ToWebLabelStockType();
            webShipment.LabelSpecification.LabelStockTypeSpecified = true;

            if (shipment.LTL.SpecialServices.EmailDocuments.IsEnabled)
            {
                webShipment.LabelSpecification.Dispositions[1] = new WebShip.ShippingDocumentDispositionDetail();
                webShipment.LabelSpecification.Dispositions[1].DispositionType = WebShip.ShippingDocumentDispositionType.EMAILED;
                webShipment.LabelSpecification.Dispositions[1].DispositionTypeSpecified = true;
                webShipment.LabelSpecification.Dispositions[1].EMailDetail = new WebShip.ShippingDocumentEMailDetail();
                // There are five slots, one per possible recipient kind. The counter i packs the
                // non-empty addresses from slot 0 in the fixed order broker, other, recipient,
                // sender, third party. For example, with only the other and sender addresses set,
                // slot 0 is OTHER, slot 1 is SHIPPER and slots 2 to 4 stay null.
                webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients = new WebShip.ShippingDocumentEMailRecipient[5];
                int i = 0;
                if (shipment.LTL.SpecialServices.EmailDocuments.BrokerEmail != "")
                {
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i] = new WebShip.ShippingDocumentEMailRecipient();
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = WebShip.EMailNotificationRecipientType.BROKER;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.BrokerEmail;
                    i++;
                }
                if (shipment.LTL.SpecialServices.EmailDocuments.OtherEmail != "")
                {
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i] = new WebShip.ShippingDocumentEMailRecipient();
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = WebShip.EMailNotificationRecipientType.OTHER;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.OtherEmail;
                    i++;
                }
                if (shipment.LTL.SpecialServices.EmailDocuments.RecipientEmail != "")
                {
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i] = new WebShip.ShippingDocumentEMailRecipient();
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = WebShip.EMailNotificationRecipientType.RECIPIENT;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.RecipientEmail;
                    i++;
                }
                if (shipment.LTL.SpecialServices.EmailDocuments.SenderEmail != "")
                {
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i] = new WebShip.ShippingDocumentEMailRecipient();
                    // The sender's address is sent with the SHIPPER recipient type.
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = WebShip.EMailNotificationRecipientType.SHIPPER;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.SenderEmail;
                    i++;
                }
                if (shipment.LTL.SpecialServices.EmailDocuments.ThirdPartyEmail != "")
                {
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i] = new WebShip.ShippingDocumentEMailRecipient();
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientType = WebShip.EMailNotificationRecipientType.THIRD_PARTY;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].RecipientTypeSpecified = true;
                    webShipment.LabelSpecification.Dispositions[1].EMailDetail.EMailRecipients[i].Address = shipment.LTL.SpecialServices.EmailDocuments.ThirdPartyEmail;
                    i++;
                }
            }
        }

        /// <summary>
        /// Sets label options for the package (non-freight) path. It reuses any existing
        /// LabelSpecification and sets the image type, stock type, COMMON2D format and the
        /// orientation derived from the doc tab position.
        /// </summary>
        private static void PopulateWebShipmentLabelSpecification(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            if (webShipment.LabelSpecification == null)
            {
                webShipment.LabelSpecification = new WebShip.LabelSpecification();
            }

            webShipment.LabelSpecification.ImageType = shipment.PrinterSettings.LabelPrinter.LabelType.ToWebImageType();
            webShipment.LabelSpecification.LabelStockType = shipment.PrinterSettings.LabelPrinter.ToWebLabelStockType();
            webShipment.LabelSpecification.LabelStockTypeSpecified = true;
            webShipment.LabelSpecification.ImageTypeSpecified = true;
            webShipment.LabelSpecification.LabelFormatType = WebShip.LabelFormatType.COMMON2D;
            webShipment.LabelSpecification.LabelStockTypeSpecified = true;
            webShipment.LabelSpecification.LabelPrintingOrientation = GetLabelPrintingOrientation(shipment);
            webShipment.LabelSpecification.LabelPrintingOrientationSpecified = true;
        }

        /// <summary>
        /// Returns TOP_EDGE_OF_TEXT_FIRST when the label printer's doc tab is at the top; every
        /// other doc tab value gives BOTTOM_EDGE_OF_TEXT_FIRST.
        /// </summary>
        private static WebShip.LabelPrintingOrientationType GetLabelPrintingOrientation(Shipment shipment)
        {
            if (shipment.PrinterSettings.LabelPrinter.DocTab == DocTabOrientations.Top)
            {
                return WebShip.LabelPrintingOrientationType.TOP_EDGE_OF_TEXT_FIRST;
            }

            return WebShip.LabelPrintingOrientationType.BOTTOM_EDGE_OF_TEXT_FIRST;
        }

        #endregion

        #region Internal Methods

        #region webShip
        /// <summary>
        /// Adds commodities, customs clearance and the shipping document specification to a request
        /// that is already built, after PrepareCustomerImages has run on the shipment. The returned
        /// object is the same one passed in by ref. MapToWebShipment calls this as its last step,
        /// so the return path finds these parts already in place.
        /// </summary>
        internal static WebShip.RequestedShipment MapToWebShippingDocuments(Shipment s, ref WebShip.RequestedShipment webShipment)
        {
            PrepareCustomerImages(s);
            PopulateCommodities(s, ref webShipment);
            PopulateCustomsClearanceDetail(s, ref webShipment);
            PopulateShippingDocumentSpecification(s, ref webShipment);

            return webShipment;
        }

        /// <summary>
        /// Builds a return label request. The ICurrentSender resolved from the container supplies
        /// the sender that is passed on to MapToWebShipment.
        /// </summary>
        internal static WebShip.RequestedShipment MapToWebShipmentReturn(Shipment s, int sequenceNumber, IUnityContainer container)
        {
            ICurrentSender currentSender = container.Resolve<ICurrentSender>();
            
            // RETURNS : Create a shipment that represents the return manually typed for the Label
            // We need to do this because even if it returns is checked, we want to print the label mannualy
            // typed. But we don't wantPriraVik to return the tracking information.
            CopyReturnToShipment(s);
            // CopyReturnToShipment has already overwritten the caller's Shipment with its return
            // data and set ShipmentType to Return. MapToWebShipment therefore builds the request
            // from the return packages, recipient and sender, and takes the return branch of the
            // email-alert check.
            WebShip.RequestedShipment request = MapToWebShipment(s, sequenceNumber, currentSender.CurrentSender);

            // Creates the special services container if the base mapping left it null, so the
            // return detail can be attached.
            if (request.SpecialServicesRequested == null)
                request.SpecialServicesRequested = new WebShip.ShipmentSpecialServicesRequested();

            request.SpecialServicesRequested.ReturnShipmentDetail = new WebShip.ReturnShipmentDetail();
            // Registers RETURN_SHIPMENT as a requested special service type alongside the return
            // detail just attached.
            AddShipmentSpecialServiceRequest("RETURN_SHIPMENT", ref request);

            // Let Identify that this shipment is for a return (but the Return Tracking Number will be ignored in this return)
            request.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = WebShip.ReturnType.PRINT_RETURN_LABEL;
            // Dereferences CustomsClearanceDetail, so this relies on the base mapping having
            // created it. Any customs options it already held are replaced with a fresh object.
            request.CustomsClearanceDetail.CustomsOptions = new WebShip.CustomsOptionDetail();
            // A processing type of None sends no customs option type and leaves TypeSpecified
            // false. Each other listed value maps onto the web enum member of the same name.
            if (s.Returns.International.CustomsProcessingType != InternationalReturnProcessingType.None)
            {
                switch (s.Returns.International.CustomsProcessingType)
                {
                    case InternationalReturnProcessingType.EXHIBITION_TRADE_SHOW:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.EXHIBITION_TRADE_SHOW;
                        break;
                    case InternationalReturnProcessingType.FAULTY_ITEM:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.FAULTY_ITEM;
                        break;
                    case InternationalReturnProcessingType.FOR_REPAIR:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.FOR_REPAIR;
                        break;
                    case InternationalReturnProcessingType.ITEM_FOR_LOAN:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.ITEM_FOR_LOAN;
                        break;
                    case InternationalReturnProcessingType.OTHER:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.OTHER;
                        break;
                    case InternationalReturnProcessingType.REJECTED:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.REJECTED;
                        break;
                    case InternationalReturnProcessingType.TRIAL:
                        request.CustomsClearanceDetail.CustomsOptions.Type = WebShip.CustomsOptionType.TRIAL;
                        break;
                }
                request.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
            }

            // The description is set independently of the processing type, so a reason is sent
            // even when the type is None.
            if (!string.IsNullOrEmpty(s.Returns.International.CustomsProcessingReason))
                request.CustomsClearanceDetail.CustomsOptions.Description = s.Returns.International.CustomsProcessingReason;

            // The RMA number, taken from the references just copied from the return, is sent as
            // the Rma reason.
            if (!string.IsNullOrEmpty(s.References.RMANumber))
            {
                request.SpecialServicesRequested.ReturnShipmentDetail.Rma = new WebShip.Rma();
                request.SpecialServicesRequested.ReturnShipmentDetail.Rma.Reason = s.References.RMANumber;
            }

            // The return instructions text goes into ReturnInstructionsDetail.CustomText. The
            // specification and detail objects are created only when missing, so anything built by
            // the earlier document mapping is kept.
            if (!string.IsNullOrEmpty(s.Returns.SpecialServices.ShipperInstructions.ShipperInstructions))
            {

                if (request.ShippingDocumentSpecification == null)
                    request.ShippingDocumentSpecification = new WebShip.ShippingDocumentSpecification();

                if (request.ShippingDocumentSpecification.ReturnInstructionsDetail == null)
                    request.ShippingDocumentSpecification.ReturnInstructionsDetail = new WebShip.ReturnInstructionsDetail();

                request.ShippingDocumentSpecification.ReturnInstructionsDetail.CustomText = s.Returns.SpecialServices.ShipperInstructions.ShipperInstructions;                
            }

            return request;
        }

        /// <summary>
        /// Overwrites the shipment in place with its Returns data so the normal mapping path can be
        /// reused. Packages, recipient and references are replaced with the return's objects. The
        /// Sender object is kept and its fields are copied one by one. Payment type and account
        /// move onto the existing Payment object, and ShipmentType is set to Return last.
        /// </summary>
        private static void CopyReturnToShipment(Shipment s)
        {
            Returns r = s.Returns;

            // PackageCount is taken from the return package list so it matches the Packages
            // assignment on the next line.
            s.PackageCount = r.Packages.Count;
            s.Packages = r.Packages;
            s.PackageType = r.PackageType;
            s.Payment.PaymentType = r.PaymentType.PaymentType;
            s.Payment.AccountNumber = r.PaymentType.AccountNumber;
            s.Recipient = r.Recipient;
            s.References = r.References;
            
            s.Sender.AccountNumber = r.Sender.AccountNumber;
            s.Sender.Address1 = r.Sender.Address1;
            s.Sender.Address2 = r.Sender.Address2;
            s.Sender.City = r.Sender.City;
            s.Sender.CompanyName = r.Sender.CompanyName;
            s.Sender.ContactName = r.Sender.ContactName;
            s.Sender.Country = r.Sender.Country;
            s.Sender.Department = r.Sender.Department;
            s.Sender.Fax = r.Sender.Fax;
            s.Sender.ID = r.Sender.ID;
            s.Sender.Pager = r.Sender.Pager;
            s.Sender.Phone = r.Sender.Phone;
            s.Sender.State = r.Sender.State;
            s.Sender.TaxID = r.Sender.TaxID;
            s.Sender.USPSMailerID = r.Sender.USPSMailerID;
            s.Sender.Zip = r.Sender.Zip;

            s.Service = r.ServiceType;
            s.SmartPost = r.SmartPost;
            // Return special services are converted to the shipment special service type, so later
            // reads of shipment.SpecialService see the converted return services.
            s.SpecialService = r.SpecialServices.ToShipmentSpecialService();
            s.ShipmentType = ShipmentType.Return;
        }


        /// <summary>
        /// Returns true only for the four services listed; every other service returns false.
        /// </summary>
        private static bool IsExpressFreight(Shipment shipment)
        {
            switch (shipment.Service)
            {
                case ServiceType.InternationalEconomyFreight:
                case ServiceType.OneDayFreight:
                case ServiceType.TwoDayFreight:
                case ServiceType.ThreeDayFreight:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a complete request for one shipment or return. Every Populate call writes into
        /// the one request passed by ref, in a fixed order, and the shipping-documents step runs
        /// last, after email alerts.
        /// </summary>
        internal static WebShip.RequestedShipment MapToWebShipment(Shipment shipment, int sequenceNumber, BusinessObjects.Sender sender)
        {
            var requestedShipment = new WebShip.RequestedShipment();
            // These are static totals shared across the partial class. They are reset here so each
            // mapping starts from zero rather than carrying totals over from the previous
            // shipment.
            _declaredValue = 0;
            _totalWeight = 0;

            PopulateShipmentType(shipment, ref requestedShipment);
            PopulateShippingCharges(shipment, ref requestedShipment);
            PopulateDeliveryInstructions(shipment, ref requestedShipment);
            PopulateHoldAtLocation(shipment, ref requestedShipment);

            // Freight shipments get a freight detail and the freight label with its dispositions.
            // All other shipments get package line items, home delivery, SmartPost, weight,
            // references, hazardous materials and the package label specification. The steps after
            // the branch run in both cases.
            if (shipment.LTL.IsEnabled)
            {
                PopulateFreightShipmentDetail(shipment, ref requestedShipment, sender, sequenceNumber);
                PopulateFreightLabel(shipment, ref requestedShipment);
            }
            else
            {
                PopulatePackageLineItem(shipment, sequenceNumber, ref requestedShipment);
                PopulateHomeDelivery(shipment, ref requestedShipment);
                PopulateSmartPost(shipment, ref requestedShipment);
                PopulateShipmentWeight(shipment, ref requestedShipment);
                PopulateCustomerReference(shipment, ref requestedShipment);
                PopulateHazMatShipment(shipment, sequenceNumber, ref requestedShipment);
                PopulateWebShipmentLabelSpecification(shipment, ref requestedShipment);
            }
            PopulateShipmentTotalInsuredValue(shipment, ref requestedShipment);
            PopulateShipper(shipment, ref requestedShipment, sender);
            PopulateRecipient(shipment, ref requestedShipment);
            PopulateSpecialService(shipment, ref requestedShipment);
            PopulateShipmentProcessingoptions(shipment, ref requestedShipment);
            PopulateRateRequest(shipment, ref requestedShipment);

            // Alerts are added for a normal shipment whose special service has alerts enabled, or
            // for a return whose Returns special services have them enabled. In both cases the
            // alerts passed in come from shipment.SpecialService, which CopyReturnToShipment
            // replaced on the return path.
            if (((shipment.ShipmentType == ShipmentType.Shipment && shipment.SpecialService.EmailAlerts.IsEnabled) ||
                (shipment.ShipmentType == ShipmentType.Return && shipment.Returns.SpecialServices.EmailAlerts.IsEnabled)))
            {
                PopulateEmailAlerts(shipment, ref requestedShipment, shipment.SpecialService.EmailAlerts);
            }
            MapToWebShippingDocuments(shipment, ref requestedShipment);
          

            return requestedShipment;
        }

        /// <summary>
        /// Fills the return association with the ship date and the print-label return type. It
        /// writes straight into SpecialServicesRequested.ReturnShipmentDetail, so both must exist
        /// before the call. A null Returns leaves the request unchanged.
        /// </summary>
        private static void PopulateReturnShipment(Shipment shipment, ref WebShip.RequestedShipment webShipment)
        {
            if (shipment.Returns != null)
            {
                Returns returns = shipment.Returns;

                webShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = WebShip.ReturnType.PRINT_RETURN_LABEL;
                webShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation = new WebShip.ReturnAssociationDetail();
                webShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDate = shipment.ShipDate;
                webShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified = true;

                // If we have a Special Service RETURN_SHIPMENT set then we need to instruct PriraVik to return us the Return Tracking Number in the Webservice
                if (shipment.ShipmentType == ShipmentType.Return)
                {
                    // For shipments already typed as Return, RETURN_SHIPMENT is registered and the
                    // return type set just above is replaced with the tag type.
                    AddShipmentSpecialServiceRequest("RETURN_SHIPMENT", ref webShipment);
                    webShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = WebShip.ReturnType.PRIRAVIK_TAG;
                }
            }
        }

        /// <summary>
        /// Adds EVENT_NOTIFICATION and builds one notification specification per alert. Each
        /// carries the alert's email address, format, language and locale, role and requested
        /// events. A new EventNotificationDetail replaces any existing one, and assigning it relies
        /// on SpecialServicesRequested already being present.
        /// </summary>
        private static void PopulateEmailAlerts(Shipment shipment, ref WebShip.RequestedShipment webShipment, EmailAlerts emailAlerts)
        {
            AddShipmentSpecialServiceRequest("EVENT_NOTIFICATION", ref webShipment);

            // 1. Specify the aggregration type
            webShipment.SpecialServicesRequested.EventNotificationDetail = new WebShip.ShipmentEventNotificationDetail();
            // Aggregation is fixed at PER_PACKAGE, and every notification shares the same personal
            // message.
            webShipment.SpecialServicesRequested.EventNotificationDetail.AggregationType = WebShip.ShipmentNotificationAggregationType.PER_PACKAGE;
            webShipment.SpecialServicesRequested.EventNotificationDetail.AggregationTypeSpecified = true;

            webShipment.SpecialServicesRequested.EventNotificationDetail.PersonalMessage = emailAlerts.Message;


            // 2. Specify the notification event requested, loop in all the Alerts to be added
            List<WebShip.ShipmentEventNotificationSpecification> notificationEventRequestedList = new List<WebShip.ShipmentEventNotificationSpecification>();

            // An empty Alerts list still sends the detail, with an empty EventNotifications array.
            foreach (ShipmentAlert shipmentAlert in emailAlerts.Alerts)
            {                
                WebShip.ShipmentEventNotificationSpecification notificationEventRequested = new WebShip.ShipmentEventNotificationSpecification();

                // Create a new notification detail
                notificationEventRequested.NotificationDetail = new WebShip.NotificationDetail();
                notificationEventRequested.NotificationDetail.EmailDetail = new WebShip.EMailDetail();
                notificationEventRequested.NotificationDetail.EmailDetail.EmailAddress = shipmentAlert.Email;

                notificationEventRequested.FormatSpecification = new WebShip.ShipmentNotificationFormatSpecification();
                notificationEventRequested.FormatSpecification.Type = shipmentAlert.Format.ToWebFormat();
                notificationEventRequested.FormatSpecification.TypeSpecified = true;
                notificationEventRequested.NotificationDetail.Localization = new WebShip.Localization();
                notificationEventRequested.NotificationDetail.Localization.LanguageCode = shipmentAlert.Language.ToWebLanguageCode();
                notificationEventRequested.NotificationDetail.Localization.LocaleCode = shipmentAlert.Language.ToWebLocaleCode();


                // Broker, recipient and sender map to their matching roles; every other person
                // type is sent as OTHER.
                switch (shipmentAlert.PersonType)
                {
                    case NotificationRecipientType.Broker:
                        notificationEventRequested.Role = WebShip.ShipmentNotificationRoleType.BROKER;
                        notificationEventRequested.RoleSpecified = true;
                        break;
                    case NotificationRecipientType.Recipient:
                        notificationEventRequested.Role = WebShip.ShipmentNotificationRoleType.RECIPIENT;
                        notificationEventRequested.RoleSpecified = true;
                        break;
                    case NotificationRecipientType.Sender:
                        notificationEventRequested.Role = WebShip.ShipmentNotificationRoleType.SHIPPER;
                        notificationEventRequested.RoleSpecified = true;
                        break;
                    default:
                        notificationEventRequested.Role = WebShip.ShipmentNotificationRoleType.OTHER;
                        notificationEventRequested.RoleSpecified = true;
                        break;
                }


                // Events are collected from the alert's flags in the order delivery, exception,
                // shipment, tender. For example, an alert with the delivery and tender flags set
                // yields [ON_DELIVERY, ON_TENDER], and an alert with no flags gets an empty Events
                // array.
                List<WebShip.NotificationEventType> notificationEventType = new List<WebShip.NotificationEventType>();

                if (shipmentAlert.DeliveryNotification)
                {
                    WebShip.NotificationEventType webServicesNotificationEventType = WebShip.NotificationEventType.ON_DELIVERY;
                    webServicesNotificationEventType = WebShip.NotificationEventType.ON_DELIVERY;
                    notificationEventType.Add(webServicesNotificationEventType);
                }

                if (shipmentAlert.ExceptionNotification)
                {
                    // Each flag block first initialises the variable to ON_DELIVERY and then
                    // assigns its own event, so only the second assignment reaches the list.
                    WebShip.NotificationEventType webServicesNotificationEventType = WebShip.NotificationEventType.ON_DELIVERY;
                    webServicesNotificationEventType = WebShip.NotificationEventType.ON_EXCEPTION;
                    notificationEventType.Add(webServicesNotificationEventType);
                }

                if (shipmentAlert.ShipmentNotification)
                {
                    WebShip.NotificationEventType webServicesNotificationEventType = WebShip.NotificationEventType.ON_DELIVERY;
                    webServicesNotificationEventType = WebShip.NotificationEventType.ON_SHIPMENT;
                    notificationEventType.Add(webServicesNotificationEventType);

                }

                if (shipmentAlert.TenderNotification)
                {
                    WebShip.NotificationEventType webServicesNotificationEventType = WebShip.NotificationEventType.ON_DELIVERY;
                    webServicesNotificationEventType = WebShip.NotificationEventType.ON_TENDER;
                    notificationEventType.Add(webServicesNotificationEventType);
                }
                notificationEventRequested.Events = notificationEventType.ToArray();                

                // Each specification is added whether or not it carries any events.
                notificationEventRequestedList.Add(notificationEventRequested);

            }
            
            // Assign the Array with the notification emails 
            webShipment.SpecialServicesRequested.EventNotificationDetail.EventNotifications = notificationEventRequestedList.ToArray();
        }
        #endregion

        #endregion
        
    }
}
