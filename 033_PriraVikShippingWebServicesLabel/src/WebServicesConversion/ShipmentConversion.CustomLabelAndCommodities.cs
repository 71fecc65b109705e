/*
 * Copies parts of a business Shipment into a web-service RequestedShipment, with each static
 * helper writing one section through its ref parameter. One helper builds a fixed custom document,
 * one fills SmartPost detail, one sets the rate request type and one builds the customs commodity
 * list. Shared containers such as ShippingDocumentSpecification and CustomsClearanceDetail are
 * created only when null, so settings put there earlier survive. The arrays the helpers assign
 * replace whatever was there before. The paired "Specified" flags follow the XmlSerializer
 * convention: a value-type field is sent only when its flag is true.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using System;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public partial class ShipmentConversion
    {
        /// <summary>
        /// Builds one custom document holding one text box, using fixed text, position, font size
        /// and format; the shipment argument is not read.
        /// </summary>
        private static void PopulateCustomLabel(Shipment shipment, ref RequestedShipment webShipment)
        {
            // Reuses an existing specification so its other document settings stay, but any
            // earlier custom document array on it is replaced a few lines below.
            if (webShipment.ShippingDocumentSpecification == null)
                webShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification();

            // Every array here has exactly one element, so every later access uses index zero.
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail = new CustomDocumentDetail[1];
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0] = new CustomDocumentDetail();
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent = new CustomLabelDetail();
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries = new CustomLabelTextBoxEntry[1];
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0] = new CustomLabelTextBoxEntry();

            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].BottomRightCorner = new CustomLabelPosition();
            // In this generated type X is a string and Y is an int, so the box runs from top-left
            // (0,0) to bottom-right ("100",50).
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].BottomRightCorner.X = "100";
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].BottomRightCorner.Y = 50;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].DataFields = new string[1];
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].DataFields[0] = @"Testing 1, 2, 3";
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].FontSize = "10";
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].Position = new CustomLabelPosition();
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].Position.X = "0";
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].Position.Y = 0;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].Rotation = RotationType.LEFT;
            // With RotationSpecified false, the LEFT value stays on the object but is left out of
            // the serialized request.
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].RotationSpecified = false;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].TopLeftCorner = new CustomLabelPosition();
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].TopLeftCorner.X = "0";
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].CustomContent.TextBoxEntries[0].TopLeftCorner.Y = 0;

            // The custom document is requested as a PDF on letter-size paper with instructions,
            // and each choice is sent because its Specified flag is true.
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format = new ShippingDocumentFormat();
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ImageType = ShippingDocumentImageType.PDF;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ImageTypeSpecified = true;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ProvideInstructions = true;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.ProvideInstructionsSpecified = true;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.StockType = ShippingDocumentStockType.PAPER_LETTER;
            webShipment.ShippingDocumentSpecification.CustomShipmentDocumentDetail[0].Format.StockTypeSpecified = true;
        }

        /// <summary>
        /// When SmartPost is null or disabled nothing on webShipment changes, including its service
        /// type.
        /// </summary>
        private static void PopulateSmartPost(Shipment shipment, ref RequestedShipment webShipment)
        {
            if (shipment.SmartPost != null && shipment.SmartPost.IsEnabled)
            {
                webShipment.SmartPostDetail = new WebShip.SmartPostShipmentDetail();
                webShipment.SmartPostDetail.AncillaryEndorsement = shipment.SmartPost.EndorsementType.ToWebAncillaryEndorsement();
                // The endorsement is always converted and assigned, but it is sent only when the
                // business value is not NONE.
                webShipment.SmartPostDetail.AncillaryEndorsementSpecified = shipment.SmartPost.EndorsementType != BusinessObjects.Shipping.SmartPostEndorsementTypes.NONE;
                webShipment.SmartPostDetail.HubId = shipment.SmartPost.HubID;
                webShipment.SmartPostDetail.Indicia = shipment.SmartPost.ServiceType.ToWebIndicia();
                webShipment.SmartPostDetail.IndiciaSpecified = true;
                // Overwrites any service type set on webShipment before this call.
                webShipment.ServiceType = "SMART_POST";
            }
        }

        /// <summary>
        /// Always replaces RateRequestTypes with a single LIST entry, whatever the shipment holds.
        /// </summary>
        private static void PopulateRateRequest(Shipment shipment, ref RequestedShipment webShipment)
        {
            webShipment.RateRequestTypes = new RateRequestType[1];
            webShipment.RateRequestTypes[0] = RateRequestType.LIST;
        }

        /// <summary>
        /// Builds the commodity list in order: an optional commodity for a document shipment, then
        /// one per business commodity item. The finished list is written to CustomsClearanceDetail
        /// at the end.
        /// </summary>
        private static void PopulateCommodities(Shipment shipment, ref RequestedShipment webShipment)
        {
            System.Collections.Generic.List<PriraVik.Shipping.WebServices.Labels.WebShip.Commodity> comms = new System.Collections.Generic.List<PriraVik.Shipping.WebServices.Labels.WebShip.Commodity>();

            // Kept if already present, so clearance settings made elsewhere are not lost.
            if (webShipment.CustomsClearanceDetail == null)
                webShipment.CustomsClearanceDetail = new CustomsClearanceDetail();

            // A document shipment gets one extra commodity with a count of 1 "EA", weighed from
            // the first package and priced at the total customs value. Only this branch sets the
            // shipment-level CustomsValue.
            if (shipment.International.Document.IsEnabled)
            {
                // Auto-created
                WebShip.Commodity commodity = new WebShip.Commodity();

                // Required
                commodity.Description = shipment.International.Document.DocumentType.GetDescription();
                commodity.CountryOfManufacture = shipment.International.Document.CountryOfManufacture;
                commodity.NumberOfPieces = "1"; // Hard-coded for single package consignee Pkgs
                commodity.Quantity = 1;
                commodity.QuantitySpecified = true;
                commodity.QuantityUnits = "EA"; // Hard-coded for single package consignee Pkgs value
                commodity.Weight = new PriraVik.Shipping.WebServices.Labels.WebShip.Weight();
                // Reads Packages[0], so a document shipment needs at least one package or this
                // line fails.
                commodity.Weight.Units = shipment.Packages[0].WeightType.ToWeightUnits();
                commodity.Weight.Value = System.Convert.ToDecimal(shipment.Packages[0].Weight);
                commodity.UnitPrice = new WebShip.Money();
                // The unit price equals the whole customs total; because the quantity is 1, the
                // line total matches the declared value.
                commodity.UnitPrice.Amount = shipment.International.TotalCustomsValue.Amount;
                commodity.UnitPrice.Currency = shipment.International.TotalCustomsValue.Currency.ToString();
                webShipment.CustomsClearanceDetail.CustomsValue = new WebShip.Money();
                webShipment.CustomsClearanceDetail.CustomsValue.Amount = shipment.International.TotalCustomsValue.Amount;
                webShipment.CustomsClearanceDetail.CustomsValue.Currency = shipment.International.TotalCustomsValue.Currency.ToString();

                comms.Add(commodity);
            }

            // Each business commodity maps to one web commodity in the same order.
            foreach (BusinessObjects.Shipping.Commodity c in shipment.International.Commodities.Items)
            {
                WebShip.Commodity commodity = new WebShip.Commodity();

                // Required
                commodity.CountryOfManufacture = c.CountryOfManufacture;
                commodity.CustomsValue = new WebShip.Money();
                commodity.CustomsValue.Amount = c.CustomsValue.Amount;
                commodity.CustomsValue.Currency = c.CustomsValue.Currency.ToString();
                commodity.Description = c.Description;
                // NumberOfPieces is the unit count as text; for 3 units it becomes "3", and
                // Quantity below becomes 3m.
                commodity.NumberOfPieces = c.NumberOfUnits.ToString();

                // Optional
                if (c.ExportLicenseExpireDate.HasValue)
                {
                    commodity.ExportLicenseExpirationDate = c.ExportLicenseExpireDate.Value;
                    commodity.ExportLicenseExpirationDateSpecified = true;
                }
                // Empty strings are skipped so the optional field stays null and is not sent; the
                // same holds for the code, marks and part number below.
                if (c.ExportLicenseNumber.Length > 0)
                {
                    commodity.ExportLicenseNumber = c.ExportLicenseNumber;
                }
                if (c.HarmonizedCode.Length > 0)
                {
                    commodity.HarmonizedCode = c.HarmonizedCode;
                }
                commodity.Weight = new PriraVik.Shipping.WebServices.Labels.WebShip.Weight();
                // The weight unit is converted from the item's own units, and the amount goes from
                // its weight value to decimal.
                commodity.Weight.Units = c.ItemWeight.Units.ToWeightUnits();
                commodity.Weight.Value = System.Convert.ToDecimal(c.ItemWeight.Weight);
                if (c.MarksAndNumbers.Length > 0)
                {
                    commodity.CIMarksAndNumbers = c.MarksAndNumbers;
                }
                if (c.PartNumber.Length > 0)
                {
                    commodity.PartNumber = c.PartNumber;
                }
                commodity.QuantityUnits = c.UnitsOfMeasure.ToString();
                // A zero or negative unit count leaves Quantity unsent, while NumberOfPieces above
                // still carries that count.
                if (c.NumberOfUnits > 0)
                {
                    commodity.Quantity = System.Convert.ToDecimal(c.NumberOfUnits);
                    commodity.QuantitySpecified = true;
                }
                commodity.UnitPrice = new WebShip.Money();
                commodity.UnitPrice.Amount = c.UnitValue.Amount;
                // The unit price takes the currency of the item's customs value, so both money
                // fields carry one currency.
                commodity.UnitPrice.Currency = c.CustomsValue.Currency.ToString();

                comms.Add(commodity);
            }

            // Replaces any existing commodity array; with no document and no items it is empty.
            webShipment.CustomsClearanceDetail.Commodities = comms.ToArray();
        }
    }
}
