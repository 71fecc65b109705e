/*
 * Fills a PrintTemplate with a fixed landscape manifest layout: a header and a footer shown on all
 * pages, plus one iterative region named Shipment. BuildPDFManifestTemplateSeed first overwrites
 * the page-geometry fields inherited from TemplateBase, then calls the private builders, which
 * read those fields to place elements. All coordinates below are therefore in the same units as
 * _PageWidth and _PageHeight. Each builder returns a new list of TemplateElement objects with
 * literal positions, fonts and value lists. Apart from the inherited fields, the builders read no
 * outside state.
 */
using System.Collections.Generic;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Each call to BuildPDFManifestTemplateSeed resets the inherited layout fields before any
    /// builder reads them, so the builders never see values left over from an earlier call on the
    /// same instance.
    /// </summary>
    internal class PDFManifestTemplateSeed 
        : TemplateBase
    {
        /// <summary>
        /// Changes the passed template in place. pt and pt.DocumentTypes must be non-null, because
        /// DocumentTypes is dereferenced directly. Header, Footer and Regions are replaced
        /// outright, so whatever the caller had there is lost. pt is never reassigned, so the
        /// caller's reference still points at the same object.
        /// </summary>
        internal void BuildPDFManifestTemplateSeed(ref PrintTemplate pt)
        {
            // Width and height are swapped against TemplateBase's portrait defaults (1680 by
            // 2376), while _VerticalSpacing, _DPI and _MarginSize get the same values as those
            // defaults. These assignments must come before the BuildHeader, BuildFooter and
            // BuildShipmentRegion calls, because those read _PageWidth and _PageHeight when they
            // run. Moved below them, the header, the footer and the rule would be sized against
            // 1680 instead of 2376.
            _PageWidth = 2376;
            _PageHeight = 1680;
            _VerticalSpacing = 5;
            _DPI = 203;
            _MarginSize = 30;
            _YPosition = 0;

            pt.Name = "PDFManifest";
            pt.Description = "PDF Manifest for End of Day Processing";
            pt.DocumentTypes.TemplateType = Shipping.BusinessObjects.Print.Template.TemplateType.BASE;
            pt.DocumentTypes.DocumentType = Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST;
            pt.DocumentTypes.BaseDocumentType = Shipping.BusinessObjects.Print.DocumentType.NONE;
            // 297 by 210, wider than tall, in line with the Landscape orientation set on the next
            // line.
            pt.Dimensions = new Dimensions() { Width = 297, Height = 210 };
            pt.PageOrientation = PageOrientationType.Landscape;
            pt.PrintDirection = Shipping.BusinessObjects.Print.PrintDirectionType.None;
            pt.Header = BuildHeader();
            pt.Footer = BuildFooter();
            // A fresh list holding exactly one region; any regions already on pt are discarded.
            pt.Regions = new List<Region>();
            pt.Regions.Add(BuildShipmentRegion());
        }

        private Region BuildShipmentRegion()
        {
            // Width is half the page by integer division, 2376 / 2 = 1188; the height is a fixed
            // 410.
            Region region = new Region()
            {
                RegionType = RegionType.Iterative,
                Width = _PageWidth / 2,
                Height = 410,
                Name = "Shipment"
            };
            region.Elements = new List<TemplateElement>();
            region.Elements.AddRange(BuildShipment());
            return region;
        }
        /// <summary>
        /// Returns the two elements placed in the Shipment region: a barcode box 1005 wide and 430
        /// high starting at (144, 345), and the consignment text at (517, 330) in Arial 18 bold.
        /// Both carry a single VariableText value (PDF417BARCODE and CONNUMBER), not a StaticText
        /// literal like the header labels.
        /// </summary>
        private List<TemplateElement> BuildShipment()
        {
            List<TemplateElement> templateElements = new List<TemplateElement>();

            templateElements.Add(new TemplateElement()
            {
                Name = "barcodePDF417",
                ElementType = ElementType.Barcode_128C,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PDF417BARCODE", TextType = TextType.VariableText } },
                StartingPositionX = 144,
                StartingPositionY = 345,
                Width = 1005,
                Height = 430

            });
            templateElements.Add(new TemplateElement()
            {
                Name = "varConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "CONNUMBER", TextType = TextType.VariableText } },
                StartingPositionX = 517,
                StartingPositionY = 330,
                Font = TemplateFontType.Arial_18_Bold
            });


            return templateElements;
        }
        /// <summary>
        /// The footer spans the full page width, 2376, with a height of 40, and its
        /// HeaderFooterType is AllPages.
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
            List<TemplateElement> templateElements = new List<TemplateElement>();

            // One text element joins two ExtendedText values, ToolboxInfo and LMFInfo, in Arial 7.
            // Its X of 30 equals _MarginSize. Its Y is _PageHeight - 5, which is 1680 - 5 = 1675,
            // five units above the page height set by the seed.
            templateElements.Add(new TemplateElement()
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                                        { new TemplateTextValue() { Value = "ToolboxInfo" , TextType = TextType.ExtendedText },
                                          new TemplateTextValue() { Value = "LMFInfo" , TextType = TextType.ExtendedText }},
                StartingPositionX = 30,
                StartingPositionY = _PageHeight - 5,
                Font = TemplateFontType.Arial_7_Regular
            });

            return templateElements;
        }
        /// <summary>
        /// The header spans the full 2376 width with a height of 400. The lowest header items sit
        /// within that height: the horizontal rule at Y 300 and the second sender address row at Y
        /// 290.
        /// </summary>
        private HeaderFooter BuildHeader()
        {
            HeaderFooter header = new HeaderFooter()
            {
                HeaderFooterType = HeaderFooterType.AllPages,
                Width = _PageWidth,
                Height = 400
            };
            // Elements are appended in the order title, sender, right side, which only sets their
            // order in the list; each element carries its own X and Y.
            header.Elements = new List<TemplateElement>();
            header.Elements.AddRange(BuildHeaderTitle());
            header.Elements.AddRange(BuildHeaderSender());
            header.Elements.AddRange(BuildHeaderRightSide());
            return header;
        }

        /// <summary>
        /// The right-hand block is positioned from _PageWidth, so it follows the page width. Values
        /// start at 2376 - 175 = 2201 and labels at 2376 - 325 = 2051, which leaves a 150-unit
        /// column for each label.
        /// </summary>
        private List<TemplateElement> BuildHeaderRightSide()
        {
            List<TemplateElement> templateElements = new List<TemplateElement>();

            // Four pieces alternate StaticText and ExtendedText: "Page ", CurrentPage, " of ",
            // TotalPages. The spaces inside the literal pieces are the only separators between the
            // words and the two keys. The element shares Y 120 with the PELVAVIO and PELVAVIO
            // Express titles.
            templateElements.Add(new TemplateElement()
            {
                Name = "litPageXOfY",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Page ", TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "CurrentPage" , TextType = TextType.ExtendedText },
                                                         new TemplateTextValue() { Value = " of " , TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "TotalPages" , TextType = TextType.ExtendedText } },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_9_Regular
            });
            // Each label is paired with its value by sharing a Y with it: Print Date at 230 and
            // Print Time at 260, the same 30-unit step the sender rows use.
            templateElements.Add(new TemplateElement()
            {
                Name = "litPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Print Date:", TextType = TextType.StaticText } },
                StartingPositionX = _PageWidth - 325,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "varPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PrintDate" , TextType = TextType.ExtendedText } },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "litPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Print Time:", TextType = TextType.StaticText } },
                StartingPositionX = _PageWidth - 325,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "varPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PrintTime" , TextType = TextType.ExtendedText } },
                StartingPositionX = _PageWidth - 175,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_9_Regular
            });
            return templateElements;
        }
        /// <summary>
        /// The left-hand sender block puts labels at X 30 and values at X 250. Rows step by 30 from
        /// Y 200 to Y 290, and the address takes two value rows (260 and 290) under a single
        /// Address label at 260.
        /// </summary>
        private List<TemplateElement> BuildHeaderSender()
        {
            _YPosition = 120;
            List<TemplateElement> templateElements = new List<TemplateElement>();

            //Sender Account
            templateElements.Add(new TemplateElement()
            {
                Name = "litSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Sender Account:", TextType = TextType.StaticText } },
                StartingPositionX = 30,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_9_Regular
            });
            // Value keys here use dotted names such as SENDER.ACCOUNT. The sender name comes from
            // COLLECTION.COMPANYNAME on the next row, not from a SENDER key.
            templateElements.Add(new TemplateElement()
            {
                Name = "varSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "SENDER.ACCOUNT", TextType = TextType.VariableText } },
                StartingPositionX = 250,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_9_Regular
            });

            //Sender Name
            templateElements.Add(new TemplateElement()
            {
                Name = "litSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Sender Name:", TextType = TextType.StaticText } },
                StartingPositionX = 30,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "COLLECTION.COMPANYNAME", TextType = TextType.VariableText } },
                StartingPositionX = 250,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_9_Regular
            });

            //Address
            templateElements.Add(new TemplateElement()
            {
                Name = "litAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Address:", TextType = TextType.StaticText } },
                StartingPositionX = 30,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_9_Regular
            });
            // Three street-address keys share one row, with separate StaticText ", " pieces placed
            // between consecutive VariableText keys. Adding or removing a key means adjusting the
            // separators next to it.
            templateElements.Add(new TemplateElement()
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS1" , TextType = TextType.VariableText },
                                                         new TemplateTextValue() { Value = ", " , TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS2" , TextType = TextType.VariableText },
                                                         new TemplateTextValue() { Value = ", " , TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS3" , TextType = TextType.VariableText }},
                StartingPositionX = 250,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_9_Regular
            });
            // The second address row, at Y 290, follows the same key, separator, key pattern for
            // city, postcode and country, and lines up at X 250 with the row above.
            templateElements.Add(new TemplateElement()
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() {new TemplateTextValue() { Value = "COLLECTION.CITY" , TextType = TextType.VariableText },
                                                         new TemplateTextValue() { Value = ", " , TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "COLLECTION.POSTCODE" , TextType = TextType.VariableText },
                                                         new TemplateTextValue() { Value = ", " , TextType = TextType.StaticText },
                                                         new TemplateTextValue() { Value = "COLLECTION.COUNTRY" , TextType = TextType.VariableText }},
                StartingPositionX = 250,
                StartingPositionY = 290,
                Font = TemplateFontType.Arial_9_Regular
            });
            return templateElements;
        }
        /// <summary>
        /// Builds the title block, the ship-date and manifest-ID rows, and the rule under the
        /// header. The X positions are written as products: 350*3 = 1050 for the labels and 400*3 =
        /// 1200 for the values, on rows at Y 120, 150 and 180.
        /// </summary>
        private List<TemplateElement> BuildHeaderTitle()
        {
            List<TemplateElement> templateElements = new List<TemplateElement>();

            // The PELVAVIO title sits at (58, 120) in Arial 18 bold, on the same row as the
            // PELVAVIO Express text and the page counter further right.
            templateElements.Add(new TemplateElement()
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PELVAVIO", TextType = TextType.StaticText } },
                StartingPositionX = 58,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_18_Bold
            });

            // The main title, in Arial 24 bold at (503, 70), mixes StaticText fragments with one
            // VariableText key (marketType) and two ExtendedText keys (Payer, ManifestID).
            // ManifestID is used again on its own by extManifestID below.
            templateElements.Add(new TemplateElement()
            {
                Name = "litTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                                        { new TemplateTextValue() { Value = "COLLECTION MANIFEST (DETAIL) - " , TextType = TextType.StaticText },
                                          new TemplateTextValue() { Value = "marketType" , TextType = TextType.VariableText },
                                          new TemplateTextValue() { Value = " (" , TextType = TextType.StaticText },
                                          new TemplateTextValue() { Value = "Payer" , TextType = TextType.ExtendedText },
                                          new TemplateTextValue() { Value = ") - " , TextType = TextType.StaticText },
                                          new TemplateTextValue() { Value = "ManifestID" , TextType = TextType.ExtendedText }},
                StartingPositionX = 503,
                StartingPositionY = 70,
                Font = TemplateFontType.Arial_24_Bold
            });
            // 350*3 is 1050, the X shared by all three labels in this column; keeping it as a
            // product keeps the column aligned with the 400*3 values.
            templateElements.Add(new TemplateElement()
            {
                Name = "litPELVAVIOExpress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PELVAVIO Express", TextType = TextType.StaticText } },
                StartingPositionX = 350*3,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "litShipDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Ship Date:", TextType = TextType.StaticText } },
                StartingPositionX = 350*3,
                StartingPositionY = 150,
                Font = TemplateFontType.Arial_9_Regular
            });
            // The only value in this template with a DateStringFormat: four-digit year, then
            // two-digit month and day, separated by slashes.
            templateElements.Add(new TemplateElement()
            {
                Name = "varShipDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "SHIPMENTDATE" , TextType = TextType.VariableText, DateStringFormat = "yyyy/MM/dd" } },
                StartingPositionX = 400 * 3,
                StartingPositionY = 150,
                Font = TemplateFontType.Arial_9_Regular
            });
            templateElements.Add(new TemplateElement()
            {
                Name = "litManifestID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "Manifest ID:", TextType = TextType.StaticText } },
                StartingPositionX = 350 * 3,
                StartingPositionY = 180,
                Font = TemplateFontType.Arial_9_Regular
            });
            // Shows the same ManifestID ExtendedText key as the title. Both elements read the key
            // separately, so renaming it means changing both.
            templateElements.Add(new TemplateElement()
            {
                Name = "extManifestID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "ManifestID" , TextType = TextType.ExtendedText } },
                StartingPositionX = 400 * 3,
                StartingPositionY = 180,
                Font = TemplateFontType.Arial_9_Regular
            });
            // A horizontal rule 6 wide at Y 300, running from X 20 to 2376 - 20 = 2356, so it is
            // inset 20 from each side of the page width.
            templateElements.Add(new TemplateElement()
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 300,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 300,
                Width = 6
            });

            return templateElements;
        }
    }
}
