/*
 * Builds a commercial invoice print template in code by filling a PrintTemplate, passed by
 * reference, with a header, one iterative line-item region, three totals regions and a footer.
 * Each part is made of text, line and rectangle elements at fixed pixel positions.
 * BuildCommercialInvoiceTemplateSeed is the entry point: it calls the private builders in a set
 * order and threads a running Y position through them by ref or out, then uses the returned
 * positions to size each region. Point sizes become pixels through Points2Pixels at 203 DPI, so
 * most offsets are whole-pixel results of that rounding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;
using Point = PELVAVIO.Shipping.BusinessObjects.Print.Template.Point;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Holds the page geometry as instance fields and the yPosition cursor shared by the two header
    /// column builders. Every builder derives its coordinates from pageWidth, pageHeight and
    /// marginSize, so changing one of those fields moves every section that is computed from it.
    /// Because both column builders reset and mutate yPosition, two calls on one instance must not
    /// run at the same time.
    /// </summary>
    internal class CommercialInvoiceTemplateSeed
    {
        #region private variables

        /// <summary>
        /// Sections split this width into halves and quarters: pageWidth / 2 is 840, pageWidth / 4
        /// is 420, and pageWidth - pageWidth / 4 is 1260. Every later X coordinate is in the same
        /// pixel units as this value.
        /// </summary>
        private int pageWidth = 7 * 240; // 1680
        /// <summary>
        /// The totals, signature, version and page-number sections are placed by subtracting from
        /// this height. For example, the totals region starts at 2376 - Points2Pixels(240) = 2376 -
        /// 677 = 1699.
        /// </summary>
        private int pageHeight = 33 * 72; // 2376

        /// <summary>
        /// Added between rows in the address and contact blocks. A title row advances 5 + 28 = 33
        /// pixels and each data row advances 5 + 20 = 25.
        /// </summary>
        private int verticalSpacing = 5; 
        /// <summary>
        /// Read only by Points2Pixels. Changing it rescales every font-derived offset and every
        /// fixed column position that goes through that conversion.
        /// </summary>
        private int DPI = 203;
        /// <summary>
        /// Serves as the gap added after each header block, as the left/right margin size handed to
        /// Margins, and as the source of the footer baseline pageHeight - marginSize / 2 = 2376 -
        /// 15 = 2361. BuildPageNumberSection and BuildSignatureSection declare a local marginSize
        /// that hides this field; it has the same value, 30.
        /// </summary>
        private int marginSize = 30;

        /// <summary>
        /// BuildLeftColumn and BuildRightColumn use this as their running Y cursor. Each resets it
        /// to 0 on entry, so its value after BuildCommercialInvoiceTemplateSeed finishes is
        /// whatever the right column left behind.
        /// </summary>
        private int yPosition = 0;
        #endregion


        #region Helper Methods
        /// <summary>
        /// Converts typographic points (1/72 inch) to pixels at DPI 203: points / 72 * 203.
        /// Examples: 7 gives 19.74, which becomes 20; 8 gives 22.56, which becomes 23; 10 gives 28;
        /// 24 gives 68; 240 gives 677. Fixed column positions such as 80, 150 and 530 points come
        /// out at 226, 423 and 1494.
        /// </summary>
        private int Points2Pixels(int points)
        {
            // Convert.ToInt32 on a double rounds to the nearest integer, with ties going to the
            // even value. That is why 8 points gives 23 rather than 22. Integer halving of that
            // result, as in fontSize / 2, then gives 11.
            return Convert.ToInt32(((float)points / 72d) * (float)DPI);
        }

        /// <summary>
        /// Converts a point size to pixels at 96 per inch instead of the 203 DPI used by
        /// Points2Pixels. For example, 12 becomes 16 and 10 becomes 13.33, which rounds to 13.
        /// </summary>
        private int FontSize2Pixels(int fontSize)
        {
            return Convert.ToInt32(((float)fontSize / 72d) * 96d); // 96 pixles per inch is standard printers.
        }
        #endregion

        #region Builder Methods

        /// <summary>
        /// Appends four Line elements that trace the rectangle's outline in the order top, bottom,
        /// left, right. Each gets the rectangle's BorderWidth. The horizontal lines span TopLeft.X
        /// to BottomRight.X, and the vertical lines span TopLeft.Y to BottomRight.Y. The caller's
        /// list is only added to; nothing already in it is changed or removed.
        /// </summary>
        private void DrawBorderAroundSection(BorderRectangle rectangle, ref List<TemplateElement> elements)
        {
            var guid = "";
            // All four side lines take their Name from this one string plus a side suffix (_T, _B,
            // _L, _R), so within one call they can be told apart only by the suffix.
            guid = new Guid().ToString();

            elements.Add(new TemplateElement()
            {
                Name = guid + "_T",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.TopLeft.Y,
                Width = rectangle.BorderWidth
            });

            elements.Add(new TemplateElement()
            {
                Name = guid + "_B",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.BottomRight.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });

            elements.Add(new TemplateElement()
            {
                Name = guid + "_L",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.TopLeft.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });

            elements.Add(new TemplateElement()
            {
                Name = guid + "_R",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.BottomRight.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });
        }

        /// <summary>
        /// Returns a new one-element list holding a single horizontal Line at startingPoint.Y +
        /// margins.Top, drawn with the margins' BorderWidth. The caller adds the list to a header
        /// or region itself.
        /// </summary>
        private List<TemplateElement> BuildHorizontalLine(Point startingPoint, int width, Margins margins)
        {
            var elements = new List<TemplateElement>();
            var guid = new Guid().ToString();
            // The end X is startingPoint.X + innerWidth, so the left margin shifts the start but
            // not the end. With width 1680, Left 30 and Right 30, the line runs from X 30 to X
            // 1620. With the zero margins used by the header, it runs across the full page, from 0
            // to 1680.
            var innerWidth = width - margins.Left - margins.Right;

            elements.Add(new TemplateElement()
            {
                Name = guid + "_HORIZONTALLINE",
                ElementType = ElementType.Line,
                StartingPositionX = startingPoint.X + margins.Left,
                StartingPositionY = startingPoint.Y + margins.Top,
                EndingPositionX = startingPoint.X + innerWidth,
                EndingPositionY = startingPoint.Y + margins.Top,
                Width = margins.BorderWidth
            });

            return elements;
        }

        /// <summary>
        /// Fills the template in a fixed order. First come the identity fields and empty
        /// collections, then the header (both columns, a rule, the table column labels, a second
        /// rule), then the line-item region, and then three stacked bottom regions whose positions
        /// pass from one to the next. The footer comes last. Each region's Height is its builder's
        /// ending Y minus the Y it was started at, so the builders must return absolute page
        /// positions.
        /// </summary>
        internal void BuildCommercialInvoiceTemplateSeed(ref PrintTemplate pt)
        {
            #region well it all starts here
            // Name and Description are both set to the same literal title.
            pt.Name = "Commercial Invoice";
            pt.Description = "Commercial Invoice";

            // The code writes straight into pt.DocumentTypes without creating it, so the template
            // passed in must already provide that object. The three values mark this as a base
            // template of the INVOICE type with no parent document type.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.INVOICE;
            pt.DocumentTypes.BaseDocumentType = DocumentType.NONE;

            // The template's printable size is the class's page fields, 1680 by 2376 pixels, and
            // all element coordinates below are laid out inside that area.
            pt.Dimensions = new Shipping.BusinessObjects.Print.Template.Dimensions
            {
                Width = pageWidth,
                Height = pageHeight
            };

            pt.PrintDirection = PrintDirectionType.BottomFirst;

            // These lines replace any regions, header, footer and body the template already had,
            // so a second call on the same template rebuilds them rather than adding to them. Body
            // is left as an empty list. Header.Elements is used right away with AddRange, so
            // HeaderFooter must create its own Elements list.
            pt.Regions = new List<Region>();
            pt.Header = new HeaderFooter();
            pt.Footer = new HeaderFooter();
            pt.Body = new List<TemplateElement>();
            #endregion            

            #region Header (title + customer info)

            // Receives the left column's bottom edge from the out parameter. With the fixed block
            // heights in BuildLeftColumn this is always 1050.
            var leftColumnHeight = 0;

            var headerElements = new List<TemplateElement>();

            BuildLeftColumn(ref headerElements, out leftColumnHeight);

            var rightColumnHeight = 0;

            // The right column ends at 960 plus the Top of its title margins. The next step
            // compares this with the left column's 1050.
            BuildRightColumn(ref headerElements, out rightColumnHeight);

            // The header body ends at whichever column is taller, so the rule and table labels
            // below start beneath both columns. If the right column's title margin Top is at most
            // 90, the left column's 1050 wins.
            var totalHeaderHeight = leftColumnHeight > rightColumnHeight ? leftColumnHeight : rightColumnHeight;

            var columnLineMarigins = new Margins(EdgeType.All, 0);
            // The rule goes straight into pt.Header.Elements, while the column and label elements
            // are collected in headerElements and added later. As a result, both rules come before
            // the text in the header's element list.
            pt.Header.Elements.AddRange(BuildHorizontalLine(new Point(0, totalHeaderHeight), pageWidth, columnLineMarigins));
            // The running height grows by the margins' Top; the rule itself adds no height.
            totalHeaderHeight += columnLineMarigins.Top;

            // Adds the row of static column titles and moves totalHeaderHeight down by the margin
            // Top plus the 23-pixel font height, to the labels' baseline.
            BuildTableDetailsHeader(ref headerElements, ref totalHeaderHeight);

            columnLineMarigins = new Margins(EdgeType.All, 0);
            // A second full-width rule sits at the labels' baseline. Setting Top to 10 afterwards
            // does not move this rule; it only adds a 10-pixel gap before the line-item region.
            pt.Header.Elements.AddRange(BuildHorizontalLine(new Point(0, totalHeaderHeight), pageWidth, columnLineMarigins));
            columnLineMarigins.Top = 10;
            totalHeaderHeight += columnLineMarigins.Top;

            pt.Header.Elements.AddRange(headerElements);
            // The header height is the final running total: the taller column, two rules, the
            // label row and the 10-pixel gap.
            pt.Header.Height = totalHeaderHeight;
            #endregion

            #region Body

            var tableDetailsRegion = new Region();
            // This is the only region marked Iterative; the three bottom regions are all Totals.
            tableDetailsRegion.RegionType = RegionType.Iterative; // Normal
            tableDetailsRegion.Name = "TableDetails";
            var tableDetailsElements = new List<TemplateElement>();
            // The start Y is captured before BuildTableDetails moves totalHeaderHeight, so the
            // difference computed below is exactly the height of the item row plus its three
            // description lines.
            var tableDetailsRegionStartingPoint = totalHeaderHeight;
            tableDetailsRegion.StartingPosition = new Point(0, tableDetailsRegionStartingPoint);
            // BuildTableDetails steps down four times, by the margin Top plus 23 pixels each time:
            // once for the item row and once for each description line. It leaves
            // totalHeaderHeight on the last baseline.
            BuildTableDetails(ref tableDetailsElements, ref totalHeaderHeight);
            tableDetailsRegion.Elements.AddRange(tableDetailsElements);
            tableDetailsRegion.Height = totalHeaderHeight - tableDetailsRegionStartingPoint;
            pt.Regions.Add(tableDetailsRegion);


            // The bottom sections start 677 pixels (240 points) above the page bottom, at 1699.
            // The totals region's StartingPosition uses this value.
            var footerYPosition = pageHeight - Points2Pixels(240);

            var invoiceTotalsRegion = new Region();
            invoiceTotalsRegion.StartingPosition = new Point(0, footerYPosition);
            invoiceTotalsRegion.RegionType = RegionType.Totals;
            invoiceTotalsRegion.Name = "InvoiceTotals";
            var invoiceTotalsRegionStartingPoint = footerYPosition;
            invoiceTotalsRegion.StartingPosition = new Point(0, invoiceTotalsRegionStartingPoint);
            var invoiceTotalsElements = new List<TemplateElement>();
            // BuildInvoiceTotals does not read the incoming value. It places its first row at 2376
            // - 663 = 1713 and returns 1971 after six 43-pixel rows, which makes this region 1971
            // - 1699 = 272 pixels tall.
            BuildInvoiceTotals(ref invoiceTotalsElements, ref footerYPosition);
            invoiceTotalsRegion.Elements.AddRange(invoiceTotalsElements);
            invoiceTotalsRegion.Height = footerYPosition - invoiceTotalsRegionStartingPoint;
            pt.Regions.Add(invoiceTotalsRegion);

            var acknowledgementRegion = new Region();
            acknowledgementRegion.RegionType = RegionType.Totals;
            acknowledgementRegion.Name = "AcknowledgementRegion";
            // The acknowledgement block starts where the totals ended, at 1971.
            // BuildAcknowledgement returns 2221 after six 40-pixel steps, so this region is 250
            // pixels tall.
            var acknowledgementRegionStartingPoint = footerYPosition;
            acknowledgementRegion.StartingPosition = new Point(0, acknowledgementRegionStartingPoint);
            var acknowledgementRegionElements = new List<TemplateElement>();
            BuildAcknowledgement(ref acknowledgementRegionElements, ref footerYPosition);
            acknowledgementRegion.Elements.AddRange(acknowledgementRegionElements);
            acknowledgementRegion.Height = footerYPosition - acknowledgementRegionStartingPoint;
            pt.Regions.Add(acknowledgementRegion);

            var signatureRegion = new Region();
            signatureRegion.RegionType = RegionType.Totals;
            signatureRegion.Name = "SignatureRegion";
            // Starts at the acknowledgement's end, 2221. BuildSignatureSection lays itself out
            // from the page bottom rather than from this value, and it returns 2351, so this
            // region's Height is 130.
            var signatureRegionStartingPoint = footerYPosition;
            signatureRegion.StartingPosition = new Point(0, signatureRegionStartingPoint);
            var signatureSectionElements = new List<TemplateElement>();
            BuildSignatureSection(ref signatureSectionElements, ref footerYPosition);
            signatureRegion.Elements.AddRange(signatureSectionElements);
            signatureRegion.Height = footerYPosition - signatureRegionStartingPoint;
            pt.Regions.Add(signatureRegion);

            #endregion

            #region Footer
            var footerElements = new List<TemplateElement>();

            // The version text and the page number are built into one list that becomes the
            // footer. Both builders position themselves from pageHeight, so their order here only
            // affects the element order.
            BuildVersionSection(ref footerElements);
            BuildPageNumberSection(ref footerElements);

            // The footer height is fixed at 30 and is not derived from the 20- or 23-pixel text
            // placed in it.
            pt.Footer.Height = 30;
            pt.Footer.Elements.AddRange(footerElements);
            #endregion
        }

        /// <summary>
        /// Adds one ExtendedText element keyed "ToolboxInfo" at the left of the footer line. It
        /// uses the 7-point size (20 pixels) for spacing and the Arial_6_Regular font for printing.
        /// </summary>
        private void BuildVersionSection(ref List<TemplateElement> elements)
        {
            var pageXPosition = 0;
            // The footer baseline is 2376 - 30 / 2 = 2361. Both footer builders use this same
            // calculation.
            var pageYPosition = pageHeight - marginSize / 2;

            var fontSize = Points2Pixels(7);

            // Top and Bottom are set to 10 after construction. Only Left, Top, Bottom and
            // BorderWidth are read from these margins, and no border is drawn in this method.
            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize, true, 3);
            columnDynamicLineMarigins.Top = 10;
            columnDynamicLineMarigins.Bottom = 10;

            pageXPosition = 0;

            var columnLineMarigins = new Margins(EdgeType.Right, 3);

            // Both corners have X 0, so the rectangle has no width. It spans Y 2351 to 2361 + 20 +
            // 10 = 2391 and is stored only as the element's Rectangle.
            var templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);

            // The text is placed at X equal to the margins' Left and Y 2361 + 10 + 10 = 2381.
            elements.Add(new TemplateElement
            {
                Name = "VersoionInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "ToolboxInfo",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_6_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });
        }

        /// <summary>
        /// Adds the "PageNumber" ExtendedText element near the right of the footer line. X is 1480
        /// (525 points) plus the margins' Left, and Y is 2361 + 11 + 10 = 2382, because 23 / 2 is
        /// 11 in integer division.
        /// </summary>
        private void BuildPageNumberSection(ref List<TemplateElement> elements)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            // This local has the same value as the field, so the baseline below matches the
            // version section's 2361.
            var marginSize = 30;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize, true, 3);
            columnDynamicLineMarigins.Top = 10;
            columnDynamicLineMarigins.Bottom = 10;

            var pageXPosition = Points2Pixels(525);
            var pageYPosition = pageHeight - marginSize / 2;

            var columnLineMarigins = new Margins(EdgeType.Right, 3);

            elements.Add(new TemplateElement
            {
                Name = "PageNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "PageNumber",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular
            });
        }

        /// <summary>
        /// Lays out two rows of three boxes measured upward from the page bottom: a first row of
        /// captions (shipper name and title, signature, date) and a taller row of entry fields
        /// under them. It ignores the incoming endingYPosition and overwrites it with the bottom of
        /// the second row.
        /// </summary>
        private void BuildSignatureSection(ref List<TemplateElement> elements, ref int endingYPosition)
        {

            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var marginSize = 30;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize, true, 3);
            columnDynamicLineMarigins.Top = 10;
            columnDynamicLineMarigins.Bottom = 10;

            // two rows of boxes, measured up from the bottom of the page
            var sectionHeight = fontSize + 20;
            // The section's total height is 43 + 83 = 126. That is the first row's box height
            // (font 23 plus Top and Bottom of 10 each) plus the second row's (font 23 plus 30 and
            // 30). If either row's margins change, this sum must change with them, or the section
            // will no longer end 25 pixels above the page bottom.
            sectionHeight += fontSize + 60;

            var pageXPosition = 0;
            // 2376 - 15 - 126 = 2235. This is the first row's reference Y; its boxes reach 10
            // above it and 10 below the font height.
            var pageYPosition = pageHeight - marginSize / 2 - sectionHeight;

            // Only the Right value of these margins is used, to stretch the boxes in the right
            // half past the page width.
            var columnLineMarigins = new Margins(EdgeType.All, 10);

            #region draw outer lines (1st box)
            // The first caption box spans X 0 to 840 and Y 2225 to 2235 + 23 + 10 = 2268.
            var templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth / 2, pageYPosition + height + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            // Borders are drawn only when the margins' DrawBorder is set. The text element and its
            // Rectangle are added either way.
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);                
            }

            // Caption text at X equal to the margins' Left and Y 2235 + 11 + 10 = 2256, the same Y
            // as the other two captions in this row.
            elements.Add(new TemplateElement
            {
                Name = "Shipper Name and Job Title",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Shipper Name and Job Title",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            #endregion

            #region draw outer lines (2nd Box)
            pageXPosition = pageWidth / 2;
            // The second box spans from the page middle, 840, to 1680 plus Right, so it covers the
            // whole right half.
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth / 2 + columnLineMarigins.Right, pageYPosition + height + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Shipper Signature",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Shipper Signature",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageWidth / 2 + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });
            #endregion

            #region draw outer lines (3rd Box)
            pageXPosition = pageWidth - pageWidth/4;
            // The third box starts at 1260 and also ends at 1680 plus Right, so it lies over the
            // right quarter of the second box.
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth/4 + columnLineMarigins.Right, pageYPosition + height + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            // The X expression reduces to 1260 plus half the box's Width, because the Left terms
            // cancel. The "Date" caption therefore starts at the box's horizontal midpoint.
            elements.Add(new TemplateElement
            {
                Name = "Date",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Date",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });
            #endregion

            // now for the next line
            pageYPosition += height + columnDynamicLineMarigins.Top;


            // The entry row uses 30-pixel Top and Bottom, which makes its boxes 23 + 30 + 30 = 83
            // tall. Before this, the reference Y moved by 23 + 10 to 2268, so the second row's
            // boxes begin exactly at the first row's bottom edge.
            columnDynamicLineMarigins.Top = 30;
            columnDynamicLineMarigins.Bottom = 30;

            #region draw more outer lines (1st box)
            pageXPosition = 0;
            // The entry boxes start at the reference Y itself rather than Top above it. They span
            // 2268 to 2268 + 23 + 30 + 30 = 2351.
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition), new Point(pageXPosition + pageWidth/2, pageYPosition + height + columnDynamicLineMarigins.Bottom + columnDynamicLineMarigins.Top), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            // Entry text sits at Y 2268 + 11 + 30 = 2309. The first two entries bind ExtendedText
            // keys, and the date entry binds a VariableText key.
            elements.Add(new TemplateElement
            {
                Name = "ShipperNameandJobTitleEntry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Title",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            #endregion

            #region draw more outer lines (2nd Box)
            pageXPosition = pageWidth/2;
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition), new Point(pageXPosition + pageWidth/2 + columnLineMarigins.Right, pageYPosition + height + columnDynamicLineMarigins.Bottom + columnDynamicLineMarigins.Top), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "ShipperSignature Entry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Signed",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth/2 + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });
            #endregion

            #region draw more outer lines (3rd Box)
            // The third entry box repeats the caption row's overlap, spanning 1260 to 1680 plus
            // Right. Unlike the "Date" caption, the entry text is placed at the box's left edge
            // plus Left rather than at its midpoint.
            pageXPosition = pageWidth - pageWidth/4;
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition), new Point(pageXPosition + pageWidth/4 + columnLineMarigins.Right, pageYPosition + height + columnDynamicLineMarigins.Bottom + columnDynamicLineMarigins.Top), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "DateEntry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "HEADER.SHIPMENTDATE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });
            #endregion

            // 2268 + 23 + 30 + 30 = 2351, the bottom of the entry boxes. This is 25 pixels above
            // the page bottom and is handed back as the section's end.
            pageYPosition = pageYPosition + height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;

            endingYPosition = pageYPosition;
        }

        /// <summary>
        /// Adds six ExtendedText lines ("Invoice Text" and five numbered keys), each 40 pixels
        /// below the previous one, starting 10 pixels below the incoming Y. It returns the Y just
        /// past the sixth step. From the caller's 1971, the text baselines are 2001, 2041 and so
        /// on, and the method returns 2221.
        /// </summary>
        private void BuildAcknowledgement(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(7);
            var height = fontSize;
            // No border is drawn here and DrawBorder is never checked, so only Left, Right, Top
            // and Bottom from these margins affect the layout.
            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize, false, 0);
            columnDynamicLineMarigins.Top = 10;
            columnDynamicLineMarigins.Bottom = 10;

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            var pageXPosition = 0;

            // This rectangle is computed once for the first line, spanning Y 1971 to 2011 and X 0
            // to 1680 minus Right. All six elements are given this same rectangle, even though
            // their text lines move down.
            var templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth - columnDynamicLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);

            // Text Y is the running Y plus half the font (10) plus Top (10). For the first line
            // that is 1981 + 20 = 2001.
            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Invoice Text",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // Each step is the 20-pixel line height plus Top and Bottom of 10 each, 40 in all.
            // endingYPosition is overwritten after every line, so only the value after the sixth
            // step reaches the caller.
            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;

            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTextCodeLine2",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;

            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTextCodeLine3",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;

            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTextCodeLine4",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;

            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTextCodeLine5",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;

            elements.Add(new TemplateElement
            {
                Name = "Acknowledgement6",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTextCodeLine6",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            pageYPosition += height + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            // After the sixth line the running Y is 1981 + 6 × 40 = 2221. This value becomes the
            // start of the signature region.
            endingYPosition = pageYPosition;
        }

        /// <summary>
        /// Appends one VariableText line bound to "InvoiceDescription1", one step below the
        /// incoming Y. The step is the margin Top plus the 23-pixel font. The line aligns with the
        /// first item column at Left + 5, and endingYPosition moves to its baseline so the next
        /// description line stacks beneath it.
        /// </summary>
        private void BuildTableDetailsDescriptionLine1(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var nameLeftSpacing = 5;

            // Only Left and Top are read from these margins. They come from the same constructor
            // call as in BuildTableDetails, so the description lines share the item row's left
            // edge.
            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize);

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            var pageXPosition = columnDynamicLineMarigins.Left + nameLeftSpacing;

            // now for the next line
            pageYPosition += fontSize;


            elements.Add(new TemplateElement
            {
                Name = "Description 1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceDescription1",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }
            });

            endingYPosition = pageYPosition;
        }

        /// <summary>
        /// Same layout as BuildTableDetailsDescriptionLine1, bound to "InvoiceDescription2".
        /// Because it starts from the previous line's returned baseline, it lands one step, Top
        /// plus 23, lower.
        /// </summary>
        private void BuildTableDetailsDescriptionLine2(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var nameLeftSpacing = 5;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize);

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            var pageXPosition = columnDynamicLineMarigins.Left + nameLeftSpacing;

            // now for the next line
            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "Description 2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceDescription2",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            endingYPosition = pageYPosition;
        }

        /// <summary>
        /// Same layout again, bound to "InvoiceDescription3". This is the last of the three
        /// description lines, so its baseline is where the line-item region's height is measured
        /// to.
        /// </summary>
        private void BuildTableDetailsDescriptionLine3(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var nameLeftSpacing = 5;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize);

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            var pageXPosition = columnDynamicLineMarigins.Left + nameLeftSpacing;

            // now for the next line
            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "Description 3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceDescription3",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            endingYPosition = pageYPosition;
        }


        /// <summary>
        /// Builds one line-item row of seven VariableText fields across the page, then three
        /// description lines under it. endingYPosition ends on the third description line's
        /// baseline. The seven X positions must stay in step with BuildTableDetailsHeader, which
        /// places the column titles at the same X values.
        /// </summary>
        private void BuildTableDetails(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var nameLeftSpacing = 5;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize);

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            // The first column starts at the margins' Left plus 5. The later columns use absolute
            // positions: 226, 423, 789, 1001, 1325 and 1494 pixels (80, 150, 280, 355, 470 and 530
            // points).
            var pageXPosition = columnDynamicLineMarigins.Left + nameLeftSpacing;

            // now for the next line
            pageYPosition += fontSize;


            elements.Add(new TemplateElement
            {
                Name = "Quantity Units row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "QuantityUnits",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(80);

            elements.Add(new TemplateElement
            {
                Name = "Total Weight row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "TotalWeight",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(150);

            // The goods description is the only item field given MaxLength 30. The other fields
            // carry no length limit in this template.
            elements.Add(new TemplateElement
            {
                Name = "Description of Goods Row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DescriptionGoods",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                },
                MaxLength = 30

            });

            pageXPosition = Points2Pixels(280);

            elements.Add(new TemplateElement
            {
                Name = "HS Tariff Code Row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "HSTariffCode",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(355);

            elements.Add(new TemplateElement
            {
                Name = "Country / Location of Origin Row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "CountryLocation",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(470);

            elements.Add(new TemplateElement
            {
                Name = "Unit Value Row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "UnitValue",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(530);

            elements.Add(new TemplateElement
            {
                Name = "Total Value Row",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "TotalValue",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            // The row's baseline is stored before the description lines run, because each
            // description line reads endingYPosition as its starting point and pushes it further
            // down.
            endingYPosition = pageYPosition;

            BuildTableDetailsDescriptionLine1(ref elements, ref endingYPosition);
            BuildTableDetailsDescriptionLine2(ref elements, ref endingYPosition);
            BuildTableDetailsDescriptionLine3(ref elements, ref endingYPosition);
        }


        /// <summary>
        /// Lays out the totals grid as six rows of bordered boxes, each 43 pixels tall, starting at
        /// pageHeight - Points2Pixels(235) = 1713 regardless of the incoming Y. Rows one and six
        /// hold a label and value pair in the left half. Every row holds a label box across the
        /// right half and an amount box over its right quarter. The method returns 1971, the Y just
        /// below the last row.
        /// </summary>
        private void BuildInvoiceTotals(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize, true, 3);
            columnDynamicLineMarigins.Top = 10;
            // With Top and Bottom at 10, each box is 10 + 23 + 10 = 43 tall. This equals the
            // per-row advance, so the boxes of consecutive rows share edges.
            columnDynamicLineMarigins.Bottom = 10;

            var pageYPosition = pageHeight - Points2Pixels(235);

            var pageXPosition = 0;

            // Only the Right value is used here, to extend the right-half boxes past the page
            // width.
            var columnLineMarigins = new Margins(EdgeType.All, 10);

            #region draw outer lines
            // The "Total Weight" label box spans X 0 to 420 and Y 1703 to 1746. Its text sits at
            // Left and Y 1713 + 11 + 10 = 1734.
            var templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth / 4, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Total Weight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Total Weight",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            // The value box spans the second quarter, from 420 to 840.
            templateRectangle = new BorderRectangle(new Point(pageXPosition + pageWidth / 4, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageWidth/2, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            // The value X works out to 420 plus half the box's Width, because the Left terms
            // cancel. This puts the bound value's start at the box's midpoint.
            elements.Add(new TemplateElement
            {
                Name = "Total Weight Value",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "TotalWeightValue",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });



            pageXPosition = (pageWidth/2);
            var columnWidth = (pageWidth/2);
            // The "Discount" label box covers the full right half, 840 to 1680 plus Right, and its
            // text starts at 840 plus Left.
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "Discount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Discount",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = (pageWidth/2) + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            columnWidth = pageWidth/4;
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            // The amount box spans 1260 to 1680 plus Right and lies over the right quarter of the
            // label box.
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            // Like the other amount fields, the X reduces to 1260 plus half this box's Width. The
            // label element uses "Discount" as StaticText and this one uses it as an ExtendedText
            // key; they differ only in TextType.
            elements.Add(new TemplateElement
            {
                Name = "DiscountAmount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Discount",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // go to next line
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;

            // The rows for sub-total, freight, insurance and other charges repeat the discount
            // row's two boxes. The row Y advances by 23 + 10 + 10 = 43 each time: 1756, 1799, 1842
            // and 1885.
            columnWidth = pageWidth / 2;
            pageXPosition = (pageWidth / 2);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "Invoice Sub-Total",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Invoice Sub-Total",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = (pageWidth/2) + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            columnWidth = (pageWidth/4);
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "InvoiceSubTotalAmount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceSubtotal",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // go to next line
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;

            columnWidth = (pageWidth/2);
            pageXPosition = (pageWidth/2);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Freight Charges",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Freight Charges",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageWidth / 2 + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            columnWidth = pageWidth/4;
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition- columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "FreightChargesAmount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "FreightCharges",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // go to next line
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;

            columnWidth = (pageWidth/2);
            pageXPosition = (pageWidth/2);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth  + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Insurance",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Insurance",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = (pageWidth/2) + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            columnWidth = (pageWidth/4);
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth  + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "Insurance Amount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InsuranceCharges",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth / 4 + columnDynamicLineMarigins.Left + (templateRectangle.Width / 2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // go to next line
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;

            columnWidth = (pageWidth/2);
            pageXPosition = (pageWidth/2);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Other Charges",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Other Charges",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageWidth / 2 + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            columnWidth = (pageWidth/4);
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "Other Charges Amount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "OtherCharges",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth / 4 + columnDynamicLineMarigins.Left + (templateRectangle.Width / 2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // go to next line
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;


            // The last row, at Y 1928, goes back to the left half for the INCO terms label (0 to
            // 420), value (420 to 840), and then the invoice total pair on the right. The
            // columnWidth set here is not read by the left-hand box, which uses pageWidth / 4
            // directly.
            columnWidth = (pageWidth/2);
            pageXPosition = 0;
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + pageWidth / 4, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "INCO Terms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "INCO Terms",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            templateRectangle = new BorderRectangle(new Point(pageXPosition + pageWidth / 4, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageWidth/2, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            // Unlike the other value fields, the INCO terms value is not centred. Its X is 420
            // plus Left, the box's left edge plus margin.
            elements.Add(new TemplateElement
            {
                Name = "INCO Terms Value",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "IncoTerms",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = (pageWidth/4) + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            columnWidth = pageWidth/2;
            pageXPosition = (pageWidth/2);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }

            elements.Add(new TemplateElement
            {
                Name = "Invoice Total",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Invoice Total",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = (pageWidth/2) + columnDynamicLineMarigins.Left,
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });


            columnWidth = pageWidth/4;
            pageXPosition = (pageWidth/2) + (pageWidth/4);
            templateRectangle = new BorderRectangle(new Point(pageXPosition, pageYPosition - columnDynamicLineMarigins.Top), new Point(pageXPosition + columnWidth + columnLineMarigins.Right, pageYPosition + fontSize + columnDynamicLineMarigins.Bottom), columnDynamicLineMarigins.BorderWidth);
            if (columnDynamicLineMarigins.DrawBorder)
            {
                DrawBorderAroundSection(templateRectangle, ref elements);
            }
            elements.Add(new TemplateElement
            {
                Name = "Invoice Total Value",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceTotal",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageWidth - pageWidth/4 + columnDynamicLineMarigins.Left + (templateRectangle.Width/2 - columnDynamicLineMarigins.Left),
                StartingPositionY = pageYPosition + fontSize / 2 + columnDynamicLineMarigins.Top,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = templateRectangle.ToTemplateRectangle()
            });

            // 1928 + 43 = 1971, the bottom of the last row. The caller uses this to size the
            // totals region and to place the acknowledgement region.
            pageYPosition = pageYPosition + fontSize + columnDynamicLineMarigins.Top + columnDynamicLineMarigins.Bottom;
            endingYPosition = pageYPosition;
            #endregion
        }

        /// <summary>
        /// Writes the seven StaticText column titles on one row at the same X positions as the item
        /// fields in BuildTableDetails. It moves endingYPosition down by the margin Top plus 23 to
        /// the titles' baseline. It shares no state with BuildTableDetails, so both lists of X
        /// positions must be edited together.
        /// </summary>
        private void BuildTableDetailsHeader(ref List<TemplateElement> elements, ref int endingYPosition)
        {
            var fontSize = Points2Pixels(8);
            var height = Points2Pixels(8);
            var nameLeftSpacing = 5;

            var columnDynamicLineMarigins = new Margins(new EdgeType[] { EdgeType.Left, EdgeType.Right }, marginSize);

            var pageYPosition = endingYPosition;
            pageYPosition += columnDynamicLineMarigins.Top;
            // The first title starts at Left + 5, the same expression BuildTableDetails uses for
            // its first field.
            var pageXPosition = columnDynamicLineMarigins.Left + nameLeftSpacing;

            // draw labels

            // now for the next line
            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "Quantity Units",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Quantity Units",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(80);

            elements.Add(new TemplateElement
            {
                Name = "Total Weight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Total Weight",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(150);

            // This title also carries MaxLength 30, matching the goods description field below it.
            elements.Add(new TemplateElement
            {
                Name = "Description of Goods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Description of Goods",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                },
                MaxLength = 30

            });

            pageXPosition = Points2Pixels(280);

            elements.Add(new TemplateElement
            {
                Name = "HS Tariff Code",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "HS Tariff Code",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(355);

            elements.Add(new TemplateElement
            {
                Name = "Country / Location of Origin",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Country/Location of Origin",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(470);

            elements.Add(new TemplateElement
            {
                Name = "Unit Value",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Unit Value",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            pageXPosition = Points2Pixels(530);

            elements.Add(new TemplateElement
            {
                Name = "Total Value",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Total Value",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - nameLeftSpacing,
                    StartingPositionY = pageYPosition - 5,
                }

            });

            endingYPosition = pageYPosition;
        }

        /// <summary>
        /// Stacks four fixed-height blocks down the left half: sender address 270, sender contact
        /// 180, receiver address 300 and receiver contact 180, with a 30-pixel gap after each. The
        /// resulting bottom is (270 + 30) + (180 + 30) + (300 + 30) + (180 + 30) = 1050. The block
        /// heights do not depend on the text inside them.
        /// </summary>
        private void BuildLeftColumn(ref List<TemplateElement> elements, out int endingYPosition)
        {
            endingYPosition = 0;
            // The shared cursor is reset here because BuildRightColumn may have been called
            // earlier on the same instance and left it at its own end.
            yPosition = 0;


            #region Sender Address
            var rectHeight = 270;

            // Only the first block gets margins built from the Top and Right edges. The remaining
            // three share a Right-only margin of 30, so only the top block is offset by a Top
            // margin.
            var headerMargins = new Margins(new EdgeType[] { EdgeType.Top, EdgeType.Right }, marginSize);

            // Every left-column block gets pageWidth / 2 = 840 as its width and starts at X 0.
            elements.AddRange(BuildSenderAddress(new Point(0, 0), pageWidth / 2, rectHeight, headerMargins));
            yPosition += rectHeight + marginSize;
            #endregion            

            #region Sender Contact
            // This margin object is reused unchanged for the sender contact, receiver address and
            // receiver contact blocks.
            headerMargins = new Margins(EdgeType.Right, 30);
            rectHeight = 180;

            elements.AddRange(BuiildSenderContact(new Point(0, yPosition), pageWidth / 2, rectHeight, headerMargins));
            yPosition += rectHeight + marginSize;
            #endregion

            #region Receiver Address
            rectHeight = 300;

            elements.AddRange(BuildReceiverAddress(new Point(0, yPosition), pageWidth / 2, rectHeight, headerMargins));
            yPosition += rectHeight + marginSize;
            #endregion

            #region Receiver Contact
            rectHeight = 180;

            elements.AddRange(BuildReceiverContact(new Point(0, yPosition), pageWidth / 2, rectHeight, headerMargins));
            // The last block's bottom plus the gap is returned through the out parameter rather
            // than added to the shared cursor: 870 + 180 + 30 = 1050.
            endingYPosition = yPosition + rectHeight + marginSize;
            #endregion
        }

        /// <summary>
        /// Stacks the title, invoice details, delivery address and delivery contact down the right
        /// half, from X 840. It returns 960 plus the title margins' Top. The caller compares this
        /// with the left column's 1050 to find the header height.
        /// </summary>
        private void BuildRightColumn(ref List<TemplateElement> elements, out int endingYPosition)
        {
            endingYPosition = 0;
            yPosition = 0;

            #region Document Title
            var headerMargins = new Margins(new EdgeType[] { EdgeType.Top, EdgeType.Left }, 30);
            var rectHeight = 90;

            elements.AddRange(BuildDocumentTitle(new Point(pageWidth / 2, 0), pageWidth / 2, rectHeight, headerMargins));
            // Only the title block adds its margins' Top into the cursor. The blocks below start
            // at Top plus 90 + 30 and then step by their fixed heights plus 30.
            yPosition += rectHeight + marginSize + headerMargins.Top;
            #endregion

            #region Invoice Detail n DataBind
            // The three lower blocks share a margin with only a Left edge of 30.
            headerMargins = new Margins(EdgeType.Left, 30);
            rectHeight = 300;

            elements.AddRange(BuildInvoiceDetails(new Point(pageWidth / 2, yPosition), pageWidth / 2, rectHeight, headerMargins));
            yPosition += rectHeight + marginSize;
            #endregion

            #region Delivery Address
            rectHeight = 300;

            elements.AddRange(BuildDelivery(new Point(pageWidth / 2, yPosition), pageWidth / 2, rectHeight, headerMargins));
            yPosition += rectHeight + marginSize;
            #endregion

            #region Delivery Contact
            rectHeight = 180;

            elements.AddRange(BuildDeliveryContact(new Point(pageWidth / 2, yPosition), pageWidth / 2, rectHeight, headerMargins));
            // With the detail and delivery blocks at 300 each and the contact at 180, the bottom
            // is 90 + 30 + Top + 330 + 330 + 210 = 960 + Top.
            endingYPosition = yPosition + rectHeight + marginSize;
            #endregion
        }

        /// <summary>
        /// Returns the receiver address block. A bold 10-point heading is followed by eight 8-point
        /// VariableText rows: company, two address lines, city, postcode, province, country,
        /// contact name and telephone. Rows sit 25 pixels apart, and the list is returned for the
        /// caller to append. The height argument is read only for the optional border.
        /// </summary>
        private List<TemplateElement> BuildReceiverAddress(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            // Text starts below the block's top margin. When a border is drawn, the text is pushed
            // down further by the border's width so it does not sit on the top line.
            var pageYPosition = startingPoint.Y + margins.Top;
            if (margins.DrawBorder)
            {
                // The border's right edge is width - Right with no startingPoint.X added. This
                // matches the block only when it starts at X 0, as it does in the left column.
                var templateRectangle = new BorderRectangle(new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top), new Point(width - margins.Right, startingPoint.Y + height - margins.Bottom), margins.BorderWidth);
                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            // All rows are indented 5 pixels inside the left margin. The title's rectangle starts
            // 5 pixels back, at the margin itself.
            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            // The title baseline sits one 28-pixel (10-point) font height below the top.
            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "cmbReceiverAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Receiver Address (Buyer/Importer)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = width,
                    Height = 44
                }
            });
            // After the title the cursor moves by 5 + 28 = 33. Each data row after that moves by 5
            // + 20 = 25.
            pageYPosition += verticalSpacing + fontSize;



            elements.Add(new TemplateElement
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.COMPANYNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;



            elements.Add(new TemplateElement
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varDeliveryAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        // The second address line joins three values into one printed line: one
                        // bound key, a static ", " separator, then another bound key.
                        Value = "RECEIVER.STREETADDRESS2",
                        TextType = TextType.VariableText
                    }, new TemplateTextValue
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    }, new TemplateTextValue
                    {
                        Value = "RECEIVER.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CITY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.POSTCODE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.PROVINCE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.COUNTRY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CONTACTNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            return elements;
        }

        /// <summary>
        /// Builds the sender address block with the same layout as BuildReceiverAddress, except
        /// that the keys use the COLLECTION prefix and there are no contact name or telephone rows.
        /// The title rectangle has a fixed width of 650 instead of the block width.
        /// </summary>
        private List<TemplateElement> BuildSenderAddress(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            if (margins.DrawBorder)
            {
                var templateRectangle = new BorderRectangle(new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top), new Point(width - margins.Right, startingPoint.Y + height - margins.Bottom), margins.BorderWidth);
                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "cmbCollectionAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Sender Address (Seller/Exporter)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = 650,
                    Height = 44
                }
            });
            pageYPosition += verticalSpacing + fontSize;

            elements.Add(new TemplateElement
            {
                Name = "SenderCompanyName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.COMPANYNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.STREETADDRESS2",
                        TextType = TextType.VariableText
                    }, new TemplateTextValue
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    }, new TemplateTextValue
                    {
                        Value = "COLLECTION.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.CITY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.POSTCODE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.PROVINCE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varSenderCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.COUNTRY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;
            return elements;
        }

        /// <summary>
        /// Builds the sender contact block: a bold title, then three rows pairing a StaticText
        /// label at the left with a VariableText value 175 pixels to the right on the same
        /// baseline. The rows are name, telephone and email, 25 pixels apart. The title rectangle
        /// has a fixed width of 820.
        /// </summary>
        private List<TemplateElement> BuiildSenderContact(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            if (margins.DrawBorder)
            {
                var templateRectangle = new BorderRectangle(new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top), new Point(width - margins.Right, startingPoint.Y + height - margins.Bottom), margins.BorderWidth);
                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTTITLE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Sender Contact (Seller/Exporter)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = 820,
                    Height = 44
                }
            });
            pageYPosition += verticalSpacing + fontSize;



            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAMENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Name:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The value column starts a fixed 175 pixels after the label start, so labels longer
            // than that would run into the value.
            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.CONTACTNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Telephone:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDEREMAILNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Email:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDEREMAIL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "COLLECTION.CONTACTEMAIL",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            return elements;
        }

        /// <summary>
        /// Same layout as BuiildSenderContact, with the RECEIVER keys and its own title. The
        /// element names are the same as those in the sender contact block; only the bound keys and
        /// the title text differ.
        /// </summary>
        private List<TemplateElement> BuildReceiverContact(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            if (margins.DrawBorder)
            {
                var templateRectangle = new BorderRectangle(new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top), new Point(width - margins.Right, startingPoint.Y + height - margins.Bottom), margins.BorderWidth);
                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTTITLE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Receiver Contact (Buyer/Importer)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = 820,
                    Height = 44
                }
            });
            pageYPosition += verticalSpacing + fontSize;



            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAMENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Name:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CONTACTNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Telephone:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDEREMAILNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Email:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDEREMAIL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.CONTACTEMAIL",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;
            return elements;
        }

        /// <summary>
        /// Same three-row contact layout, bound to DELIVERY keys. Unlike the left-column blocks,
        /// its optional border is measured from the block's own X and includes the start Y in its
        /// bottom edge, so it fits a block that does not start at X 0.
        /// </summary>
        private List<TemplateElement> BuildDeliveryContact(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            // The inner width takes both side margins away from the block width. The border below
            // subtracts Right a second time from the inner right edge.
            var calculatedWidth = width - margins.Left - margins.Right;

            if (margins.DrawBorder)
            {
                var innerStartingPoint = new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top);
                // With a start of (840, y), width 840, Left 30, Right 0 and Top 0, the border runs
                // from X 870 to X 870 + 810 = 1680 and from y down to y + height - Bottom.
                var innerBottomRight = new Point(innerStartingPoint.X + calculatedWidth - margins.Right, startingPoint.Y + margins.Top + height - margins.Bottom);
                var templateRectangle = new BorderRectangle(innerStartingPoint, innerBottomRight, margins.BorderWidth);
                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTTITLE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Delivery Contact (If different from receiver)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = 820,
                    Height = 44
                }
            });
            pageYPosition += verticalSpacing + fontSize;



            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAMENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Name:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDERCONTACTNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CONTACTNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONENAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Telephone:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "SENDERPHONE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDEREMAILNAME",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Email:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            elements.Add(new TemplateElement
            {
                Name = "DELIVERYCONTACTEMAIL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CONTACTEMAIL",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 175,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;
            return elements;
        }

        /// <summary>
        /// Builds the delivery address block: a bold title and eight VariableText rows bound to
        /// DELIVERY keys in the same order as the receiver address. The border is placed the same
        /// way as in BuildDeliveryContact.
        /// </summary>
        private List<TemplateElement> BuildDelivery(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            var calculatedWidth = width - margins.Left - margins.Right;

            if (margins.DrawBorder)
            {
                var innerStartingPoint = new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top);
                var innerBottomRight = new Point(innerStartingPoint.X + calculatedWidth - margins.Right, startingPoint.Y + margins.Top + height - margins.Bottom);
                var templateRectangle = new BorderRectangle(innerStartingPoint, innerBottomRight, margins.BorderWidth);

                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var fontSize = Points2Pixels(10);
            var rowHeight = Points2Pixels(7);


            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "cmbCollectionAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Delivery (If different from receiver)",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                PrintReversed = false,
                Font = TemplateFontType.Arial_10_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = pageXPosition - 5,
                    StartingPositionY = pageYPosition - 5,
                    Width = 650,
                    Height = 44
                }
            });
            pageYPosition += verticalSpacing + fontSize;

            elements.Add(new TemplateElement
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.COMPANYNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varDeliveryAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.STREETADDRESS2",
                        TextType = TextType.VariableText
                    }, new TemplateTextValue
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    }, new TemplateTextValue
                    {
                        Value = "DELIVERY.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CITY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.POSTCODE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.PROVINCE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.COUNTRY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CONTACTNAME",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;


            elements.Add(new TemplateElement
            {
                Name = "varToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "DELIVERY.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The list is returned right after the telephone row is added, with no cursor step
            // after it; the cursor value is not returned.
            return elements;
        }

        /// <summary>
        /// Builds eight label and value rows for invoice number, shipping date, consignment number,
        /// purchase order, currency, export reason, and sender and receiver VAT numbers. Labels are
        /// at the left and values 300 pixels to the right on the same baseline. The values mix
        /// VariableText keys and ExtendedText keys, and there is no bold title in this block.
        /// </summary>
        private List<TemplateElement> BuildInvoiceDetails(Point startingPoint, int width, int height, Margins margins)
        {
            var elements = new List<TemplateElement>();

            var pageYPosition = startingPoint.Y + margins.Top;
            var calculatedWidth = width - margins.Left - margins.Right;

            if (margins.DrawBorder)
            {
                var innerStartingPoint = new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top);
                var innerBottomRight = new Point(innerStartingPoint.X + calculatedWidth - margins.Right, startingPoint.Y + margins.Top + height - margins.Bottom);
                var templateRectangle = new BorderRectangle(innerStartingPoint, innerBottomRight, margins.BorderWidth);

                DrawBorderAroundSection(templateRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;
            var rowHeight = Points2Pixels(7);


            // With no title row, the first baseline is only one 20-pixel row height below the top.
            // Each following row adds 5 + 20 = 25, so eight rows take 20 + 7 × 25 = 195 of the
            // block's 300 pixels.
            pageYPosition += rowHeight;
            elements.Add(new TemplateElement
            {
                Name = "INVOICENUMBERLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Invoice Number:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The value column is 300 pixels after the label start, wider than the contact blocks'
            // 175, to fit labels such as "Purchase Order Number:".
            elements.Add(new TemplateElement
            {
                Name = "INVOICENUMBER",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "InvoiceNumber",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SHIPPINGDATELABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Shipping Date:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "SHIPPINGDATE",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "SHIPMENTDATE",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "CONSIGNMENTNUMBERLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Consignment Number:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "CONSIGNMENTNUMBER",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "CONNUMBER",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "PURCHASEORDERNUMBERLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Purchase Order Number:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "PURCHASEORDER",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "PONumber",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "INVOICECURRENCYLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Invoice Currency:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "INVOICECURRENCY",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "CURRENCY",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "REASONFOREXPORTATIONLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Reason for Exportation:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "REASONFOREXPORTATION",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "ReasonForExport",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "SENDERVATNUMBERLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Sender VAT Number:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "SENDERVATNUMBER",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "SENDER.VAT",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;

            elements.Add(new TemplateElement
            {
                Name = "RECEIVERVATNUMBERLABEL",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Receiver VAT Number:",
                        TextType = TextType.StaticText
                    }},
                StartingPositionX = pageXPosition,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });

            elements.Add(new TemplateElement
            {
                Name = "RECEIVERVATNUMBER",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "RECEIVER.VAT",
                        TextType = TextType.VariableText
                    }},
                StartingPositionX = pageXPosition + 300,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_8_Regular
            });
            pageYPosition += verticalSpacing + rowHeight;
            return elements;
        }

        /// <summary>
        /// This is the controll document title section independend from the top lines and bottom. That content must be built somewhere else
        /// </summary>
        private List<TemplateElement> BuildDocumentTitle(Point startingPoint, int width, int height, Margins margins)
        {
            // Returns the heading element for the right column's title block, which shows the
            // value bound to the "Heading" key. The element's Rectangle is taken from the border
            // rectangle.
            var elements = new List<TemplateElement>();
            // Holds the border only when DrawBorder is set. Otherwise it keeps its default, and
            // that default is what the heading's Rectangle is built from.
            BorderRectangle calculatedBorderRectangle = default(BorderRectangle);

            var pageYPosition = startingPoint.Y + margins.Top;
            var calculatedWidth = width - margins.Left - margins.Right;
            if (margins.DrawBorder)
            {
                var innerStartingPoint = new Point(startingPoint.X + margins.Left, startingPoint.Y + margins.Top);
                var innerBottomRight = new Point(innerStartingPoint.X + calculatedWidth - margins.Right, startingPoint.Y + margins.Top + height - margins.Bottom);
                calculatedBorderRectangle = new BorderRectangle(innerStartingPoint, innerBottomRight, margins.BorderWidth);
                DrawBorderAroundSection(calculatedBorderRectangle, ref elements);
                pageYPosition += margins.BorderWidth;
            }

            var pageXPosition = startingPoint.X + margins.Left + 5;

            // The centring below uses a 24-point size, which is 68 pixels. The element itself
            // prints with Arial_14_Bold, so this size feeds only the X estimate and the baseline
            // step.
            var fontSize = Points2Pixels(24);

            var value = "Invoice Title";
            // The width estimate treats each character as half the font size wide, using the
            // 13-character literal rather than the bound text: 13 × 68 / 2 = 442.
            var titleWidth = value.Length * fontSize / 2;
            // Half the block width minus the estimated width: 840 / 2 - 442 = -22. With a Left
            // margin of 30, the heading starts at 840 + 30 - 22 = 848.
            var titlePositionX = (width / 2) - titleWidth;
            var invoiceTileStartingPositionX = startingPoint.X + margins.Left + titlePositionX;
            // The baseline drops one estimate-font height, 68 pixels, below the top margin and any
            // border, so the title takes up most of the 90-pixel block.
            pageYPosition += fontSize;

            elements.Add(new TemplateElement
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{new TemplateTextValue
                    {
                        Value = "Heading",
                        TextType = TextType.ExtendedText
                    }},
                StartingPositionX = invoiceTileStartingPositionX,
                StartingPositionY = pageYPosition,
                Font = TemplateFontType.Arial_14_Bold,
                Rectangle = calculatedBorderRectangle.ToTemplateRectangle()
            });

            return elements;
        }
        #endregion
    }
}
