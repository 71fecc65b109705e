/*
 * Builds the seed layout for the end-of-day summary manifest print template by filling a
 * caller-supplied PrintTemplate with page settings, a header and a footer that appear on all
 * pages, and two body regions. BuildSummaryManifestTemplateSeed sets the inherited page metrics
 * first, then calls the header, footer and region builders. Each builder returns a new list of
 * TemplateElement objects placed at fixed pixel coordinates. Text elements combine literal text
 * with named keys marked as variable or extended text. The builders read _PageWidth and
 * _PageHeight, so those fields must be set before any of them runs.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Print.Utilities;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// This is the seed data for Summary Manifest template.
    /// </summary>    
    internal class SummaryManifestTemplateSeed : TemplateBase
    {
        #region Constructor
        /// <summary>
        /// Fills the passed template in place: every assignment goes through pt's members, so the
        /// ref is never used to swap in a new instance. pt must be non-null, and its DocumentTypes
        /// must already exist, because members are set on it directly. Header, Footer and Regions
        /// are rebuilt on every call and replace whatever the template held before.
        /// </summary>
        internal void BuildSummaryManifestTemplateSeed(ref PrintTemplate pt)
        {
            // These must be set before any Build method runs, because the builders read _PageWidth
            // and _PageHeight for line ends, widths and footer offsets. At 203 DPI, 1680 / 203 ≈
            // 8.28 and 2376 / 203 ≈ 11.70 inches. The 1680:2376 ratio (about 0.707) matches the
            // 210:297 Dimensions set below.
            _PageWidth = 1680;
            _PageHeight = 2376;

            _VerticalSpacing = 5;
            _DPI = 203;
            _MarginSize = 30;						// the inter-page margin in px
            // _YPosition starts at 0 here, but BuildHeaderSender, reached through BuildHeader
            // below, sets it to 120. After this method returns, the field holds 120.
            _YPosition = 0;

            pt.Name = "SummaryManifest";
            pt.Description = "Summary Manifest for End of Day Processing";

            // The template is marked as a base template, and both its own and its base document
            // type are the summary manifest.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.SUMMARYMANIFEST;
            pt.DocumentTypes.BaseDocumentType = DocumentType.SUMMARYMANIFEST;
            pt.Dimensions = new Dimensions { Width = 210, Height = 297 };
            pt.PageOrientation = PageOrientationType.Landscape;
            pt.PrintDirection = PrintDirectionType.None;
            // Header and footer each hold a fresh element list built from fixed coordinates, so
            // rebuilding one does not affect the other.
            pt.Header = BuildHeader();
            pt.Footer = BuildFooter();

            // The repetitive shipment-row region is added before the totals region, so in list
            // order the per-consignment rows come ahead of the grand totals and signature block.
            pt.Regions = new List<Region>();
            pt.Regions.Add(BuildShipmentSummaryRegion());
            pt.Regions.Add(BuildTotalsAndSignatureRegion());
        }
        #endregion

        /// <summary>
        /// Combines the totals block and the signature block into one page-wide Totals region, 350
        /// px tall. Totals elements lie between Y 0 and 100, and the signature lines sit at Y 220
        /// and 320, which leaves 30 px below the last line. Y values here start at 0, whereas the
        /// footer places its elements with offsets such as _PageHeight - 104.
        /// </summary>
        private Region BuildTotalsAndSignatureRegion()
        {
            Region r = new Region() { RegionType = RegionType.Totals, Width = this._PageWidth, Height = 350, Name = "TotalsAndSignature" };
            r.Elements = new List<TemplateElement>();
            r.Elements.AddRange(BuildTotals());
            r.Elements.AddRange(BuildSignature());

            return r;
        }

        #region Totals
        /// <summary>
        /// Returns the grand-totals band: a rule at Y 0, a label at Y 45, three totals at Y 80 and
        /// a closing rule at Y 100. The totals sit at X 30, 180 and 275, the same X as the
        /// consignment number, piece count and weight in the shipment row and in the header table.
        /// That keeps each total under its column.
        /// </summary>
        private List<TemplateElement> BuildTotals()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            // Both rules in this band run from X 20 to _PageWidth - 20, which is 20 to 1660 at the
            // current width. They have the same span as the header and footer rules and a width of
            // 8.
            list.Add(new TemplateElement()
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 0,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 0,
                Width = 8
            });
            list.Add(new TemplateElement()
            {
                Name = "litGrandTotals",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Grand Totals:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 45,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The three totals are named by ExtendedText keys, whereas their per-row counterparts
            // in BuildShipmentSummary use the VariableText keys CONNUMBER, TOTALITEMS and
            // TOTALWEIGHT.
            list.Add(new TemplateElement()
            {
                Name = "extTotalConsignmentCount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "TotalConsignmentCount",  TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 80,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "extTotalPackageCount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "TotalPackageCount",  TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 180,
                StartingPositionY = 80,
                Font = TemplateFontType.Arial_8_Regular
            }); 
            list.Add(new TemplateElement()
            {
                Name = "extTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "TotalWeight",  TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 275,
                StartingPositionY = 80,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The closing rule at Y 100 sits 20 px below the totals text at Y 80, mirroring the 45
            // px gap between the opening rule and the label.
            list.Add(new TemplateElement()
            {
                Name = "line4H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 100,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 100,
                Width = 8
            });
            return list;
        }
        #endregion

        #region Signature
        /// <summary>
        /// Lays out two signature lines, each with a date field to its right. The sender's
        /// signature and date sit at Y 220, and the receipt line with its date and time at Y 320.
        /// All four elements are static text whose underscores form the blanks. The date fields sit
        /// at X 1150, the X of the postal code column.
        /// </summary>
        private List<TemplateElement> BuildSignature()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            list.Add(new TemplateElement()
            {
                Name = "litSenderSignature",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Sender's Signature _______________________________________________________",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_8_Regular
            });
            // litDate and litReceivedBy also name elements in the header. Names repeat only across
            // separate containers, never within one element list.
            list.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Date ____/____/____",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1150,
                StartingPositionY = 220,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litReceivedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Received by PELVAVIO _________________________________________________________",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litPickupDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Date ____/____/____ Time ___:___ hrs",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1150,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_8_Regular
            });
            return list;
        }
        #endregion

        #region ShipmentSummary
        /// <summary>
        /// Builds the single Repetitive region that carries one consignment's line. It is 30 px
        /// tall and page-wide, and its elements sit at Y 25, near the bottom of that 30 px band.
        /// </summary>
        private Region BuildShipmentSummaryRegion()
        {
            Region r = new Region() { RegionType = RegionType.Repetitive, Width = this._PageWidth, Height = 30, Name = "ShipmentSummary" };
            r.Elements = new List<TemplateElement>();
            r.Elements.AddRange(BuildShipmentSummary());

            return r;
        }

        /// <summary>
        /// Returns nine VariableText fields, one for each header column. Their X positions (30,
        /// 180, 275, 370, 560, 870, 1150, 1325, 1475) exactly repeat the X of the matching label in
        /// BuildHeaderTable. Moving a column means changing it in both places, and for the first
        /// three columns in BuildTotals as well.
        /// </summary>
        private List<TemplateElement> BuildShipmentSummary()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            list.Add(new TemplateElement()
            {
                Name = "varConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "CONNUMBER",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "varNumberOfPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "TOTALITEMS",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 180,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "varTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "TOTALWEIGHT",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 275,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular
            });
            // MaxLength is set only on the reference and the four receiver fields. The reference
            // allows 20 with 190 px before the receiver column at 560. The receiver name allows 28
            // with 310 px before the city column at 870.
            list.Add(new TemplateElement()
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "CONREF",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 370,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 20
            });
            // Receiver fields read dotted RECEIVER keys, while the sender block in the header
            // reads COLLECTION keys for the same kinds of data.
            list.Add(new TemplateElement()
            {
                Name = "varReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "RECEIVER.COMPANYNAME", TextType = TextType.VariableText } }
                },
                StartingPositionX = 560,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 28
            });
            list.Add(new TemplateElement()
            {
                Name = "varReceiverCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "RECEIVER.CITY",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 870,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 27
            });
            list.Add(new TemplateElement()
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "RECEIVER.POSTCODE",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 1150,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });
            list.Add(new TemplateElement()
            {
                Name = "varReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "RECEIVER.COUNTRY",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 1325,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });
            // Service is the last column at X 1475, leaving 185 px before the rules end at
            // _PageWidth - 20. It has no MaxLength.
            list.Add(new TemplateElement()
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "SERVICE",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 1475,
                StartingPositionY = 25,
                Font = TemplateFontType.Arial_8_Regular
            });

            return list;
        }
        #endregion

        #region Footer
        /// <summary>
        /// Footer shown on all pages, page-wide and 200 px tall. Its elements use offsets from
        /// _PageHeight rather than from 0, spanning _PageHeight - 187 to _PageHeight - 45, which is
        /// 2189 to 2331 at the current height of 2376.
        /// </summary>
        private HeaderFooter BuildFooter()
        {
            HeaderFooter f = new HeaderFooter() { HeaderFooterType = HeaderFooterType.AllPages, Width = this._PageWidth, Height = 200 };
            f.Elements = new List<TemplateElement>();
            f.Elements.AddRange(BuildFooterBottom());
            return f;
        }
        private List<TemplateElement> BuildFooterBottom()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            // At the current height the border corners are (25, 2189) and (40, 2204), a 15 × 15 px
            // square drawn with width 3 just left of the litLoadedBy text at X 50. The list is
            // handed over by reference before any text is added, so anything
            // DrawBorderAroundSection adds comes first in element order, with lineFooterBox passed
            // as the name.
            var border = new BorderRectangle(new Point(25, _PageHeight - 187), new Point(40, _PageHeight - 172), 3);
            DrawBorderAroundSection(border, ref list, "lineFooterBox");

            #region Footer Row 1
            // The text starts 5 px below the square's top edge (_PageHeight - 167 against
            // _PageHeight - 172 for the lower corner, _PageHeight - 187 for the upper).
            list.Add(new TemplateElement()
            {
                Name = "litLoadedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "The consignments(s) has been loaded by PELVAVIO or a designated agent of PELVAVIO and a check of the number and condition of the consignment(s) has been undertaken by PELVAVIO.",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 50,
                StartingPositionY = _PageHeight - 167,
                Font = TemplateFontType.Arial_8_Regular
            });
            // Print date, print time and their labels share Y = _PageHeight - 108, 4 px above the
            // line2H rule at _PageHeight - 104. Labels and values alternate along the row at X
            // 1000, 1150, 1350 and 1495.
            list.Add(new TemplateElement()
            {
                Name = "litPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Print Date:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1000,
                StartingPositionY = _PageHeight - 108,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The printed date comes from the SHIPMENTDATE key with the same yyyy/MM/dd format as
            // the header's date. The time beside it comes from the PrintTime extended key instead.
            list.Add(new TemplateElement()
            {
                Name = "varPrintDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "SHIPMENTDATE",  TextType = TextType.VariableText, DateStringFormat = "yyyy/MM/dd" } }
                },
                StartingPositionX = 1150,
                StartingPositionY = _PageHeight - 108,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Print Time:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1350,
                StartingPositionY = _PageHeight - 108,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "varPrintTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "PrintTime",  TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 1495,
                StartingPositionY = _PageHeight - 108,
                Font = TemplateFontType.Arial_8_Regular
            });
            // This 8-wide rule separates the print date and time row from the liability notice
            // below it.
            list.Add(new TemplateElement()
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = _PageHeight - 104,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = _PageHeight - 104,
                Width = 8
            });
            #endregion

            #region Liabilty Rows
            // The liability notice is split mid-sentence across two static elements 30 px apart,
            // in the smaller Arial_7_Regular font. Rewording it means rebalancing the text between
            // litLiability1 and litLiability2 by hand, because nothing in this class wraps it.
            list.Add(new TemplateElement()
            {
                Name = "litLiability1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS APPLICABLE. THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA THE PELVAVIO",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = _PageHeight - 75,
                Font = TemplateFontType.Arial_7_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litLiability2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "HELP, ARE ACCEPTABLE AND GOVERN THIS CONTRACT. IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = _PageHeight - 45,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion

            #region toolbox
            // The two extended keys ToolboxInfo and LMFInfo share one element in the smallest
            // font. Unlike the rest of the footer, its Y of 2380 is a literal rather than an
            // offset from _PageHeight, so changing the page height does not move it.
            list.Add(new TemplateElement()
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "ToolboxInfo",  TextType = TextType.ExtendedText  } },
                    { new TemplateTextValue() { Value = "LMFInfo",  TextType = TextType.ExtendedText  } }

                },
                StartingPositionX = 30,
                StartingPositionY = 2380,
                Font = TemplateFontType.Arial_6_Regular
            });
            #endregion

            return list;
        }
        #endregion

        #region Headers
        /// <summary>
        /// Assembles the all-pages header, 400 px tall, from four builders in a fixed order: title,
        /// sender block, right-side page number and date, then the column table. Each builder uses
        /// fixed coordinates, so none depends on what an earlier one placed. The table labels reach
        /// Y 380, inside the 400 px height.
        /// </summary>
        private HeaderFooter BuildHeader()
        {
            HeaderFooter h = new HeaderFooter() { HeaderFooterType = HeaderFooterType.AllPages, Width = this._PageWidth, Height = 400 };
            h.Elements = new List<TemplateElement>();
            h.Elements.AddRange(BuildHeaderTitle());
            h.Elements.AddRange(BuildHeaderSender());
            h.Elements.AddRange(BuildHeaderRightSide());
            h.Elements.AddRange(BuildHeaderTable());

            return h;
        }

        /// <summary>
        /// Draws a rule at Y 300 and two rows of column labels below it. Row 1 at Y 350 holds only
        /// the upper words of the two-line headings, 'No. of' over 'Pieces' and 'Weight' over
        /// '(kg)', sharing X 180 and 275 with their row 2 partners at Y 380.
        /// </summary>
        private List<TemplateElement> BuildHeaderTable()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            // At width 6, this rule is thinner than the 8-wide rules in the footer and totals
            // band. It lies 10 px below the sender's second address line and the date, both at Y
            // 290.
            list.Add(new TemplateElement()
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 300,
                EndingPositionX = _PageWidth - 20,
                EndingPositionY = 300,
                Width = 6
            });

            #region Row1
            list.Add(new TemplateElement()
            {
                Name = "litNumberOf",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "No. of",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 180,
                StartingPositionY = 350,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Weight",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 275,
                StartingPositionY = 350,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            #region Row2
            // The row 2 X values define the columns that BuildShipmentSummary and BuildTotals
            // repeat, so a label moved here leaves its data misaligned unless those builders
            // change too.
            list.Add(new TemplateElement()
            {
                Name = "litConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Con Nr",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Pieces",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 180,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litKilograms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "(kg)",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 275,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Shipper Ref.",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 370,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litReceivedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Receiver",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 560,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litReceiverCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "City",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 870,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Postal Code",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1150,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litDest",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Destination",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1325,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Service",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1475,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            return list;
        }

        /// <summary>
        /// Places the page counter at Y 200 and the date at Y 290 near the right edge. litPageXOfY
        /// lists its parts in reading order, with static 'Page ' and ' of ' around the CurrentPage
        /// and TotalPages extended keys. Joined in list order, page 2 of 5 reads 'Page 2 of 5'.
        /// </summary>
        private List<TemplateElement> BuildHeaderRightSide()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            #region page
            list.Add(new TemplateElement()
            {
                Name = "litPageXOfY",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Page ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "CurrentPage",  TextType = TextType.ExtendedText } },
                    { new TemplateTextValue() { Value = " of ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "TotalPages",  TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 1500,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion
            #region date
            // The 'Date:' label at X 1450 leaves 75 px before its value at X 1525.
            list.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Date:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 1450,
                StartingPositionY = 290,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The header date uses the SHIPMENTDATE variable with the yyyy/MM/dd format string,
            // the same key and format as the footer's print date.
            list.Add(new TemplateElement()
            {
                Name = "varPickupDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "SHIPMENTDATE",  TextType = TextType.VariableText, DateStringFormat = "yyyy/MM/dd" } }
                },
                StartingPositionX = 1525,
                StartingPositionY = 290,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion
            return list;
        }

        /// <summary>
        /// Sets the shared _YPosition to 120 before building, while the elements themselves use
        /// literal Y values from 200 to 290. Labels stand at X 30 and values at X 250, on rows 30
        /// px apart.
        /// </summary>
        private List<TemplateElement> BuildHeaderSender()
        {
            _YPosition = 120;
            List<TemplateElement> list = new List<TemplateElement>();

            list.Add(new TemplateElement()
            {
                Name = "litSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Sender Account:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_8_Regular
            });
            // Only the account comes from a SENDER key; the name and address come from COLLECTION
            // keys.
            list.Add(new TemplateElement()
            {
                Name = "varSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "SENDER.ACCOUNT",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 250,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_8_Regular
            });

            list.Add(new TemplateElement()
            {
                Name = "litSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Sender Name:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_8_Regular
            });
            list.Add(new TemplateElement()
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "COLLECTION.COMPANYNAME",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 250,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_8_Regular
            });

            list.Add(new TemplateElement()
            {
                Name = "litAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "Address:",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 30,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_8_Regular
            });
            // Combines the three street lines into one element, with each ', ' separator as its
            // own static part between two variable parts.
            list.Add(new TemplateElement()
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS1",  TextType = TextType.VariableText } },
                    { new TemplateTextValue() { Value = ", ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS2",  TextType = TextType.VariableText } },
                    { new TemplateTextValue() { Value = ", ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "COLLECTION.STREETADDRESS3",  TextType = TextType.VariableText } }

                },
                StartingPositionX = 250,
                StartingPositionY = 260,
                Font = TemplateFontType.Arial_8_Regular
            });
            // The second address line, holding city, postcode and country, is built the same way
            // at Y 290, the row the right-side date also uses.
            list.Add(new TemplateElement()
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "COLLECTION.CITY",  TextType = TextType.VariableText } },
                    { new TemplateTextValue() { Value = ", ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "COLLECTION.POSTCODE",  TextType = TextType.VariableText } },
                    { new TemplateTextValue() { Value = ", ",  TextType = TextType.StaticText } },
                    { new TemplateTextValue() { Value = "COLLECTION.COUNTRY",  TextType = TextType.VariableText } }
                },
                StartingPositionX = 250,
                StartingPositionY = 290,
                Font = TemplateFontType.Arial_8_Regular
            });

            return list;
        }

        /// <summary>
        /// Places the brand name at (58, 120) in Arial_12_Bold and the title higher up at (503, 70)
        /// in Arial_16_Bold. A second brand line in the regular font sits at (750, 120), on the
        /// same row as the brand name.
        /// </summary>
        private List<TemplateElement> BuildHeaderTitle()
        {
            List<TemplateElement> list = new List<TemplateElement>();

            list.Add(new TemplateElement()
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "PELVAVIO",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 58,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_12_Bold
            });
            // The title combines a static prefix with the ManifestID extended key, so the manifest
            // identifier follows the dash on the same line.
            list.Add(new TemplateElement()
            {
                Name = "litTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {       { new TemplateTextValue() { Value = "COLLECTION MANIFEST (SUMMARY) - ",  TextType = TextType.StaticText } },
                       { new TemplateTextValue() { Value = "ManifestID", TextType = TextType.ExtendedText } }
                },
                StartingPositionX = 503,
                StartingPositionY = 70,
                Font = TemplateFontType.Arial_16_Bold
            });
            list.Add(new TemplateElement()
            {
                Name = "litPELVAVIOExpress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {      
                    { new TemplateTextValue() { Value = "PELVAVIO Express",  TextType = TextType.StaticText } }
                },
                StartingPositionX = 750,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_8_Regular
            });

            return list;
        }
        #endregion
    }
}
