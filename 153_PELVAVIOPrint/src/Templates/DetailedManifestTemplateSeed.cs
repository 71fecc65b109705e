/*
 * Fills a caller-supplied PrintTemplate with a fixed landscape layout for a detailed manifest:
 * page metrics, document type, a header and a footer shown on all pages, and one iterative region
 * that lays out a single shipment block. BuildDetailedManifestTemplateSeed is the only non-private
 * entry point. It first writes the page-size and margin fields held on the base class, then calls
 * BuildHeader, BuildFooter and BuildShipmentRegion, which read those fields to place right-hand
 * items and full-width rules. Each private builder returns a new list of TemplateElement objects
 * with hard-coded positions, fonts and value pieces, and its caller joins those lists with
 * AddRange. No shipment data is read here; elements only carry literal label text next to keys
 * such as RECEIVER.CITY or CurrentPage.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Works only through side effects. It writes the inherited layout fields and the template
    /// passed in, so after a build the fields hold this layout's numbers.
    /// </summary>
    internal class DetailedManifestTemplateSeed : TemplateBase
    {
        /// <summary>
        /// Preconditions: pt must be non-null, and pt.DocumentTypes must already exist, because its
        /// properties are set without creating it; otherwise this throws NullReferenceException.
        /// Name, Description, Dimensions, Header, Footer and Regions are overwritten rather than
        /// merged. pt is never reassigned, so the caller's reference still points to the same
        /// object afterwards.
        /// </summary>
        internal void BuildDetailedManifestTemplateSeed(ref PrintTemplate pt)
        {
            // These fields must be set before any builder call below. BuildHeader, BuildFooter and
            // the shipment rule line read _PageWidth, _PageHeight and _MarginSize while building.
            // Each element copies the number when it is created, so changing a field afterwards
            // does not move elements that already exist.
            _PageWidth = 2376;
            // The pixel page is exactly 8 times Dimensions on each axis: 297 × 8 = 2376 and 210 ×
            // 8 = 1680. Keep the two pairs in step when changing either one.
            _PageHeight = 1680;
            _VerticalSpacing = 5;
            // 203 / 25.4 is about 7.99, close to the factor of 8 between the pixel page size and
            // Dimensions.
            _DPI = 203;
            // In this file the margin is read only by the footer text's X. Labels that also start
            // at X 30 use the literal 30, so changing _MarginSize moves only the footer.
            _MarginSize = 30;
            // Reset to 0 here. BuildHeaderSender sets it to 120 later in this same call, during
            // BuildHeader.
            _YPosition = 0;

            pt.Name = "DetailedManifest";
            pt.Description = "Detailed Manifest for End of Day Processing";

            // Registers the template as a BASE template for DETAILEDMANIFEST, with
            // BaseDocumentType set to NONE rather than to another document type.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.DETAILEDMANIFEST;
            pt.DocumentTypes.BaseDocumentType = DocumentType.NONE;

            // The width is larger than the height, which agrees with the Landscape orientation set
            // on the next line.
            pt.Dimensions = new Dimensions() { Width = 297, Height = 210 };
            pt.PageOrientation = PageOrientationType.Landscape;
            pt.PrintDirection = PrintDirectionType.None;

            // Header, footer and region each read only the fields set above, so their order does
            // not change any position. BuildHeader also has the side effect of setting _YPosition.
            pt.Header = BuildHeader();
            pt.Footer = BuildFooter();

            // A new list replaces any regions the caller had, so the template ends up with exactly
            // one region: the shipment block.
            pt.Regions = new List<Region>();
            pt.Regions.Add(BuildShipmentRegion());
        }

        /// <summary>
        /// The region is Iterative, spans the full 2376 page width and is 410 high. Every Y used by
        /// the shipment builders falls between 40 and 400, and the barcode box ends at 85 + 80 =
        /// 165, so all content fits inside that height.
        /// </summary>
        private Region BuildShipmentRegion()
        {
            Region shipmentRegion = new Region()
            {
                RegionType = RegionType.Iterative,
                Width = _PageWidth,
                Height = 410,
                Name = "Shipment"
            };

            shipmentRegion.Elements = new List<TemplateElement>();
            shipmentRegion.Elements.AddRange(BuildShipment());

            return shipmentRegion;
        }

        /// <summary>
        /// Each element carries its own coordinates, so these groups are split by topic rather than
        /// by position. BuildShipmentMisc, for example, places items in rows from 40 down to 370,
        /// both above and beside the other groups. The result is simply the seven lists
        /// concatenated in this order.
        /// </summary>
        private List<TemplateElement> BuildShipment()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            elementList.AddRange(BuildShipmentCode39Barcode());
            elementList.AddRange(BuildShipmentSender());
            elementList.AddRange(BuildShipmentReceiver());
            elementList.AddRange(BuildShipmentCollection());
            elementList.AddRange(BuildShipmentDelivery());
            elementList.AddRange(BuildShipmentDetails());
            elementList.AddRange(BuildShipmentMisc());

            return elementList;
        }

        /// <summary>
        /// Returns two elements that both use the CONNUMBER key: the bar pattern itself, and the
        /// same value as readable text inside the bar area.
        /// </summary>
        private List<TemplateElement> BuildShipmentCode39Barcode()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            // The Barcode_39 box starts at (90, 85) and is 430 × 80, so it covers X 90–520 and Y
            // 85–165.
            elementList.Add(new TemplateElement()
            {
                Name = "barcode39",
                ElementType = ElementType.Barcode_39,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "CONNUMBER", TextType = TextType.VariableText}
                },
                StartingPositionX = 90,
                StartingPositionY = 85,
                Width = 430,
                Height = 80,

            });
            // Despite the name barcode39, this element is plain Text. Its start (220, 125) is 130
            // in from the barcode box's left edge and 40 below its top, so the readable number
            // falls inside the box. It uses a 10-point bold font, unlike the 8-point values
            // elsewhere.
            elementList.Add(new TemplateElement()
            {
                Name = "barcode39",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "CONNUMBER", TextType = TextType.VariableText}
                },
                StartingPositionX = 220,
                StartingPositionY = 125,
                Font = TemplateFontType.Arial_10_Bold,
            });

            return elementList;
        }

        /// <summary>
        /// Builds the sender row at Y 145. Two label/value pairs follow the block's usual pattern
        /// of a 10-point regular label and an 8-point regular value: contact at X 30/250 and
        /// telephone at X 617/670.
        /// </summary>
        private List<TemplateElement> BuildShipmentSender()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            elementList.Add(new TemplateElement()
            {
                Name = "litSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Sender Contact:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                   new TemplateTextValue(){Value = "SENDER.CONTACTNAME", TextType = TextType.VariableText}

                },
                StartingPositionX = 250,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_8_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "litSenderTel",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Tel:", TextType = TextType.StaticText}
                },
                StartingPositionX = 617,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // Prints the dial code and the telephone number as two variable pieces joined by a
            // single static space.
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "SENDER.CONTACTDIALCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = " ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "SENDER.CONTACTTELEPHONE", TextType = TextType.VariableText}
                },
                StartingPositionX = 670,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_8_Regular,
            });

            return elementList;
        }

        /// <summary>
        /// Builds the receiver rows. VAT sits far right on the sender's row (Y 145, X 1400/1620),
        /// and the other rows are 25 apart at Y 170, 195 and 220. Labels start at X 30 and values
        /// at X 250, matching the sender and collection blocks.
        /// </summary>
        private List<TemplateElement> BuildShipmentReceiver()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();
            elementList.Add(new TemplateElement()
            {
                Name = "litReceiverVAT",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Receiver VAT Nr:", TextType = TextType.StaticText}
                },
                StartingPositionX = 1400,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varReceiverVAT",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "RECEIVER.VAT", TextType = TextType.VariableText}
                },
                StartingPositionX = 1620,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Receiver Name:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 170,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // One line made of company name and three street-address parts, with a static ", "
            // between each variable piece. The separators are fixed pieces of the template, not
            // values taken from the data.
            elementList.Add(new TemplateElement()
            {
                Name = "varReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "RECEIVER.COMPANYNAME", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.STREETADDRESS1", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.STREETADDRESS2", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.STREETADDRESS3", TextType = TextType.VariableText},
                },
                StartingPositionX = 250,
                StartingPositionY = 170,
                Font = TemplateFontType.Arial_8_Regular,
            });

            // "& Address:" on the next row continues the "Receiver Name:" label above it. The
            // paired value carries on with city, postcode and country.
            elementList.Add(new TemplateElement()
            {
                Name = "litReceiverAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "& Address:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 195,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varReceiverAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "RECEIVER.CITY", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.POSTCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.COUNTRY", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 195,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litReceiverPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Receiver Tel:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // Same dial-code, space, telephone pattern as the sender phone, on the receiver
            // telephone row at Y 220.
            elementList.Add(new TemplateElement()
            {
                Name = "varReceiverPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "RECEIVER.CONTACTDIALCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = " ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "RECEIVER.CONTACTTELEPHONE", TextType = TextType.VariableText},

                },
                StartingPositionX = 250,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_8_Regular,
            });

            // Shares row 220 with the receiver telephone. Its value starts at X 850, 233 to the
            // right of the label at 617, while the sender telephone value sits only 53 past its
            // label.
            elementList.Add(new TemplateElement()
            {
                Name = "litReceiverContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Receiver Contact:", TextType = TextType.StaticText}
                },
                StartingPositionX = 617,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varReceiverContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "RECEIVER.CONTACTNAME", TextType = TextType.VariableText},
                },
                StartingPositionX = 850,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_8_Regular,
            });
            return elementList;
        }

        /// <summary>
        /// Builds two collection rows at Y 245 and 270, between the receiver rows (ending at 220)
        /// and the delivery rows (starting at 295), all on the same 25 spacing.
        /// </summary>
        private List<TemplateElement> BuildShipmentCollection()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            elementList.Add(new TemplateElement()
            {
                Name = "litCollectionName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Collection:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 245,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varCollectionNameAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "COLLECTION.COMPANYNAME", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS1", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS2", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS3", TextType = TextType.VariableText},
                },
                StartingPositionX = 250,
                StartingPositionY = 245,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litCollectionAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "& Address:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // This second address line adds COLLECTION.PROVINCE between city and postcode. The
            // receiver and delivery second lines, and the header's collection address, do not
            // include it.
            elementList.Add(new TemplateElement()
            {
                Name = "varCollectionAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "COLLECTION.CITY", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.PROVINCE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.POSTCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.COUNTRY", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_8_Regular,
            });

            return elementList;
        }

        /// <summary>
        /// Builds the delivery rows at Y 295 and 320, with the same name-plus-street line followed
        /// by a city, postcode and country line as the receiver block.
        /// </summary>
        private List<TemplateElement> BuildShipmentDelivery()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            elementList.Add(new TemplateElement()
            {
                Name = "litDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Delivery:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 295,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "DELIVERY.COMPANYNAME", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "DELIVERY.STREETADDRESS1", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "DELIVERY.STREETADDRESS2", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "DELIVERY.STREETADDRESS3", TextType = TextType.VariableText},
                },
                StartingPositionX = 250,
                StartingPositionY = 295,
                Font = TemplateFontType.Arial_8_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "litDeliveryAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "& Address:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varDeliveryAndAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "DELIVERY.CITY", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "DELIVERY.POSTCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "DELIVERY.COUNTRY", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_8_Regular,
            });
            return elementList;
        }

        /// <summary>
        /// Builds the goods and value rows. Row 345 holds four label/value pairs at X 30/250,
        /// 350/450, 700/900 and 1100/1300. Row 370 holds the description heading and the total
        /// volume, and row 395 holds the goods description. A rule at Y 400 closes the block.
        /// </summary>
        private List<TemplateElement> BuildShipmentDetails()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            elementList.Add(new TemplateElement()
            {
                Name = "litNumberOfPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "No. Pieces:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varNumberOfPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "TOTALITEMS", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Weight:", TextType = TextType.StaticText}
                },
                StartingPositionX = 350,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // The weight value is TOTALWEIGHT, two static spaces, then a VariableAtttribute piece
            // keyed TOTALWEIGHT.units, which shares its prefix with the value in front of it.
            elementList.Add(new TemplateElement()
            {
                Name = "varTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "TOTALWEIGHT", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = "  ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "TOTALWEIGHT.units", TextType = TextType.VariableAtttribute},
                },
                StartingPositionX = 450,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litInsuranceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Insurance Value :", TextType = TextType.StaticText}
                },
                StartingPositionX = 700,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // The insurance amount is followed by two spaces and INSURANCECURRENCY. The invoice
            // value below uses GOODSVALUE with the separate CURRENCY key.
            elementList.Add(new TemplateElement()
            {
                Name = "varInsuranceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "INSURANCEVALUE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = "  ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "INSURANCECURRENCY", TextType = TextType.VariableText},
                },
                StartingPositionX = 900,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Invoice Value:", TextType = TextType.StaticText}
                },
                StartingPositionX = 1100,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "GOODSVALUE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = "  ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "CURRENCY", TextType = TextType.VariableText}
                },
                StartingPositionX = 1300,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_8_Regular,
            });

            // This heading sits at Y 370. Its value, GOODSDESC1, is added later at Y 395, directly
            // below it at the same X 30.
            elementList.Add(new TemplateElement()
            {
                Name = "litDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Description (inlcuding packing and marks)", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 370,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "litTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Total Consignment Volume:", TextType = TextType.StaticText}
                },
                StartingPositionX = 950,
                StartingPositionY = 370,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // The volume value starts at X 1300, the same column as the invoice value one row
            // above, and follows the weight pattern: number, two spaces, then a units attribute.
            elementList.Add(new TemplateElement()
            {
                Name = "varInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "TOTALVOLUME", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = "  ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "TOTALVOLUME.units", TextType = TextType.VariableAtttribute}
                },
                StartingPositionX = 1300,
                StartingPositionY = 370,
                Font = TemplateFontType.Arial_8_Regular,
            });


            // Only the single key GOODSDESC1 is printed, on the row 5 above the closing rule at Y
            // 400.
            elementList.Add(new TemplateElement()
            {
                Name = "varDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "GOODSDESC1", TextType = TextType.VariableText}
                },
                StartingPositionX = 30,
                StartingPositionY = 395,
                Font = TemplateFontType.Arial_8_Regular,
            });

            // The rule runs from X 20 to _PageWidth − 20 = 2356, so it stays inset by 20 at both
            // ends if the page width changes. It is 3 thick against the header rule's 6. Its ends
            // are at Y 400 and 398.
            elementList.Add(new TemplateElement()
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 400,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 398,
                Width = 3
            });
            
            return elementList;
        }

        /// <summary>
        /// Gathers items that sit outside the left-hand label/value column: service and options at
        /// X 1800/1900, reference at 880/1050 on row 145, and special instructions, payer
        /// description and dangerous-goods text in the rows from 40 to 95 above the sender row.
        /// </summary>
        private List<TemplateElement> BuildShipmentMisc()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            // "Serv:" shares row 220 with the receiver telephone and contact. It sits at X 1800,
            // right of the receiver contact value at 850.
            elementList.Add(new TemplateElement()
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Serv:", TextType = TextType.StaticText}
                },
                StartingPositionX = 1800,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "SERVICE", TextType = TextType.VariableText},
                },
                StartingPositionX = 1900,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_8_Regular,
            });

            // The options label is on row 270. The five option values below stack at X 1900 on
            // rows 270, 295, 320, 345 and 370, 25 apart, so OPTION1 sits beside the label.
            elementList.Add(new TemplateElement()
            {
                Name = "litOption",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Opts:", TextType = TextType.StaticText}
                },
                StartingPositionX = 1800,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // There are exactly five fixed option slots, one key each. Another slot on the same
            // spacing would go at Y 395, the goods-description row just above the closing rule.
            elementList.Add(new TemplateElement()
            {
                Name = "varOption1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "OPTION1", TextType = TextType.VariableText}
                },
                StartingPositionX = 1900,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_8_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varOption2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "OPTION2", TextType = TextType.VariableText}
                },
                StartingPositionX = 1900,
                StartingPositionY = 295,
                Font = TemplateFontType.Arial_8_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varOption3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "OPTION3", TextType = TextType.VariableText}
                },
                StartingPositionX = 1900,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_8_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varOption4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "OPTION4", TextType = TextType.VariableText}
                },
                StartingPositionX = 1900,
                StartingPositionY = 345,
                Font = TemplateFontType.Arial_8_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varOption5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "OPTION5", TextType = TextType.VariableText}
                },
                StartingPositionX = 1900,
                StartingPositionY = 370,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The reference pair shares row 145 with the sender contact and telephone and the
            // receiver VAT, between the telephone (X 617/670) and the VAT (X 1400).
            elementList.Add(new TemplateElement()
            {
                Name = "litReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Shipment Ref:", TextType = TextType.StaticText}
                },
                StartingPositionX = 880,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "CUSTOMERREF", TextType = TextType.VariableText}
                },
                StartingPositionX = 1050,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_8_Regular
            });

            // This label is the highest item in the block, at Y 40. Its value follows 25 lower at
            // the same X, 880.
            elementList.Add(new TemplateElement()
            {
                Name = "litSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Special Instructions:", TextType = TextType.StaticText}
                },
                StartingPositionX = 880,
                StartingPositionY = 40,
                Font = TemplateFontType.Arial_10_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "DELIVERYINST", TextType = TextType.VariableText}
                },
                StartingPositionX = 880,
                StartingPositionY = 65,
                Font = TemplateFontType.Arial_8_Regular
            });

            // This item has no label and uses the 10-point font that labels elsewhere use. It sits
            // at Y 95, between the special-instructions text and the reference row.
            elementList.Add(new TemplateElement()
            {
                Name = "varPayerDescription",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "PAYMENTINDDESC", TextType = TextType.VariableText}
                },
                StartingPositionX = 880,
                StartingPositionY = 95,
                Font = TemplateFontType.Arial_10_Regular
            });

            // Same row (Y 95) and font as the payer description, but in the far-right column at X
            // 1800 used by service and options.
            elementList.Add(new TemplateElement()
            {
                Name = "varDangerousGoodsDescription",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "DANGEROUSGOODSDESC", TextType = TextType.VariableText}
                },
                StartingPositionX = 1800,
                StartingPositionY = 95,
                Font = TemplateFontType.Arial_10_Regular
            });
            
            return elementList;
        }

        /// <summary>
        /// The footer is marked for all pages, spans the page width and is 40 high. Its only
        /// content comes from BuildFooterBottom.
        /// </summary>
        private HeaderFooter BuildFooter()
        {
            HeaderFooter footer = new HeaderFooter()
            {
                HeaderFooterType = HeaderFooterType.AllPages,
                Width = _PageWidth,
                Height = 40
            };
            footer.Elements = new List<TemplateElement>();
            footer.Elements.AddRange(BuildFooterBottom());

            return footer;
        }

        private List<TemplateElement> BuildFooterBottom()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();
            // Two ExtendedText pieces with no static separator between them. The text starts at X
            // _MarginSize = 30 and Y _PageHeight − 5 = 1675, which is 5 above the 1680 page
            // height, in 8-point italic.
            elementList.Add(new TemplateElement()
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "ToolboxInfo", TextType = TextType.ExtendedText},
                    new TemplateTextValue(){Value = "LMFInfo", TextType = TextType.ExtendedText},
                },
                StartingPositionX = _MarginSize,
                StartingPositionY = _PageHeight - 5,
                Font = TemplateFontType.Arial_8_Italic
            });
            return elementList;
        }

        /// <summary>
        /// The header is marked for all pages and is 310 high. Its content, from Y 70 down to the
        /// rule at 300, comes from three builders called in order: title, sender, right side.
        /// BuildHeaderSender also sets _YPosition as a side effect.
        /// </summary>
        private HeaderFooter BuildHeader()
        {
            HeaderFooter header = new HeaderFooter()
            {
                HeaderFooterType = HeaderFooterType.AllPages,
                Width = _PageWidth,
                Height = 310
            };
            header.Elements = new List<TemplateElement>();
            header.Elements.AddRange(BuildHeaderTitle());
            header.Elements.AddRange(BuildHeaderSender());
            header.Elements.AddRange(BuildHeaderRightSide());
            return header;
        }

        /// <summary>
        /// Every X here is measured back from _PageWidth, so these items follow the right edge if
        /// the width changes. With 2376, values land at 2376 − 175 = 2201 and labels at 2376 − 325
        /// = 2051.
        /// </summary>
        private List<TemplateElement> BuildHeaderRightSide()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();

            // Alternates static text and ExtendedText page counters. For the second of five pages
            // it reads "Page 2 of 5". It sits at Y 120, the same row as the large heading text on
            // the left.
            elementList.Add(new TemplateElement()
            {
                Name = "litPageXOfY",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Page ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value ="CurrentPage", TextType = TextType.ExtendedText},
                    new TemplateTextValue(){Value = " of ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value ="TotalPages", TextType = TextType.ExtendedText},
                },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_10_Regular
            });



            // The print date and time rows at Y 230 and 260 share the 2051/2201 label/value
            // columns and are 30 apart, matching the header sender rows.
            elementList.Add(new TemplateElement()
            {
                Name = "litPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Print Date:", TextType = TextType.StaticText}
                },
                StartingPositionX = _PageWidth - 325,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_10_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "PrintDate", TextType = TextType.ExtendedText}
                },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_8_Regular
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Print Time:", TextType = TextType.StaticText}
                },
                StartingPositionX = _PageWidth - 325,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_10_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "PrintTime", TextType = TextType.ExtendedText}
                },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_8_Regular
            });
            return elementList;
        }

        /// <summary>
        /// Header rows are 30 apart at Y 200, 230, 260 and 290, wider than the 25 used in the
        /// shipment block. The account comes from a SENDER key, while the sender name and both
        /// address lines are filled from COLLECTION keys.
        /// </summary>
        private List<TemplateElement> BuildHeaderSender()
        {
            // Assigned here, but every element below uses its own literal Y value.
            _YPosition = 120;
            List<TemplateElement> elementList = new List<TemplateElement>();
            elementList.Add(new TemplateElement()
            {
                Name = "litSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Sender Account:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                   new TemplateTextValue(){Value = "SENDER.ACCOUNT", TextType = TextType.VariableText}

                },
                StartingPositionX = 250,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Sender Name:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_10_Regular,
            });
            // The "Sender Name:" label is paired with COLLECTION.COMPANYNAME, the same key the
            // shipment block's collection line starts with.
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                   new TemplateTextValue(){Value = "COLLECTION.COMPANYNAME", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_8_Regular,
            });

            elementList.Add(new TemplateElement()
            {
                Name = "litAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Address:", TextType = TextType.StaticText}
                },
                StartingPositionX = 30,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_10_Regular,
            });
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS1", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS2", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.STREETADDRESS3", TextType = TextType.VariableText},
                },
                StartingPositionX = 250,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_8_Regular,
            });
            // This second address line has no label of its own and sits one 30-unit row below the
            // first. It holds city, postcode and country without COLLECTION.PROVINCE.
            elementList.Add(new TemplateElement()
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "COLLECTION.CITY", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.POSTCODE", TextType = TextType.VariableText},
                    new TemplateTextValue(){Value = ", ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "COLLECTION.COUNTRY", TextType = TextType.VariableText}
                },
                StartingPositionX = 250,
                StartingPositionY = 290,
                Font = TemplateFontType.Arial_8_Regular,
            });

            return elementList;
        }

        /// <summary>
        /// Builds the top band. Large heading text at X 58 and the 18-point title at X 503 sit on
        /// the left; a small column at X 1050 holds the ship date and manifest ID, with labels at
        /// 1050 and values at 1200 on rows 120, 150 and 180. A thick rule closes the band.
        /// </summary>
        private List<TemplateElement> BuildHeaderTitle()
        {
            List<TemplateElement> elementList = new List<TemplateElement>();
            // The 35-point bold heading starts at Y 120, the highest-numbered Y in this band apart
            // from the column items. The title starts 50 higher, at Y 70.
            elementList.Add(new TemplateElement()
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "PELVAVIO", TextType = TextType.StaticText}
                },
                StartingPositionX = 58,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_35_Bold,
            });
            // The title joins six pieces in list order. If marketType yields A, Payer yields B and
            // ManifestID yields C, it reads "COLLECTION MANIFEST (DETAIL) - A (B) - C". The static
            // " (" and ") - " supply the brackets and dash around the payer.
            elementList.Add(new TemplateElement()
            {
                Name = "litTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "COLLECTION MANIFEST (DETAIL) - ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "marketType", TextType = TextType.VariableAtttribute},
                    new TemplateTextValue(){Value = " (", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "Payer", TextType = TextType.ExtendedText},
                    new TemplateTextValue(){Value = ") - ", TextType = TextType.StaticText},
                    new TemplateTextValue(){Value = "ManifestID", TextType = TextType.ExtendedText}
                },
                StartingPositionX = 503,
                StartingPositionY = 70,
                Font = TemplateFontType.Arial_18_Bold,
            });
            // This static line heads the X 1050 column on row 120, above the Ship Date and
            // Manifest ID rows at 150 and 180.
            elementList.Add(new TemplateElement()
            {
                Name = "litPELVAVIOExpress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "PELVAVIO Express", TextType = TextType.StaticText}
                },

                StartingPositionX = 1050,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_10_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "litShipDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Ship Date:", TextType = TextType.StaticText}
                },
                StartingPositionX = 1050,
                StartingPositionY = 150,
                Font = TemplateFontType.Arial_10_Regular
            });
            // DateStringFormat uses .NET custom date format codes: a four-digit year, then a
            // two-digit month and day, separated by slashes. Capital MM is the month; lowercase mm
            // would print minutes.
            elementList.Add(new TemplateElement()
            {
                Name = "varShipDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "SHIPMENTDATE", TextType = TextType.VariableText,DateStringFormat = @"yyyy/MM/dd"}
                },
                StartingPositionX = 1200,
                StartingPositionY = 150,
                Font = TemplateFontType.Arial_8_Regular
            });
            elementList.Add(new TemplateElement()
            {
                Name = "litManifestID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "Manifest ID:", TextType = TextType.StaticText}
                    
                },
                StartingPositionX = 1050,
                StartingPositionY = 180,
                Font = TemplateFontType.Arial_10_Regular
            });
            // ManifestID is printed twice in the header: once at the end of the title and once
            // here as its own value.
            elementList.Add(new TemplateElement()
            {
                Name = "extManifestID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue(){Value = "ManifestID", TextType = TextType.ExtendedText}
                },
                StartingPositionX = 1200,
                StartingPositionY = 180,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The header rule runs from X 20 to _PageWidth − 20 = 2356 at Y 300, 10 above the 310
            // header height. At 6 thick it is twice the weight of the shipment block's closing
            // rule.
            elementList.Add(new TemplateElement()
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 300,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 300,
                Width = 6
            });
            return elementList;
        }
    }
}
