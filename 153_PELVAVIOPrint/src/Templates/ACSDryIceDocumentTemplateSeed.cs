/*
 * Builds the print layout for a dry ice acceptance check sheet by filling a PrintTemplate with
 * positioned text, line, ellipse and polygon elements. The entry method sets the template's name,
 * document type and page size, then appends the output of a series of private builders, roughly in
 * top-to-bottom page order. Each builder returns its own list of elements at absolute coordinates,
 * except BuildYesNoSection. That method lays out one question row at local Y values from 0 to 45,
 * then shifts every element down by a caller-given offset through ModifyElements. Framed boxes
 * come from the inherited DrawBorderAroundSection, which appends to the list passed to it by
 * reference.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Derives from TemplateBase to use its DrawBorderAroundSection helper and _PageHeight value;
    /// it declares no fields of its own, so each build creates fresh element lists.
    /// </summary>
    internal class ACSDryIceDocumentTemplateSeed : TemplateBase
    {
        /// <summary>
        /// Fills the caller's template in place, so pt must be non-null and expose a non-null
        /// DocumentTypes, because their properties are assigned directly; pt itself is never
        /// replaced.
        /// </summary>
        internal void BuildACSDryIceDocumentTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "ACSDryIce";
            pt.Description = "ACS Document for Dry Ice Shipments";

            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.ACSDRYICE;
            pt.DocumentTypes.BaseDocumentType = DocumentType.NONE;

            // The page size is 210 by 297 (A4 in millimetres), while the element coordinates below
            // use a separate, larger grid reaching about 1600 across and 2300 down.
            pt.Dimensions = new Dimensions
            {
                Width = 210,
                Height = 297
            };
            pt.PrintDirection = PrintDirectionType.None;

            // Any existing body elements are discarded, so the template is rebuilt from scratch on
            // each call, and the order of the AddRange calls below sets the order of elements in
            // Body.
            pt.Body = new List<TemplateElement>();

            pt.Body.AddRange(BuildPELVAVIOLogo());
            pt.Body.AddRange(BuildDryIceLogo());
            pt.Body.AddRange(BuildHeader());
            pt.Body.AddRange(BuildNetQuantityBox());
            pt.Body.AddRange(BuildConsignmentInformationBox());
            // Each question row passes its number, one or two text lines and the Y of its top
            // edge. Single-line rows sit 45 apart (700, 745, 790, 835) to match the 45-high answer
            // box, while two-line rows get an extra 10; for example, row 5 at 835 is followed by
            // row 6 at 890.
            pt.Body.AddRange(BuildYesNoSection(1, new List<string>() { "Package in good condition and free of leakage, odor, or external damage." }, 570));
            // The section heading sits at 650 and 680, between row 1 (570 to 615) and row 2 at
            // 700.
            pt.Body.AddRange(BuildOnThePackage());
            pt.Body.AddRange(BuildYesNoSection(2, new List<string>() { "Shipper and Consignee name and full address marked on package." }, 700));
            pt.Body.AddRange(BuildYesNoSection(3, new List<string>() { "UN 1845 marked on package and meets size requirements." }, 745));
            pt.Body.AddRange(BuildYesNoSection(4, new List<string>() { "“Carbon Dioxide, Solid” or “Dry Ice” marked on package." }, 790));
            pt.Body.AddRange(BuildYesNoSection(5, new List<string>() { "Class 9 hazard label affixed on same surface as Proper Shipping Name in diamond shape when", "package dimensions are adequate." }, 835));
            pt.Body.AddRange(BuildYesNoSection(6, new List<string>() { "Net weight marked on package (including Overpack) in kilograms.  Maximum net weight 200 kg per package unless", "Special Provision A151 or an Overpack." }, 890));
            pt.Body.AddRange(BuildYesNoSection(7, new List<string>() { "The packaging conforms with Packing Instruction 954 and the package is vented to permit the release of gas." }, 945));
            pt.Body.AddRange(BuildYesNoSection(8, new List<string>() { "Package large enough to support all markings, labels, documentation and none are placed at the bottom of the package." }, 990));
            pt.Body.AddRange(BuildYesNoSection(9, new List<string>() { "Markings and label(s) meeting IATA specifications, correctly applied (not obscured or covering required markings, not", "folded or wrapped on more than one face of package); irrelevant or contradictory markings/labels removed or obliterated." }, 1035));
            // The heading block starts at 1140, after row 9 at 1035, whose second text line lands
            // at 1075; its closing note at 1390 follows row 13 at 1325.
            pt.Body.AddRange(BuildOnTheConsignmentNote());
            // Rows 10 to 13 are all single-line, so they sit 45 apart starting at 1190.
            pt.Body.AddRange(BuildYesNoSection(10, new List<string>() { "The UN Number “1845”, preceded by the prefix “UN”" }, 1190));
            pt.Body.AddRange(BuildYesNoSection(11, new List<string>() { "The words “Carbon Dioxide, solid” or “Dry Ice”" }, 1235));
            pt.Body.AddRange(BuildYesNoSection(12, new List<string>() { "The number of Packages of Dry Ice" }, 1280));
            pt.Body.AddRange(BuildYesNoSection(13, new List<string>() { "The net quantity of Dry Ice in Kilograms (for example, 2 x 10, kg)" }, 1325));
            // The subheaders at 1450, 1600 and 1800 each sit 20 above the first row of their group
            // (1470, 1620, 1820).
            pt.Body.AddRange(BuildSubheaders());
            pt.Body.AddRange(BuildYesNoSection(14, new List<string>() { "The quantity of dry ice per package is 200kg or less." }, 1470));
            pt.Body.AddRange(BuildYesNoSection(15, new List<string>() { "The number of packages containing Dry Ice delivered as on Consignment Note / Air Waybill." }, 1515));
            // Rows 16 to 19 pass true for both flags: the box widens to include an N/A cell, and
            // the Y is struck through as well as the N.
            pt.Body.AddRange(BuildYesNoSection(16, new List<string>() { "Packaging Use marks and hazard and handling labels, as required are clearly visible or reproduced on the", "outside of the overpack." }, 1620, true, true));
            pt.Body.AddRange(BuildYesNoSection(17, new List<string>() { "The word “Overpack” marked if markings and labels are not visible." }, 1675, true, true));
            pt.Body.AddRange(BuildYesNoSection(18, new List<string>() { "The total net quantity of carbon dioxide, solid (dry ice) in the overpack." }, 1720, true, true));
            // Row 19 sits alone under the variations subheader at 1800, and its box spans 1820 to
            // 1865.
            pt.Body.AddRange(BuildYesNoSection(19, new List<string>() { "Complies with all other applicable State and Operator variations." }, 1820, true, true));
            // The comments box (1890 to 2040) and the notice box (2100 to 2300) follow the last
            // row.
            pt.Body.AddRange(BuildCommentsBox());
            pt.Body.AddRange(BuildImportantNoticeBox());

            // This element is anchored relative to the inherited _PageHeight rather than a fixed
            // number, so it follows any change to that height. Its two values are ExtendedText, a
            // third text kind alongside StaticText and VariableText.
            pt.Body.Add(new TemplateElement
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>
                {
                    new TemplateTextValue { Value = "ToolboxInfo", TextType = TextType.ExtendedText },
                    new TemplateTextValue { Value = "LMFInfo", TextType = TextType.ExtendedText }
                },
                StartingPositionX= 130,
                StartingPositionY = _PageHeight - 50,
                Font = TemplateFontType.Arial_8_Regular
            });
        }

        /// <summary>
        /// Draws a diamond hazard mark centred on (240, 330). It has an inner diamond with corners
        /// 90 from the centre, an outer one with corners 110 away and a horizontal line through the
        /// centre. Five spike polygons and two corner triangles sit above that line, with the
        /// 'Miscellaneous' and '9' text below it. All coordinates are absolute, so moving the mark
        /// means changing every point.
        /// </summary>
        private List<TemplateElement> BuildDryIceLogo()
        {
            var ret = new List<TemplateElement>();

            // The inner diamond has corners at left (150,330), top (240,240), right (330,330) and
            // bottom (240,420). Its four lines run clockwise, each ending where the next starts.
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond1TopLeft",
                ElementType = ElementType.Line,
                StartingPositionX = 150,
                StartingPositionY = 330,
                EndingPositionX = 240,
                EndingPositionY = 240,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond1TopRight",
                ElementType = ElementType.Line,
                StartingPositionX = 240,
                StartingPositionY = 240,
                EndingPositionX = 330,
                EndingPositionY = 330,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond1BottomRight",
                ElementType = ElementType.Line,
                StartingPositionX = 330,
                StartingPositionY = 330,
                EndingPositionX = 240,
                EndingPositionY = 420,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond1BottomLeft",
                ElementType = ElementType.Line,
                StartingPositionX = 240,
                StartingPositionY = 420,
                EndingPositionX = 150,
                EndingPositionY = 330,
                Width = 2
            });
            // The outer diamond shares the same centre and reaches 20 further out on each axis,
            // with corners at x 130 and 350 and at y 220 and 440.
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond2TopLeft",
                ElementType = ElementType.Line,
                StartingPositionX = 130,
                StartingPositionY = 330,
                EndingPositionX = 240,
                EndingPositionY = 220,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond2TopRight",
                ElementType = ElementType.Line,
                StartingPositionX = 240,
                StartingPositionY = 220,
                EndingPositionX = 350,
                EndingPositionY = 330,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond2BottomRight",
                ElementType = ElementType.Line,
                StartingPositionX = 350,
                StartingPositionY = 330,
                EndingPositionX = 240,
                EndingPositionY = 440,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "lineDiamond2BottomLeft",
                ElementType = ElementType.Line,
                StartingPositionX = 240,
                StartingPositionY = 440,
                EndingPositionX = 130,
                EndingPositionY = 330,
                Width = 2
            });
            // This line joins the outer diamond's left and right corners, splitting the mark at y
            // 330: the spikes sit above it and the text below it.
            ret.Add(new TemplateElement
            {
                Name = "lineDiamondHorizontal",
                ElementType = ElementType.Line,
                StartingPositionX = 130,
                StartingPositionY = 330,
                EndingPositionX = 350,
                EndingPositionY = 330,
                Width = 2
            });
            ret.Add(new TemplateElement
            {
                Name = "litMiscellaneous",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Miscellaneous", TextType = TextType.StaticText } },
                StartingPositionX = 195,
                StartingPositionY = 355,
                Font = TemplateFontType.Arial_24_Bold
            });
            // The '9' is anchored at (235, 400) in the lower half of the mark, 45 below the
            // 'Miscellaneous' caption at 355.
            ret.Add(new TemplateElement
            {
                Name = "litNine",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "9", TextType = TextType.StaticText } },
                StartingPositionX = 235,
                StartingPositionY = 400,
                Font = TemplateFontType.Arial_32_Bold
            });
            // A 10-wide, 3-thick line that starts at the same anchor point (235, 400) as the '9'
            // text.
            ret.Add(new TemplateElement
            {
                Name = "line7H",
                ElementType = ElementType.Line,
                StartingPositionX = 235,
                StartingPositionY = 400,
                EndingPositionX = 245,
                EndingPositionY = 400,
                Width = 3
            });
            // The two triangles fill the gap between the inner and outer diamonds beside the
            // horizontal line. The left one spans x 130 to 150, the right one mirrors it between
            // 330 and 350, and each rises 20 to y 310.
            ret.Add(new TemplateElement
            {
                Name = "leftTriangle",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 130, Y = 330 },
                    new Point { X = 150, Y = 330 },
                    new Point { X = 150, Y = 310 },
                }
            });
            ret.Add(new TemplateElement
            {
                Name = "rightTriangle",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 350, Y = 330 },
                    new Point { X = 330, Y = 330 },
                    new Point { X = 330, Y = 310 },

                }
            });

            // The spikes rise from the baseline at y 330 and mirror each other around x 240.
            // spike1 and spike5 reach y 275, spike2 and spike4 reach 245, and spike3 in the middle
            // peaks at (240, 220), the outer diamond's top corner.
            ret.Add(new TemplateElement
            {
                Name = "spike1",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 185, Y = 330 },
                    new Point { X = 185, Y = 275 },
                    new Point { X = 165, Y = 295 },
                    new Point { X = 165, Y = 330 },
                }
            });
            ret.Add(new TemplateElement
            {
                Name = "spike2",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 215, Y = 330 },
                    new Point { X = 215, Y = 245 },
                    new Point { X = 200, Y = 260 },
                    new Point { X = 200, Y = 330 },
                }
            });
            ret.Add(new TemplateElement
            {
                Name = "spike3",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 230, Y = 330 },
                    new Point { X = 230, Y = 230 },
                    new Point { X = 240, Y = 220 },
                    new Point { X = 250, Y = 230 },
                    new Point { X = 250, Y = 330 },
                }
            });
            ret.Add(new TemplateElement
            {
                Name = "spike4",
                ElementType = ElementType.Polygon,
                Points = new List<Point>
                {
                    new Point { X = 265, Y = 330 },
                    new Point { X = 265, Y = 245 },
                    new Point { X = 280, Y = 260 },
                    new Point { X = 280, Y = 330 }
                }
            });
            ret.Add(new TemplateElement
            {
                Name = "spike5",
                ElementType = ElementType.Polygon,

                Points = new List<Point>
                {
                    new Point { X = 295, Y = 330 },
                    new Point { X = 295, Y = 275 },
                    new Point { X = 315, Y = 295 },
                    new Point { X = 315, Y = 330 }
                }
            });

            return ret;
        }

        /// <summary>
        /// Frames the bottom block from (120, 2100) to (1600, 2300) and splits it at x 860. The
        /// left column holds the notice text; the right column holds the accept and reject tick
        /// boxes, the signature line and the date line.
        /// </summary>
        private List<TemplateElement> BuildImportantNoticeBox()
        {
            var ret = new List<TemplateElement>();

            // The third argument, 2, matches the Width used for the loose lines in this class.
            var rect = new BorderRectangle(new Point(120, 2100), new Point(1600, 2300), 2);
            DrawBorderAroundSection(rect, ref ret, "importantNoticeBox");


            // The divider spans the frame's full height, 2100 to 2300, so it meets both the top
            // and bottom border.
            ret.Add(new TemplateElement
            {
                Name = "line6V",
                ElementType = ElementType.Line,
                StartingPositionX = 860,
                StartingPositionY = 2100,
                EndingPositionX = 860,
                EndingPositionY = 2300,
                Width = 2
            });

            ret.AddRange(BuildImportantNoticeLeftSide());
            ret.AddRange(BuildImportantNoticeRightSide());

            return ret;
        }

        /// <summary>
        /// Everything here starts at x 870 or later, 10 to the right of the divider at 860.
        /// </summary>
        private List<TemplateElement> BuildImportantNoticeRightSide()
        {
            var ret = new List<TemplateElement>();

            // The right-column heading sits at Y 2130, the same height as the left column's
            // heading, so both columns start level.
            ret.Add(new TemplateElement
            {
                Name = "litAfterChecking",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "After checking all the items, this shipment is:", TextType = TextType.StaticText } },
                StartingPositionX = 870,
                StartingPositionY = 2130,
                Font = TemplateFontType.Arial_18_Bold
            });

            // A 30 by 30 tick box from (870, 2135) to (900, 2165). Its caption starts 20 to the
            // right of the box at x 920, with its Y of 2160 falling inside the box's 2135 to 2165
            // span.
            var rect = new BorderRectangle(new Point(870, 2135), new Point(900, 2165), 2);
            DrawBorderAroundSection(rect, ref ret, "acceptableBox");
            ret.Add(new TemplateElement
            {
                Name = "litAcceptable",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ACCEPTABLE", TextType = TextType.StaticText } },
                StartingPositionX = 920,
                StartingPositionY = 2160,
                Font = TemplateFontType.Arial_18_Bold
            });

            // Reuses rect for a second tick box of the same size, placed 230 further right. It is
            // drawn under its own name, notAcceptableBox.
            rect = new BorderRectangle(new Point(1100, 2135), new Point(1130, 2165), 2);
            DrawBorderAroundSection(rect, ref ret, "notAcceptableBox");
            ret.Add(new TemplateElement
            {
                Name = "litNotAcceptable",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "NOT ACCEPTABLE", TextType = TextType.StaticText } },
                StartingPositionX = 1150,
                StartingPositionY = 2160,
                Font = TemplateFontType.Arial_18_Bold
            });

            // The 'Checked By:' caption starts the next line of the right column at 2220, 55 below
            // the tick boxes' bottom edge at 2165.
            ret.Add(new TemplateElement
            {
                Name = "litCheckedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Checked By:", TextType = TextType.StaticText } },
                StartingPositionX = 870,
                StartingPositionY = 2220,
                Font = TemplateFontType.Arial_18_Bold
            });

            // The signature line runs from x 1000 to 1500 at the same Y as the 'Checked By:'
            // caption. The small caption at 2240 below it says what goes on the line.
            ret.Add(new TemplateElement
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 1000,
                StartingPositionY = 2220,
                EndingPositionX = 1500,
                EndingPositionY = 2220,
                Width = 2
            });

            ret.Add(new TemplateElement
            {
                Name = "litNameInBlockCapitals",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "(name in block capitals + signature)", TextType = TextType.StaticText } },
                StartingPositionX = 1000,
                StartingPositionY = 2240,
                Font = TemplateFontType.Arial_5_Regular
            });

            // Depot/Gateway and Date share one line at Y 2280, 20 above the frame's bottom edge at
            // 2300.
            ret.Add(new TemplateElement
            {
                Name = "litDepotGateway",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Depot/Gateway:", TextType = TextType.StaticText } },
                StartingPositionX = 870,
                StartingPositionY = 2280,
                Font = TemplateFontType.Arial_18_Bold
            });

            // The origin depot value sits at Y 2275, 5 above the line drawn at 2280, and starts 30
            // to the right of that line's left end at 1020. The same ORIGINDEPOTALPHACODE key is
            // also used in the consignment information box.
            ret.Add(new TemplateElement
            {
                Name = "varOriginDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ORIGINDEPOTALPHACODE", TextType = TextType.VariableText } },
                StartingPositionX = 1050,
                StartingPositionY = 2275,
                Font = TemplateFontType.Arial_10_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 1020,
                StartingPositionY = 2280,
                EndingPositionX = 1200,
                EndingPositionY = 2280,
                Width = 2
            });

            ret.Add(new TemplateElement
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Date:", TextType = TextType.StaticText } },
                StartingPositionX = 1250,
                StartingPositionY = 2280,
                Font = TemplateFontType.Arial_18_Bold
            });

            // The date line runs from 1320 to 1500, ending at the same x as the signature line
            // above it. The PrintDate value is set 5 above this line, in the same way as the depot
            // value.
            ret.Add(new TemplateElement
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 1320,
                StartingPositionY = 2280,
                EndingPositionX = 1500,
                EndingPositionY = 2280,
                Width = 2
            });

            ret.Add(new TemplateElement
            {
                Name = "PrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "PrintDate", TextType = TextType.ExtendedText } },
                StartingPositionX = 1350,
                StartingPositionY = 2275,
                Font = TemplateFontType.Arial_10_Bold
            });

            return ret;
        }

        private List<TemplateElement> BuildImportantNoticeLeftSide()
        {
            var ret = new List<TemplateElement>();

            ret.Add(new TemplateElement
            {
                Name = "litImportantNotice",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Important Notice:", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2130,
                Font = TemplateFontType.Arial_18_Bold
            });
            // Every line of the paragraph uses the element name litImportantNoticeLines; the lines
            // differ only in text and Y.
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "This ACS is applicable for air transport only.  You must be trained and certified ", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2160,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "to complete this form.", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2175,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "If any of the above questions is answered with ‘NO’, the shipment is not acceptable for", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2205,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "transport & MUST be returned to the shipper along with a copy of this form.  Another", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2220,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "copy of this form should be kept on file.", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2235,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "If the shipment is acceptable for transport, keep the white copy together with a copy of the", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2265,
                Font = TemplateFontType.Arial_5_Regular
            });
            ret.Add(new TemplateElement
            {
                Name = "litImportantNoticeLines",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Consignment note on file at origin depot & attach the yellow copy to the package. ", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2280,
                Font = TemplateFontType.Arial_5_Regular
            });

            return ret;
        }

        /// <summary>
        /// Frames an area from (120, 1890) to (1600, 2040) that holds only a caption in its
        /// top-left corner, leaving the rest blank. The all-capitals warning is placed outside the
        /// frame at 2080, between this box and the notice box that starts at 2100.
        /// </summary>
        private List<TemplateElement> BuildCommentsBox()
        {
            var ret = new List<TemplateElement>();

            var rect = new BorderRectangle(new Point(120, 1890), new Point(1600, 2040), 2);
            DrawBorderAroundSection(rect, ref ret, "CcmmentsBox");

            ret.Add(new TemplateElement
            {
                Name = "litComments",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Comments:", TextType = TextType.StaticText } },
                StartingPositionX = 140,
                StartingPositionY = 1920,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litIfAnyBoxCheckedNo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "IF ANY BOX IS CHECKED “NO”, DO NOT ACCEPT THE SHIPMENT AND GIVE A DUPLICATE COPY OF THIS COMPLETED FORM TO THE SHIPPER.", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 2080,
                Font = TemplateFontType.Arial_18_Bold
            });

            return ret;
        }

        /// <summary>
        /// Section titles use 12-point bold at x 130, the same left edge as the other headings.
        /// They get no box and no offset of their own, because their Y values are already absolute.
        /// </summary>
        private List<TemplateElement> BuildSubheaders()
        {
            var ret = new List<TemplateElement>();

            ret.Add(new TemplateElement
            {
                Name = "litQuantity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "QUANTITY", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 1450,
                Font = TemplateFontType.Arial_12_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litOverpacks",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "OVERPACKS", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 1600,
                Font = TemplateFontType.Arial_12_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litStateAndOperatorVariations",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "State and Operator Variations", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 1800,
                Font = TemplateFontType.Arial_12_Bold
            });
            return ret;
        }

        /// <summary>
        /// Builds the heading and lead-in text for rows 10 to 13. It also adds a note placed after
        /// row 13 (1325 to 1370), indented to x 170 to line up with the row numbers.
        /// </summary>
        private List<TemplateElement> BuildOnTheConsignmentNote()
        {
            var ret = new List<TemplateElement>();

            ret.Add(new TemplateElement
            {
                Name = "litOnTheConsignmentNote",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ON THE CONSIGNMENT NOTE", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 1140,
                Font = TemplateFontType.Arial_12_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litOnTheConsignmentNoteSubheading",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "The Consignment Note contains the following information in the description box:", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 1170,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litOnTheConsignmentNoteNote",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Note: The Package Instruction “954” is optional.", TextType = TextType.StaticText } },
                StartingPositionX = 170,
                StartingPositionY = 1390,
                Font = TemplateFontType.Arial_18_Bold
            });

            return ret;
        }

        /// <summary>
        /// Builds the heading and sub-heading above rows 2 to 9; the sub-heading at 680 leaves a
        /// gap of 20 before row 2 at 700.
        /// </summary>
        private List<TemplateElement> BuildOnThePackage()
        {
            var ret = new List<TemplateElement>();

            ret.Add(new TemplateElement
            {
                Name = "litOnThePackage",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ON THE PACKAGE", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 650,
                Font = TemplateFontType.Arial_12_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litOnThePackageSubheading",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "(Markings and labels correspond to shipper’s declaration and must be durably affixed)", TextType = TextType.StaticText } },
                StartingPositionX = 130,
                StartingPositionY = 680,
                Font = TemplateFontType.Arial_18_Bold
            });

            return ret;
        }

        /// <summary>
        /// Builds a one-row table from (120, 450) to (1600, 550). Vertical lines at x 500, 750 and
        /// 1000 split it into four cells: consignment number, origin depot, destination depot and
        /// shipper. Captions sit at Y 490 and values lower down, mostly at Y 540.
        /// </summary>
        private List<TemplateElement> BuildConsignmentInformationBox()
        {
            var ret = new List<TemplateElement>();

            var rect = new BorderRectangle(new Point(120, 450), new Point(1600, 550), 2);
            DrawBorderAroundSection(rect, ref ret, "netConsignmentInformationBox");

            // Each divider spans the box's full height, 450 to 550.
            ret.Add(new TemplateElement
            {
                Name = "line1v",
                ElementType = ElementType.Line,
                StartingPositionX = 500,
                StartingPositionY = 450,
                EndingPositionX = 500,
                EndingPositionY = 550,
                Width = 2
            });

            ret.Add(new TemplateElement
            {
                Name = "line2V",
                ElementType = ElementType.Line,
                StartingPositionX = 750,
                StartingPositionY = 450,
                EndingPositionX = 750,
                EndingPositionY = 550,
                Width = 2
            });

            ret.Add(new TemplateElement
            {
                Name = "line3V",
                ElementType = ElementType.Line,
                StartingPositionX = 1000,
                StartingPositionY = 450,
                EndingPositionX = 1000,
                EndingPositionY = 550,
                Width = 2
            });

            // Each caption starts 20 to the right of the border or divider on its left: 140, 520,
            // 770 and 1020.
            ret.Add(new TemplateElement
            {
                Name = "litConsignmentNoteNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Consignment Note Number:", TextType = TextType.StaticText } },
                StartingPositionX = 140,
                StartingPositionY = 490,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litOriginDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Origin Depot:", TextType = TextType.StaticText } },
                StartingPositionX = 520,
                StartingPositionY = 490,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litDestinationDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Destination Depot:", TextType = TextType.StaticText } },
                StartingPositionX = 770,
                StartingPositionY = 490,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litShipper",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Shipper:", TextType = TextType.StaticText } },
                StartingPositionX = 1020,
                StartingPositionY = 490,
                Font = TemplateFontType.Arial_18_Bold
            });

            // Value fields are tagged VariableText and hold a key such as CONNUMBER rather than
            // printable wording, unlike the StaticText captions.
            ret.Add(new TemplateElement
            {
                Name = "varConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "CONNUMBER", TextType = TextType.VariableText } },
                StartingPositionX = 140,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_10_Bold
            });

            // This is the same origin depot key used again in the notice box's right column.
            ret.Add(new TemplateElement
            {
                Name = "varOriginDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ORIGINDEPOTALPHACODE", TextType = TextType.VariableText } },
                StartingPositionX = 520,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_10_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "varDestinationDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "DESTINATIONDEPOTALPHACODE", TextType = TextType.VariableText } },
                StartingPositionX = 770,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_10_Bold
            });

            // The shipper cell is the widest (1000 to 1600) and takes two smaller Arial 7 lines.
            // They start at x 1120 to clear the 'Shipper:' caption that begins at 1020, and the
            // name line sits at Y 500, close to the caption's 490.
            ret.Add(new TemplateElement
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "SENDER.COMPANYNAME", TextType = TextType.VariableText } },
                StartingPositionX = 1120,
                StartingPositionY = 500,
                Font = TemplateFontType.Arial_7_Bold
            });

            // A single element with five values in order: the country key, a ' - ' separator, the
            // postcode key, four spaces and the city key, mixing VariableText and StaticText
            // parts.
            ret.Add(new TemplateElement
            {
                Name = "varSenderCountryZipCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>
                {
                    new TemplateTextValue { Value = "SENDER.COUNTRY", TextType = TextType.VariableText },
                    new TemplateTextValue { Value = " - ", TextType = TextType.StaticText },
                    new TemplateTextValue { Value = "SENDER.POSTCODE", TextType = TextType.VariableText },
                    new TemplateTextValue { Value = "    ", TextType = TextType.StaticText },
                    new TemplateTextValue { Value = "SENDER.CITY", TextType = TextType.VariableText }
                },
                StartingPositionX = 1120,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_7_Bold
            });

            return ret;
        }

        /// <summary>
        /// Frames a box from (1000, 270) to (1600, 420) at the top right, just below the lettered
        /// circles, which end at y 260. The caption sits near the top and a 'KG' label at (1520,
        /// 390) in the bottom-right corner, leaving the middle of the box blank.
        /// </summary>
        private List<TemplateElement> BuildNetQuantityBox()
        {
            var ret = new List<TemplateElement>();

            var rect = new BorderRectangle(new Point(1000, 270), new Point(1600, 420), 2);
            DrawBorderAroundSection(rect, ref ret, "netQuantityBox");

            ret.Add(new TemplateElement
            {
                Name = "litNetQuantity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Net quantity of Dry Ice in this shipment: (non mandatory field)", TextType = TextType.StaticText } },
                StartingPositionX = 1020,
                StartingPositionY = 305,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litKGUpper",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "KG", TextType = TextType.StaticText } },
                StartingPositionX = 1520,
                StartingPositionY = 390,
                Font = TemplateFontType.Arial_8_Bold
            });

            return ret;
        }

        /// <summary>
        /// Places the title and subtitle at x 120, the left edge of the framed boxes, at Y 170 and
        /// 210.
        /// </summary>
        private List<TemplateElement> BuildHeader()
        {
            var ret = new List<TemplateElement>();

            ret.Add(new TemplateElement
            {
                Name = "litACSDryIce",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "ACS Dry Ice", TextType = TextType.StaticText } },
                StartingPositionX = 120,
                StartingPositionY = 170,
                Font = TemplateFontType.Arial_18_Bold
            });

            ret.Add(new TemplateElement
            {
                Name = "litDGChecksheet",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Dangerous Goods Acceptance Check Sheet for all shipments packed in Dry Ice (Carbon Dioxide, solid)", TextType = TextType.StaticText } },
                StartingPositionX = 120,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_12_Bold
            });

            return ret;
        }

        /// <summary>
        /// Draws three 110 by 110 ellipses starting at x 1250, 1357 and 1462, so neighbours overlap
        /// by 3 and 5. Each holds a single Arial 35 letter placed 20 to 25 right of its ellipse's
        /// left edge and 1 below its top.
        /// </summary>
        private List<TemplateElement> BuildPELVAVIOLogo()
        {
            var ret = new List<TemplateElement>();
            ret.Add(new TemplateElement
            {
                Name = "ellT1",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1250,
                StartingPositionY = 150,
                Width = 110,
                Height = 110
            });
            ret.Add(new TemplateElement
            {
                Name = "litT1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "T", TextType = TextType.StaticText } },
                StartingPositionX = 1275,
                StartingPositionY = 151,
                Font = TemplateFontType.Arial_35_Bold
            });
            ret.Add(new TemplateElement
            {
                Name = "ellT2",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1357,
                StartingPositionY = 150,
                Width = 110,
                Height = 110
            });
            ret.Add(new TemplateElement
            {
                Name = "litT2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "N", TextType = TextType.StaticText } },
                StartingPositionX = 1377,
                StartingPositionY = 151,
                Font = TemplateFontType.Arial_35_Bold
            });
            ret.Add(new TemplateElement
            {
                Name = "ellT3",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1462,
                StartingPositionY = 150,
                Width = 110,
                Height = 110
            });
            ret.Add(new TemplateElement
            {
                Name = "litT3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "T", TextType = TextType.StaticText } },
                StartingPositionX = 1487,
                StartingPositionY = 151,
                Font = TemplateFontType.Arial_35_Bold
            });

            return ret;
        }


        /// <summary>
        /// Builds one numbered question row in local coordinates, Y 0 to 45, then shifts all of its
        /// elements down by offset. The row has a Y/N answer box from x 1300 to 1450 divided at
        /// 1375, the row number at x 170 and up to two text lines at x 200. index sets both the
        /// printed number and the suffix on each element name, so names differ from row to row.
        /// </summary>
        private List<TemplateElement> BuildYesNoSection(int index, List<string> lines, int offset, bool isNotApplicable = false, bool strikeThroughY = false)
        {
            var ret = new List<TemplateElement>();

            // The default box is 150 wide by 45 high, split into two 75-wide cells for Y and N.
            var rect = new BorderRectangle(new Point(1300, 0), new Point(1450, 45), 2);

            if (isNotApplicable)
            {
                // With N/A, the box gains a third 75-wide cell from 1450 to 1525, separated by the
                // line5V divider added below.
                rect = new BorderRectangle(new Point(1300, 0), new Point(1525, 45), 2);
            }

            //add border
            DrawBorderAroundSection(rect, ref ret, "yesNoBox_" + index.ToString());

            //Add v line
            ret.Add(new TemplateElement
            {
                Name = "line4V_" + index.ToString(),
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 0,
                EndingPositionX = 1375,
                EndingPositionY = 45,
                Width = 2
            });

            //Add Yes
            ret.Add(new TemplateElement
            {
                Name = "Y_" + index.ToString(),
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "Y", TextType = TextType.StaticText } },
                StartingPositionX = 1325,
                StartingPositionY = 38,
                Font = TemplateFontType.Arial_7_Bold
            });

            //Add No
            ret.Add(new TemplateElement
            {
                Name = "N_" + index.ToString(),
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "N", TextType = TextType.StaticText } },
                StartingPositionX = 1400,
                StartingPositionY = 38,
                Font = TemplateFontType.Arial_7_Bold
            });

            //add strike through
            ret.Add(new TemplateElement
            {
                Name = "lineStrikeThroughN_" + index.ToString(),
                ElementType = ElementType.Line,
                StartingPositionX = 1390,
                StartingPositionY = 22,
                EndingPositionX = 1430,
                EndingPositionY = 22,
                Width = 2
            });
            // The N strike-through above is added for every row, but the Y one only when
            // strikeThroughY is true. Both lines sit at local Y 22, about half the box height, and
            // each starts 10 left of its letter's X and runs 40 wide.
            if (strikeThroughY)
            {
                ret.Add(new TemplateElement
                {
                    Name = "lineStrikeThroughY_" + index.ToString(),
                    ElementType = ElementType.Line,
                    StartingPositionX = 1315,
                    StartingPositionY = 22,
                    EndingPositionX = 1355,
                    EndingPositionY = 22,
                    Width = 2
                });
            }

            //add extra box on case on N/A
            if (isNotApplicable)
            {
                //Add v line
                ret.Add(new TemplateElement
                {
                    Name = "line5V_" + index.ToString(),
                    ElementType = ElementType.Line,
                    StartingPositionX = 1450,
                    StartingPositionY = 0,
                    EndingPositionX = 1450,
                    EndingPositionY = 45,
                    Width = 2
                });

                //add NA text
                ret.Add(new TemplateElement
                {
                    Name = "NA_" + index.ToString(),
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue> { new TemplateTextValue { Value = "N/A", TextType = TextType.StaticText } },
                    StartingPositionX = 1460,
                    StartingPositionY = 38,
                    Font = TemplateFontType.Arial_7_Bold
                });

            }

            //Add index text
            ret.Add(new TemplateElement
            {
                Name = "litIndex_" + index.ToString(),
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> { new TemplateTextValue { Value = index + ".", TextType = TextType.StaticText } },
                StartingPositionX = 170,
                StartingPositionY = 20,
                Font = TemplateFontType.Arial_18_Bold
            });

            // A null or empty list gives a row with only the box and the number. A blank first
            // line is skipped while a second line is still added, and any lines after the second
            // are ignored.
            if (lines != null && lines.Count > 0)
            {
                if (!String.IsNullOrWhiteSpace(lines[0]))
                {
                    ret.Add(new TemplateElement
                    {
                        Name = "litMessage_" + index.ToString(),
                        ElementType = ElementType.Text,
                        Values = new List<TemplateTextValue> { new TemplateTextValue { Value = lines[0], TextType = TextType.StaticText } },
                        StartingPositionX = 200,
                        StartingPositionY = 20,
                        Font = TemplateFontType.Arial_18_Bold
                    });
                }

                // The second line goes 20 lower, at local Y 40, which is why callers leave 55
                // rather than 45 between a two-line row and the next row.
                if (lines.Count > 1 && !String.IsNullOrWhiteSpace(lines[1]))
                {
                    ret.Add(new TemplateElement
                    {
                        Name = "litMessage_" + index.ToString(),
                        ElementType = ElementType.Text,
                        Values = new List<TemplateTextValue> { new TemplateTextValue { Value = lines[1], TextType = TextType.StaticText } },
                        StartingPositionX = 200,
                        StartingPositionY = 40,
                        Font = TemplateFontType.Arial_18_Bold
                    });
                }
            }

            //need to modify all elements in this section with an offset
            ModifyElements(ref ret, offset);

            return ret;
        }

        /// <summary>
        /// Shifts each element down by startingPositionY, changing the elements in place. It moves
        /// StartingPositionY always, EndingPositionY only when EndingPositionYSpecified is set, and
        /// the Rectangle's StartingPositionY when there is one. A null or empty list, or an offset
        /// of 0 or less, changes nothing. For example, with offset 570 the Y text at 38 moves to
        /// 608, and the line4V divider moves from 0–45 to 570–615.
        /// </summary>
        private void ModifyElements(ref List<TemplateElement> elements, int startingPositionY)
        {
            if (elements != null && elements.Count > 0)
            {
                foreach (var e in elements)
                {
                    if (startingPositionY > 0)
                    {
                        e.StartingPositionY = e.StartingPositionY + startingPositionY;
                        // An element whose ending Y is not flagged as specified keeps that value
                        // unshifted.
                        if (e.EndingPositionYSpecified)
                        {
                            e.EndingPositionY = e.EndingPositionY + startingPositionY;
                        }
                        // Only the rectangle's starting Y is moved by this method.
                        if (e.Rectangle != null)
                        {
                            e.Rectangle.StartingPositionY = e.Rectangle.StartingPositionY + startingPositionY;
                        }
                    }
                }
            }
        }
    }
}
