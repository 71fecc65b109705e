/*
 * Turns a ship web service's processed-shipment reply into the business objects' ShipmentReply,
 * with one PackageReply for each completed package. MapToShippingReply drives the work. For each
 * package it first copies that package's references onto the shipment, then calls
 * MapToPackageReply, which fills tracking, references, label and dry-ice data; PopulateLabel
 * writes the label image to disk, may copy it elsewhere, and hands it to a Ship sender for
 * printing. After the loop it fills the shipment-level fields, totals the package charges with
 * SumCharges and sets the shipment rating result as the reply's charges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web.Services;
using System.Xml.Schema;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using PriraVik.Shipping.WebServices.Labels.WebClose;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects;
using Surcharge = PriraVik.BusinessObjects.Shipping.Surcharge;
using ServiceType = PriraVik.BusinessObjects.Shipping.ServiceType;
// The business objects' reply and shipping enums, not the ship service's reply of the same name.
using ShipmentReply = PriraVik.BusinessObjects.Shipping.ShipmentReply;
using ShipmentStatus = PriraVik.BusinessObjects.Shipping.ShipmentStatus;
using SmartPostServiceTypes = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        /// <summary>
        /// Picks the extension appended to a saved label file from the printer's label type.
        /// PDF4x6, for instance, yields ".46P", so the saved name is the ship date and tracking
        /// number followed by .46P.
        /// </summary>
        static string GetLabelFileExtension(LabelTypes labelType)
        {
            String extension = "";

            switch (labelType)
            {
                case BusinessObjects.Shipping.LabelTypes.DIB:
                    extension = ".DIB";			    	        
                    break;
                case BusinessObjects.Shipping.LabelTypes.DIB3_5x5:
                    extension = ".4QD";
                    break;
                case BusinessObjects.Shipping.LabelTypes.DIB4x6:
                    extension = ".46D";
                    break;
               case BusinessObjects.Shipping.LabelTypes.DIB4x8:
                   extension = ".48D";
                    break;
               case BusinessObjects.Shipping.LabelTypes.DIB4x9:
                   extension = ".49D";
                    break;
               case BusinessObjects.Shipping.LabelTypes.Eltron199:
                   extension = ".199";
                    break;
               case BusinessObjects.Shipping.LabelTypes.Eltron299:
                   extension = ".299";
                   break;
               case BusinessObjects.Shipping.LabelTypes.Eltron399:
                   extension = ".399";
                   break;
               case BusinessObjects.Shipping.LabelTypes.Eltron499:
                   extension = ".499";
                   break;
                case BusinessObjects.Shipping.LabelTypes.PDF:
                    extension = ".PDF";			        
                    break;
                case BusinessObjects.Shipping.LabelTypes.PDF3_5x5:
                    extension = ".4QP";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PDF4x6:
                    extension = ".46P";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PDF4x8:
                    extension = ".48P";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PDF4x9:
                    extension = ".49P";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PNG:
                    extension = ".PNG";
                    break;    
                case BusinessObjects.Shipping.LabelTypes.PNG3_5x5:
                    extension = ".4QL";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PNG4x6:
                    extension = ".46L";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PNG4x8:
                    extension = ".48L";
                    break;
                case BusinessObjects.Shipping.LabelTypes.PNG4x9:
                    extension = ".49L";
                    break;
                case BusinessObjects.Shipping.LabelTypes.Zebra188:
                    extension = ".188";
                    break;
                case BusinessObjects.Shipping.LabelTypes.Zebra288:
                    extension = ".288";
                    break;
                case BusinessObjects.Shipping.LabelTypes.Zebra388:
                    extension = ".388";
                    break;
                case BusinessObjects.Shipping.LabelTypes.Zebra488:
                    extension = ".488";
                    break;                
			
                // Any label type not listed gives an empty extension, so the file keeps the bare
                // name built in MapToPackageReply.
                default:
                    extension = "";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// Saves the package's label image under the labels path, may copy it to the printer's
        /// local save folder, and appends it as Base64 to the reply's label buffers. When the
        /// printer is set to print and the sender is a Ship, it also sends the label for printing.
        /// packageReply is read here to build the print reply, so its charges and barcodes must
        /// already be filled when this runs.
        /// </summary>
        static void PopulateLabel(object sender, Shipment shipment, CompletedPackageDetail packageDetail, String fileName, ref PackageReply packageReply)
        {
            // A package without a label leaves the reply untouched, with no file, buffer or print.
            if (packageDetail.Label == null) return;

            PriraVik.BusinessObjects.Shipping.Printer printer = shipment.PrinterSettings;
            string savedDocumentPath = printer.LabelPrinter.LocalSaveFilePath;
                        
            // The file, buffer and print steps all sit under this check, so a label whose image
            // type is not marked as specified produces nothing.
            if (packageDetail.Label.ImageTypeSpecified)
            {
                // The file name comes from the caller, and the extension follows the configured
                // label type rather than the image type in the reply.
                String saveFilePath = Path.Combine(Paths.LabelsPath, fileName);
                saveFilePath += GetLabelFileExtension(printer.LabelPrinter.LabelType);

                // Write the File.
                FileStream fileStream = new FileStream(saveFilePath, FileMode.Create);
                // Only the first label part is written. The file is created or overwritten with
                // FileMode.Create, so shipping the same tracking number on the same date replaces
                // the earlier file.
                fileStream.Write(packageDetail.Label.Parts[0].Image,
                    0, packageDetail.Label.Parts[0].Image.Length);
                fileStream.Close();

                // The copy happens only when a save folder is configured and the printer is not
                // set to print only.
                if (savedDocumentPath != "" && printer.LabelPrinter.PrintOrSaveType != PrintSaveType.PrintOnly)
                {
                    //Save label to specified location.
                    try
                    {
                        // The folder is created on demand, and any failure in creating it or
                        // copying the file is swallowed by the empty catch, so the reply is still
                        // built.
                        if (!Directory.Exists(savedDocumentPath)) Directory.CreateDirectory(savedDocumentPath);

                        // The copy keeps the same file name as the one just written, placed inside
                        // the save folder.
                        savedDocumentPath = savedDocumentPath + "\\" + Path.GetFileName(saveFilePath);
                        if (File.Exists(saveFilePath)) File.Copy(saveFilePath, savedDocumentPath);
                    }
                    catch { }
                }

                // Every label with a specified image type gets a Base64 buffer, whatever the print
                // or save setting.
                String asText = Convert.ToBase64String(packageDetail.Label.Parts[0].Image);
                packageReply.LabelBuffers.Add(asText);

                // Printing follows the PrintOnly and PrintAndSave settings. Any other setting
                // leaves the label saved and buffered only.
                if (printer.LabelPrinter.PrintOrSaveType == PrintSaveType.PrintOnly
                    || printer.LabelPrinter.PrintOrSaveType == PrintSaveType.PrintAndSave)
                {
                    // This is an exact type comparison, so a sender of a type derived from Ship
                    // does not print.
                    if (sender.GetType() == typeof(Ship))
                    {
                        ShipmentReply printLabel = new ShipmentReply();

                        printLabel.Charges = packageReply.Charges;
                        printLabel.Barcodes = packageReply.Barcodes;
                        printLabel.COD = packageReply.COD;
                        printLabel.DeferredLabelFlag = packageReply.DeferredLabelFlag;
                        printLabel.Error = packageReply.Error;
                        printLabel.ID = packageReply.ID;
                        printLabel.LabelBuffers = packageReply.LabelBuffers;
                        printLabel.Messages = packageReply.Messages;
                        printLabel.ShipmentID = packageReply.ShipmentID;
                        // The print reply's shipment weight is this single package's total weight.
                        printLabel.TotalShipmentWeight = packageReply.TotalPackageWeight;
                        printLabel.TransitTime = packageReply.TransitTime;
                        printLabel.URSA = packageReply.URSA;
                        // A tracking number is added to the print reply only when the package has
                        // one.
                        if (packageReply.TrackingNumber != null)
                        {
                            printLabel.TrackingNumber.Add(packageReply.TrackingNumber);
                        }

                        ((Ship)sender).PrintLabel(shipment, printLabel, saveFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the shipment's current references onto a new References object for this package.
        /// MapToShippingReply sets those shipment references from the matching package just before
        /// each call, so each package reply carries its own values. If the shipment has no
        /// references, the reply's references stay as they were.
        /// </summary>
        static void PopulatePackageReferences(CompletedPackageDetail packageDetail, Shipment shipment, ref PackageReply packageReply)
        {
            if (shipment.References == null) return;

            packageReply.References = new References();

            // Null or empty values are skipped, so those reply fields keep their defaults.
            if (string.IsNullOrEmpty(shipment.References.PONumber) == false)
            {
                packageReply.References.PONumber = shipment.References.PONumber;
            }
            if (string.IsNullOrEmpty(shipment.References.InvoiceNumber) == false)
            {
                packageReply.References.InvoiceNumber = shipment.References.InvoiceNumber;
            }
            if (string.IsNullOrEmpty(shipment.References.RMANumber) == false)
            {
                // The shipment's RMANumber goes into the reply's field named RMA.
                packageReply.References.RMA = shipment.References.RMANumber;
            }
            if (string.IsNullOrEmpty(shipment.References.CustomerReference) == false)
            {
                packageReply.References.CustomerReference = shipment.References.CustomerReference;
            }
        }

        /// <summary>
        /// Builds one package's reply: tracking number, references, rating, barcodes, label,
        /// documents, hazardous data and dry ice. It also records the tracking number on the
        /// shipment reply passed by ref. The package detail must have at least one tracking id,
        /// because the first one is read without a check.
        /// </summary>
        static PackageReply MapToPackageReply(object sender, Shipment shipment, ref ShipmentReply shippingReply, bool isChild, CompletedPackageDetail packageDetail)
        {
            PackageReply cr = new PackageReply();            

            cr.TrackingNumber.Number = packageDetail.TrackingIds[0].TrackingNumber;
            cr.TrackingNumber.FormID = packageDetail.TrackingIds[0].FormId;           
           
            // For a non-child shipment each package overwrites the master tracking number, so with
            // three packages the third one's number remains. MapToShippingReply may replace it
            // afterwards.
            if (!isChild)
                shippingReply.MasterTrackingNumber = cr.TrackingNumber.CloneObject();
                        
            // Every package's tracking number is added to the shipment reply's list, in the order
            // the service returned the packages.
            shippingReply.TrackingNumber.Add(cr.TrackingNumber);            

            // The rating and barcode steps run before PopulateLabel because the print reply built
            // there copies the package reply's charges and barcodes.
            PopulatePackageReferences(packageDetail, shipment, ref cr);
            PopulatePackageRating(packageDetail, ref cr);
            PopulateStringBarCodes(packageDetail, ref cr);
            PopulateBinaryBarCodes(packageDetail, ref cr);

            // The label name is the ship date as six digits, month, day and two-digit year,
            // followed by the first tracking number. GetLabelFileExtension then adds the
            // extension.
            String fileName = shipment.ShipDate.ToString("MMddyy") +
                packageDetail.TrackingIds[0].TrackingNumber;
            PopulateLabel(sender, shipment, packageDetail, fileName, ref cr);
            PopulatePackageDocuments(sender, shipment, packageDetail, ref cr);
            PopulateHazMatPackage(packageDetail, ref cr);

            // Dry ice is recorded only for a positive weight. The package, special services and
            // dry ice objects are created only where they are still missing, so values set earlier
            // are kept.
            if (packageDetail.DryIceWeight != null && packageDetail.DryIceWeight.Value > 0)
            {
                if (cr.PackageDetails == null) cr.PackageDetails = new Package();
                if (cr.PackageDetails.SpecialServices == null) cr.PackageDetails.SpecialServices = new PackageSpecialServices();
                if (cr.PackageDetails.SpecialServices.DryIce == null) cr.PackageDetails.SpecialServices.DryIce = new DryIce();
                cr.PackageDetails.SpecialServices.DryIce.Weight = Convert.ToDouble(packageDetail.DryIceWeight.Value);
            }

            return cr;
        }

        static void PopulateHazMatPackage(CompletedPackageDetail packageDetail, ref PackageReply packageReply)
        {
            // A package without hazardous detail returns at once.
            if (packageDetail.HazardousPackageDetail == null) return;

            if (packageDetail.HazardousPackageDetail.Containers != null)
            {
                foreach (ValidatedHazardousContainer hazPackageContent in packageDetail.HazardousPackageDetail.Containers)
                {
                    HazardousItem packageItem = new HazardousItem();                    
                }
            }            
        }        

        internal static CloseReply MapToGroundCloseReply(Ship ship, GroundCloseReply webServicesReply)
        {
            CloseReply closeReply = new CloseReply();            

            return closeReply;
        }

        internal static CloseReply MapToSmartPostCloseReply(Ship ship, SmartPostCloseReply webServicesReply)
        {
            CloseReply closeReply = new CloseReply();   

            return closeReply;
        }

        /// <summary>
        /// Main entry for a processed shipment. The package replies are built first, and the
        /// shipment-level fields are set after them, so the master tracking number and service set
        /// here take precedence. isChild and the Returns, SmartPost and LTL flags decide where the
        /// master tracking number comes from.
        /// </summary>
        internal static ShipmentReply MapToShippingReply(
            object sender,
            Shipment s, bool isChild, ProcessShipmentRequest webRequest, ProcessShipmentReply webServicesReply)
        {
            ShipmentReply shippingReply = new ShipmentReply();
            
            // With no completed package details the reply has no packages, and SumCharges then
            // produces zero totals.
            if (webServicesReply.CompletedShipmentDetail.CompletedPackageDetails != null)
            {
                // reference pairs each completed package with the shipment package at the same
                // position. This assumes s.Packages has at least as many entries as the service
                // returned, and that s.References is not null.
                int reference = 0;
                foreach (CompletedPackageDetail pkgReply in webServicesReply.CompletedShipmentDetail.CompletedPackageDetails)
                {
                    // The shipment references are overwritten with this package's values so
                    // PopulatePackageReferences, which reads the shipment, copies the right ones.
                    // After the loop s.References holds the last package's values.
                    s.References.CustomerReference = s.Packages[reference].References.CustomerReference;
                    s.References.InvoiceNumber = s.Packages[reference].References.InvoiceNumber;
                    s.References.PONumber = s.Packages[reference].References.PONumber;
                    s.References.RMANumber = s.Packages[reference].References.RMA;

                    shippingReply.Packages.Add(MapToPackageReply(sender, s, ref shippingReply, isChild, pkgReply));
                    reference++;
                }
            }            

            // The URSA prefix and suffix come from the operational detail, so the reply must carry
            // one.
            shippingReply.URSA.URSAPrefix = webServicesReply.CompletedShipmentDetail.OperationalDetail.UrsaPrefixCode;
            shippingReply.URSA.URSACode = webServicesReply.CompletedShipmentDetail.OperationalDetail.UrsaSuffixCode;

            // A child shipment that is neither a return nor SmartPost, or any LTL shipment, takes
            // the service's master tracking id and overwrites whatever the package loop set.
            if ((isChild == true && s.Returns.IsEnabled == false && s.SmartPost.IsEnabled == false)
                || s.LTL.IsEnabled)
            {
                shippingReply.MasterTrackingNumber.Number = webServicesReply.CompletedShipmentDetail.MasterTrackingId.TrackingNumber;
                shippingReply.MasterTrackingNumber.FormID = webServicesReply.CompletedShipmentDetail.MasterTrackingId.FormId;
            }
            
            shippingReply.Sender.AccountNumber = s.Sender.AccountNumber;

            shippingReply.PaymentType.PaymentType = s.Payment.PaymentType;
            shippingReply.PaymentType.AccountNumber = s.Payment.AccountNumber;
            
            shippingReply.ID = s.IntegrationID;            

            shippingReply.Recipient.Address1 = s.Recipient.Address1;
            shippingReply.Recipient.City = s.Recipient.City;
            shippingReply.Recipient.CompanyName = s.Recipient.CompanyName;
            shippingReply.Recipient.ContactName = s.Recipient.ContactName;
            shippingReply.Recipient.Country = s.Recipient.Country;
            shippingReply.Recipient.Zip = s.Recipient.Zip;
            shippingReply.Recipient.State = s.Recipient.State;

            // Transit times are created if missing so the optional delivery fields below have a
            // target.
            if (shippingReply.TransitTime == null) shippingReply.TransitTime = new TransitTimes();

            // The service flags optional values with a Specified field; without it the delivery
            // date and day are left unset rather than filled with defaults.
            if (webServicesReply.CompletedShipmentDetail.OperationalDetail.DeliveryDateSpecified)
            {
                shippingReply.TransitTime.DeliveryDate =
                    webServicesReply.CompletedShipmentDetail.OperationalDetail.DeliveryDate;
            }

            if (webServicesReply.CompletedShipmentDetail.OperationalDetail.DeliveryDaySpecified)
            {
                shippingReply.TransitTime.DeliveryDay =
                    webServicesReply.CompletedShipmentDetail.OperationalDetail.DeliveryDay.ToString();
            }

            // For SmartPost the reply's service comes from the SmartPost service type. Otherwise
            // it copies the shipment's service.
            if (s.SmartPost.IsEnabled)
                switch (s.SmartPost.ServiceType)
                {
                    case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
                        shippingReply.Service = ServiceType.SmartPostBoundPrintedMatter;
                        break;
                    case SmartPostServiceTypes.SmartPostMedia:
                        shippingReply.Service = ServiceType.SmartPostMedia;
                        break;
                    case SmartPostServiceTypes.SmartPostParcelSelect:
                        shippingReply.Service = ServiceType.SmartPostParcelSelect;
                        break;
                    // Parcel Post is reported as Parcel Select. A SmartPost type not listed here
                    // leaves the reply's service at its default.
                    case SmartPostServiceTypes.SmartPostParcelPost:
                        shippingReply.Service = ServiceType.SmartPostParcelSelect;
                        break;
                    case SmartPostServiceTypes.SmartPostReturns:
                        shippingReply.Service = ServiceType.SmartPostReturns;
                        break;
                }
            else
                shippingReply.Service = s.Service;

            shippingReply.ShipmentID = s.ID;

            // These three steps read the completed shipment detail and the printer settings after
            // the package replies exist, and may add to the reply through the ref argument.
            PopulatePackageCODReturns(sender, s, s.PrinterSettings, webServicesReply.CompletedShipmentDetail, ref shippingReply);
            PopulateAssociatedShipments(sender, s, s.PrinterSettings, webServicesReply.CompletedShipmentDetail, ref shippingReply);
            PopulateShipmentDocuments(sender, s, s.PrinterSettings, webServicesReply.CompletedShipmentDetail, ref shippingReply);

            // The summed package charges are in place when PopulateShipmentRating runs below, and
            // its return value then replaces the reply's charges.
            SumCharges(ref shippingReply, shippingReply.Packages);

            shippingReply.Status = ShipmentStatus.Shipped;
            shippingReply.TransactionPlatform = "WSDL";
            shippingReply.MeterNumber = webRequest.ClientDetail.MeterNumber;
            // This assignment is the last write to Charges, so the shipment rating result is what
            // the caller sees.
            shippingReply.Charges = PopulateShipmentRating(webServicesReply.CompletedShipmentDetail, ref shippingReply);

            return shippingReply;
        }

        /// <summary>
        /// Flattens every surcharge from every shipment rate detail into one list, with no merging.
        /// Two rate details that each carry a fuel surcharge give two entries. The recipient's
        /// residential flag is passed into the surcharge type conversion.
        /// </summary>
        static List<Surcharge> GetSurcharges(CompletedShipmentDetail completedShipmentDetail, Shipment shipment)
        {
            List<Surcharge> surcharges = new List<Surcharge>();

            // Unlike ParseRate, this assumes ShipmentRating is present.
            foreach(ShipmentRateDetail rateDetail in completedShipmentDetail.ShipmentRating.ShipmentRateDetails)
            {
                foreach (WebShip.Surcharge WebShipSurchage in rateDetail.Surcharges)
                {
                    Surcharge surcharge = new Surcharge();
                    surcharge.Amount = WebShipSurchage.Amount.Amount;
                    surcharge.Type = WebShipSurchage.SurchargeType.ToSurchargeType(shipment.Recipient.Residential);
                    surcharge.Description = WebShipSurchage.Description;
                    surcharges.Add(surcharge);
                }
            }

            return surcharges;
        }

        /// <summary>
        /// Reads only the billed weight from the package rating. With several rate details the last
        /// one's weight remains; with none the value stays at its default.
        /// </summary>
        static Charges ParseRate(CompletedPackageDetail completedPackageDetail)
        {
            Charges reply = new Charges();

            foreach (PackageRateDetail rateDetail in completedPackageDetail.PackageRating.PackageRateDetails)
            {
                reply.BilledWeight = rateDetail.BillingWeight.Value;
            }

            return reply;
        }

        /// <summary>
        /// Builds shipment charges from the rating details and returns an empty Charges when the
        /// reply has no shipment rating.
        /// </summary>
        static Charges ParseRate(CompletedShipmentDetail completedShipmentDetail, Shipment shipment)
        {
            Charges reply = new Charges();
            
            if (completedShipmentDetail.ShipmentRating == null) return reply;
            
            // Each rate detail replaces the previous NetCharge, weight and zone, so the last
            // detail decides the result.
            foreach (ShipmentRateDetail shipmentRateDetail in completedShipmentDetail.ShipmentRating.ShipmentRateDetails)
            {
                reply.BilledWeight = shipmentRateDetail.TotalBillingWeight.Value;

                reply.NetCharge = new Charge();
                reply.NetCharge.NetCharge = shipmentRateDetail.TotalNetCharge.Amount;
                reply.NetCharge.TotalSurcharge = shipmentRateDetail.TotalSurcharges.Amount;
                reply.NetCharge.BaseCharge = shipmentRateDetail.TotalBaseCharge.Amount;
                // GetSurcharges reads the whole completed shipment, so this list holds the
                // surcharges of all rate details, not only the current one.
                reply.NetCharge.Surcharges = GetSurcharges(completedShipmentDetail, shipment);
                
                // DimWeightUsed is true only when the rated weight method is DIM.
                reply.DimWeightUsed = shipmentRateDetail.RatedWeightMethod == RatedWeightMethod.DIM;
                reply.RateZone = shipmentRateDetail.RateZone;
            }

            return reply;
        }

        /// <summary>
        /// Totals the package charges into a fresh Charges on the shipment reply. List and net
        /// amounts are kept apart, and discounts and surcharges are merged by type. A fuel
        /// surcharge of 2.00 on one package and 3.00 on another, for example, gives a single fuel
        /// entry of 5.00.
        /// </summary>
        static void SumCharges(ref ShipmentReply s, List<PriraVik.BusinessObjects.Shipping.PackageReply> packages)
        {
            // A new Charges object discards any earlier shipment totals, so the sums start from
            // the values this constructor provides.
            s.Charges = new Charges();

            List<Discount> discounts = new List<Discount>();
            List<Surcharge> surcharges = new List<Surcharge>();
            List<Discount> discountsNet = new List<Discount>();
            List<Surcharge> surchargesNet = new List<Surcharge>();

            // Each package reply must already have list and net charges with tax objects and
            // discount and surcharge lists, since all of them are read without null checks.
            foreach (PriraVik.BusinessObjects.Shipping.PackageReply packageReply in packages)
            {
                s.Charges.BilledWeight += packageReply.Charges.BilledWeight;
                s.Charges.ListCharge.BaseCharge += packageReply.Charges.ListCharge.BaseCharge;
                s.Charges.ListCharge.CustomerHandlingCharge += packageReply.Charges.ListCharge.CustomerHandlingCharge;
                s.Charges.ListCharge.EffectiveNetDiscount += packageReply.Charges.ListCharge.EffectiveNetDiscount;
                s.Charges.ListCharge.MinimumPackageCharge += packageReply.Charges.ListCharge.MinimumPackageCharge;
                s.Charges.ListCharge.NetCharge += packageReply.Charges.ListCharge.NetCharge;
                s.Charges.ListCharge.TotalCustomerHandlingCharge += packageReply.Charges.ListCharge.TotalCustomerHandlingCharge;
                s.Charges.ListCharge.TotalDiscountAmount += packageReply.Charges.ListCharge.TotalDiscountAmount;
                s.Charges.ListCharge.TotalSurcharge += packageReply.Charges.ListCharge.TotalSurcharge;

                s.Charges.ListCharge.Tax.GoodsAndServicesSalesTax += packageReply.Charges.ListCharge.Tax.GoodsAndServicesSalesTax;
                s.Charges.ListCharge.Tax.HarmonizedSalesTax += packageReply.Charges.ListCharge.Tax.HarmonizedSalesTax;
                s.Charges.ListCharge.Tax.MexicoIVATax += packageReply.Charges.ListCharge.Tax.MexicoIVATax;
                s.Charges.ListCharge.Tax.QuebecSalesTax += packageReply.Charges.ListCharge.Tax.QuebecSalesTax;

                // Each merge list holds at most one entry per type, because a type is added only
                // when absent, so the Single calls below find exactly one match.
                foreach (Discount discount in packageReply.Charges.ListCharge.Discounts)
                {
                    if (discounts.Where(e => e.Type == discount.Type).Count() > 0)
                    {
                        // The first entry kept for a type is the package's own discount object,
                        // and later amounts of the same type are added into that entry.
                        discounts.Single(e => e.Type == discount.Type).Amount = discounts.Single(e => e.Type == discount.Type).Amount + discount.Amount;
                    }
                    else
                    {
                        discounts.Add(discount);
                    }
                }

                foreach (Surcharge surcharge in packageReply.Charges.ListCharge.Surcharges)
                {
                    if (surcharges.Where(e => e.Type == surcharge.Type).Count() > 0)
                    {
                        surcharges.Single(e => e.Type == surcharge.Type).Amount = surcharges.Single(e => e.Type == surcharge.Type).Amount + surcharge.Amount;
                    }
                    else
                    {
                        surcharges.Add(surcharge);
                    }
                }

                // The net totals mirror the list totals and also add the net freight charge.
                s.Charges.NetCharge.BaseCharge += packageReply.Charges.NetCharge.BaseCharge;
                s.Charges.NetCharge.CustomerHandlingCharge += packageReply.Charges.NetCharge.CustomerHandlingCharge;
                s.Charges.NetCharge.EffectiveNetDiscount += packageReply.Charges.NetCharge.EffectiveNetDiscount;
                s.Charges.NetCharge.MinimumPackageCharge += packageReply.Charges.NetCharge.MinimumPackageCharge;
                s.Charges.NetCharge.NetCharge += packageReply.Charges.NetCharge.NetCharge;
                s.Charges.NetCharge.TotalCustomerHandlingCharge += packageReply.Charges.NetCharge.TotalCustomerHandlingCharge;
                s.Charges.NetCharge.TotalDiscountAmount += packageReply.Charges.NetCharge.TotalDiscountAmount;
                s.Charges.NetCharge.TotalSurcharge += packageReply.Charges.NetCharge.TotalSurcharge;

                s.Charges.NetCharge.Tax.GoodsAndServicesSalesTax += packageReply.Charges.NetCharge.Tax.GoodsAndServicesSalesTax;
                s.Charges.NetCharge.Tax.HarmonizedSalesTax += packageReply.Charges.NetCharge.Tax.HarmonizedSalesTax;
                s.Charges.NetCharge.Tax.MexicoIVATax += packageReply.Charges.NetCharge.Tax.MexicoIVATax;
                s.Charges.NetCharge.Tax.QuebecSalesTax += packageReply.Charges.NetCharge.Tax.QuebecSalesTax;
                s.Charges.NetCharge.NetFreightCharge +=packageReply.Charges.NetCharge.NetFreightCharge;
                
                // Net discounts and surcharges are merged by type in the same way as the list
                // ones, but in separate lists, so list and net totals never mix.
                foreach (Discount discount in packageReply.Charges.NetCharge.Discounts)
                {
                    if (discountsNet.Where(e => e.Type == discount.Type).Count() > 0)
                    {
                        discountsNet.Single(e => e.Type == discount.Type).Amount = discountsNet.Single(e => e.Type == discount.Type).Amount + discount.Amount;
                    }
                    else
                    {
                        discountsNet.Add(discount);
                    }
                }
                foreach (Surcharge surcharge in packageReply.Charges.NetCharge.Surcharges)
                {
                    if (surchargesNet.Where(e => e.Type == surcharge.Type).Count() > 0)
                    {
                        surchargesNet.Single(e => e.Type == surcharge.Type).Amount = surchargesNet.Single(e => e.Type == surcharge.Type).Amount + surcharge.Amount;
                    }
                    else
                    {
                        surchargesNet.Add(surcharge);
                    }
                }
            }

            // The merged lists are attached only after all packages are processed. With no
            // packages they are empty lists.
            s.Charges.ListCharge.Discounts = discounts;
            s.Charges.ListCharge.Surcharges = surcharges;

            s.Charges.NetCharge.Discounts = discountsNet;
            s.Charges.NetCharge.Surcharges = surchargesNet;
        }
    }
}
