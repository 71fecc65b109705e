/*
 * Turns a print template and an express label response into EPL printer command text, and works
 * out paper sizes from the configured printers. BuildLabelEPL loops over every piece of every
 * consignment. For each piece it writes a header, sends each template body element to a draw
 * method that appends EPL lines to one shared StringBuilder, and closes with a print command. Text
 * and combined elements take their value from BuildStringValue, which joins static, extended and
 * variable text in template order; barcodes use GetValue on their first value only. GetPaperSize
 * resolves IPrinters from the container and reads the media size from the chosen printer's current
 * print ticket.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Printing;
using System.Text;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;
using IPrinters = PELVAVIO.Shipping.BusinessObjects.Services.IPrinters;
using Unity.Resolution;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// This class has all the functions required to build labels.
    /// </summary>
    internal partial class LabelBuilder
    {
        /// <summary>
        /// Returns the paper size unchanged for the four label document types. Every other type
        /// loses 0.96 of each margin edge, with each edge rounded on its own. For example, with 50
        /// on each edge, each edge becomes 48, so an 800 by 600 paper gives 704 by 504.
        /// </summary>
        private Size GetPrintableSize(Size paperSize, DocumentType docType)
        {
            Size printableSize = new Size();
            Margins m = new Margins(EdgeType.All, 50);

            switch (docType)
            {
                case DocumentType.LABELS:
                case DocumentType.RETURNLABEL:
                case DocumentType.ADDRESSLABEL:
                case DocumentType.MEDPAKLABEL:
                    {
                        printableSize.Height = paperSize.Height;
                        printableSize.Width = paperSize.Width;
                        break;
                    }
                default:
                    {
                        printableSize.Height = paperSize.Height - (Convert.ToInt32(m.Bottom * 0.96) + Convert.ToInt32(m.Top * 0.96));
                        printableSize.Width = paperSize.Width - (Convert.ToInt32(m.Left * 0.96) + Convert.ToInt32(m.Right * 0.96));
                        break;
                    }
            }

            return printableSize;
        }

        /// <summary>
        /// Tries the label printer for the document type first and falls back to the report printer
        /// only when no label printer applies. If neither exists, or GetPrinter returns null, the
        /// size stays 0 by 0.
        /// </summary>
        private Size GetPaperSize(DocumentType docType)
        {
            Size paperSize = new Size();
            IPrinters iprinters = _Container.Resolve<IPrinters>(new ResolverOverride[] { });
            var printers = iprinters.GetPrinter();

            if (printers != null)
            {
                var selectedPrinter = DetermineLabelPrinter(printers, docType);
                if (selectedPrinter != null)
                {
                    PrintQueue queue = selectedPrinter.SystemPrintQueue;
                    // Reading Height.Value and Width.Value requires the current print ticket to
                    // define a media size. The int casts drop any fractional part.
                    PageMediaSize mediaSize = queue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize;
                    paperSize.Height = (int)mediaSize.Height.Value;
                    paperSize.Width = (int)mediaSize.Width.Value;
                }
                else
                {
                    var selectedReportPrinter = DetermineReportPrinter(printers, docType);
                    if (selectedReportPrinter != null)
                    {
                        PrintQueue queue = selectedReportPrinter.SystemPrintQueue;
                        PageMediaSize mediaSize = queue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize;
                        paperSize.Height = (int)mediaSize.Height.Value;
                        paperSize.Width = (int)mediaSize.Width.Value;
                    }
                }
            }
            return paperSize;
        }

        /// <summary>
        /// Types not listed here return null, which is what sends GetPaperSize on to
        /// DetermineReportPrinter.
        /// </summary>
        private LabelPrinter DetermineLabelPrinter(Printer printers, DocumentType documentType)
        {
            LabelPrinter printer = null;
            switch (documentType)
            {
                case DocumentType.LABELS:
                case DocumentType.ADDRESSLABEL:
                case DocumentType.MEDPAKLABEL:
                    {
                        printer = printers.LabelPrinter;
                        break;
                    }
                case DocumentType.RETURNLABEL:
                    {
                        printer = printers.ReturnLabelPrinter;
                        break;
                    }
            }
            return printer;
        }

        /// <summary>
        /// Only LAROSELABEL maps to a report printer. Any other type returns null.
        /// </summary>
        private ReportPrinters DetermineReportPrinter(Printer printers, DocumentType documentType)
        {
            ReportPrinters printer = null;
            switch (documentType)
            {
                case DocumentType.LAROSELABEL:
                    {
                        printer = printers.RalriNiaLabelPrinter;
                        break;
                    }
            }
            return printer;
        }

        /// <summary>
        /// Produces one complete EPL job per piece: header, body elements, then P1. Because each
        /// piece gets its own header, each one starts with a cleared image buffer. The reply string
        /// is used only by the header, to decide whether a character-set command is needed.
        /// </summary>
        private object BuildLabelEPL(ExpressLabelResponse label, PrintTemplate template, List<PrintItemExtendedField> extendedFields, string reply)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Consignment con in label.Consignments)
            {
                // Every consignment label is read from the first ConsignmentLabels entry, so this
                // indexing needs at least one entry per consignment.
                ConsignmentLabel con_label = con.ConsignmentLabels[0];
                foreach (PieceLabel pieceLabel in con.PieceLabels)
                {
                    BuildBelronoLabelEPLHeader(template, sb, reply);
                    // With no body elements, each piece still gets a header and a P1, so a blank
                    // label is printed.
                    if (template.Body != null && template.Body.Count > 0)
                    {
                        foreach (TemplateElement e in template.Body)
                        {
                            // Element types without a case here are skipped and add no output.
                            switch (e.ElementType)
                            {
                                case ElementType.Line:
                                    {
                                        DrawEPLLine(ref sb, e);
                                        break;
                                    }
                                case ElementType.Rectangle:
                                    {
                                        DrawEPLRectangle(ref sb, e);
                                        break;
                                    }
                                case ElementType.Barcode_39:
                                    {
                                        DrawEPLBarcode39Image(ref sb, con_label, pieceLabel, e, extendedFields);
                                        break;
                                    }
                                case ElementType.Barcode_128C:
                                    {
                                        DrawEPLBarcode128CImage(ref sb, con_label, pieceLabel, e, extendedFields);
                                        break;
                                    }
                                case ElementType.Text:
                                    {
                                        DrawEPLString(ref sb, con_label, pieceLabel, e, extendedFields);
                                        break;
                                    }
                                case ElementType.Combined:
                                    {
                                            HandleCombinedElementEPL(ref sb, con_label, pieceLabel, e, extendedFields);
                                            break;
                                    }
                            }
                        }
                    }
                    BuildBelronoLabelEPLFooter(sb);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Draws only when the first value is non-blank and a height is given. Only Values[0] is
        /// resolved, so any further values in the element are ignored.
        /// </summary>
        private void DrawEPLBarcode39Image(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string value = string.Empty;
                GetValue(con, p, extendedFields, ref value, e.Values[0]);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The template Y is treated as the barcode's bottom edge, and EPL needs the
                    // top. For example, Y 300 and height 100 give "B50,200,0,3,003,009,100,N,..."
                    // when X is 50.
                    int startY = e.StartingPositionY - e.Height;
                    string str = "B" + e.StartingPositionX.ToString() + "," + (startY).ToString();
                    str += ",0,3,003,009," + (e.Height).ToString() + ",N,\"" + value + "\"";
                    sb.AppendLine(str);
                }
            }
        }

        private void DrawEPLString(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            string value = string.Empty;

            // Needs at least one value and a real font. A value that resolves to empty is still
            // written as an empty quoted string, unlike the combined element, which skips blank
            // values.
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                bool isHighlighted = false;
                BuildStringValue(con, p, e, extendedFields, ref value, ref isHighlighted);
                EPLDrawString(ref sb, e, value, isHighlighted);
            }
        }

        /// <summary>
        /// Builds an EPL A (ASCII text) command: x, the adjusted y, rotation 0, then the font
        /// conversion string, which supplies the remaining font fields. R selects reverse printing,
        /// either because the template asks for it or because a value such as the hazardous marker
        /// came back highlighted.
        /// </summary>
        private static void EPLDrawString(ref StringBuilder sb, TemplateElement e, string value, bool isHighlighted)
        {
            int startY = DetermineStartingYEPL(e);
            string str = "A" + e.StartingPositionX.ToString() + "," + startY.ToString() + ",0,";
            str += PrintTemplateFontTypeHelper.GetEPLFontConversion(e.Font) + ",";
            if ((e.PrintReversedSpecified == true && e.PrintReversed == true) || isHighlighted == true)
            {
                str += "R,";
            }
            else
            {
                str += "N,";
                }
            // The value is quoted, with backslashes and double quotes inside it escaped, so the
            // EPL string ends only at its closing quote.
            str += "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            sb.AppendLine(str);
        }

        /// <summary>
        /// The font conversion string must hold at least three comma-separated integers. The first
        /// picks a per-font height factor, and the next two scale the offset. Too few fields, or
        /// fields that are not numbers, make Convert throw.
        /// </summary>
        private static int DetermineStartingYEPL(TemplateElement e)
        {
            int startY = 0;
            string fontConv = PrintTemplateFontTypeHelper.GetEPLFontConversion(e.Font);
            string[] fontConvArray = fontConv.Split(Convert.ToChar(","));
            int fontMetric = Convert.ToInt16(fontConvArray[0]);
            int fontMetricConversion = 0;

            // Font numbers outside 1 to 5 leave the factor at 0, so only the second field affects
            // the offset.
            switch (fontMetric)
            {
                case 1:
                    {
                        fontMetricConversion = 8;
                        break;
                    }
                case 2:
                    {
                        fontMetricConversion = 10;
                        break;
                    }
                case 3:
                    {
                        fontMetricConversion = 12;
                        break;
                    }
                case 4:
                    {
                        fontMetricConversion = 14;
                        break;
                    }
                case 5:
                    {
                        fontMetricConversion = 32;
                        break;
                    }

            }

            // Worked example: a conversion of "3,1,2" gives 12 * 2 + 1 * 10 = 34, so a template Y
            // of 300 becomes a top of 266.
            startY = (fontMetricConversion * Convert.ToInt16(fontConvArray[2])) + (Convert.ToInt16(fontConvArray[1]) * 10);
            startY = e.StartingPositionY - startY;
            return startY;
        }

        /// <summary>
        /// Needs a width and both end coordinates. A change in X makes a horizontal bar; otherwise
        /// a change in Y makes a vertical one. Unlike rectangles, the start Y is used as given,
        /// with no height offset.
        /// </summary>
        private void DrawEPLLine(ref StringBuilder sb, TemplateElement e)
        {
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified)
            {
                string str = "LO" + e.StartingPositionX.ToString() + "," + e.StartingPositionY.ToString();
                int endpos = 0;
                // Horizontal case: the length goes in the width field and the template width is
                // the thickness. For example, 10,50 to 210,50 with width 3 gives "LO10,50,200,3".
                if ((e.EndingPositionX - e.StartingPositionX) != 0)
                {
                    endpos = (e.EndingPositionX - e.StartingPositionX);
                    str = str + "," + endpos.ToString() + "," + e.Width.ToString();
                }
                else if ((e.EndingPositionY - e.StartingPositionY) != 0)
                {
                    // Vertical case: the template width is the bar width and the Y change is its
                    // height.
                    endpos = (e.EndingPositionY - e.StartingPositionY);
                    str = str + "," + e.Width.ToString() + "," + endpos.ToString();
                }
                sb.AppendLine(str);
            }
        }

        private void DrawEPLRectangle(ref StringBuilder sb, TemplateElement e)
        {
            // Without both a width and a height, the rectangle is skipped silently.
            if (e.WidthSpecified && e.HeightSpecified)
            {
                EPLDrawRectangle(ref sb, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
            }
        }

        /// <summary>
        /// Writes the rectangle as one solid EPL LO bar. As with barcodes, the Y passed in is the
        /// bottom edge. For example, 20,150 with size 100 by 40 gives "LO20,110,100,40".
        /// </summary>
        private void EPLDrawRectangle(ref StringBuilder sb, int startX, int startY, int width, int height)
        {
            string str;
            int startPos = startY - height;
            str = "LO" + startX.ToString() + "," + (startPos).ToString();
            str = str + "," + width.ToString() + "," + (height).ToString();
            sb.AppendLine(str);
        }

        /// <summary>
        /// Needs a rectangle object even when the text is not reversed. A blank value writes
        /// nothing, not even the rectangle.
        /// </summary>
        private void HandleCombinedElementEPL(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string value = string.Empty;
                bool isHighlighted = false;

                BuildStringValue(con, p, e, extendedFields, ref value, ref isHighlighted);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (isHighlighted == true || (e.PrintReversedSpecified == true && e.PrintReversed == true))
                    {
                        // The solid box goes into the buffer before the reversed text, so the text
                        // is printed over it. If the box is not fully sized, the reversed text is
                        // still drawn on its own.
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified)
                        {
                            EPLDrawRectangle(ref sb, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY, e.Rectangle.Width, e.Rectangle.Height);
                        }
                        EPLDrawString(ref sb, e, value, isHighlighted);
                    }
                    else
                    {
                        EPLDrawString(ref sb, e, value, isHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow and bottom-edge Y conversion as the Code 39 method. Only the fixed barcode
        /// fields in the middle of the command differ.
        /// </summary>
        private void DrawEPLBarcode128CImage(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string value = string.Empty;
                GetValue(con, p, extendedFields, ref value, e.Values[0]);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    int startY = e.StartingPositionY - e.Height;
                    string str = "B" + e.StartingPositionX.ToString() + "," + (startY).ToString();
                    str += ",0,1,003,003," + (e.Height).ToString() + ",N,\"" + value + "\"";
                    sb.AppendLine(str);
                }
            }
        }

        /// <summary>
        /// P1 prints the buffered image once. It ends every piece's job.
        /// </summary>
        private static void BuildBelronoLabelEPLFooter(StringBuilder sb)
        {
            sb.AppendLine("P1");
        }

        /// <summary>
        /// The commands are written in this order: label width, an optional character set, an
        /// optional print direction, and finally N, which clears the image buffer before any
        /// drawing command. The width is multiplied by 8, so a template width of 100 gives "q800";
        /// a missing or zero width writes no q line.
        /// </summary>
        private void BuildBelronoLabelEPLHeader(PrintTemplate template, StringBuilder sb, string reply)
        {
            if (template.Dimensions != null && template.Dimensions.Width > 0)
                sb.AppendLine("q" + (template.Dimensions.Width * 8).ToString());
            // The character-set command is only considered when the reply contains a character
            // above 127. A plain-ASCII reply never triggers the locale lookup.
            bool containsExtendedBytes = reply.Any(c => c > 127);
            if (containsExtendedBytes == true)
            {
                ILocaleService localeService = _Container.Resolve<ILocaleService>(new ResolverOverride[] { });
                // Unknown or blank country codes produce no I8 line, and printing carries on with
                // the printer's existing character set.
                if (localeService != null && !string.IsNullOrWhiteSpace(localeService.CountryCode))
                {
                    string kduCountryCode = GetEPLKDUCountryCode(localeService.CountryCode);
                    if (!string.IsNullOrWhiteSpace(kduCountryCode))
                    {
                        string unicodeCommand = "I8,A," + kduCountryCode;
                        sb.AppendLine(unicodeCommand);
                    }
                }
            }
            if (template.PrintDirection == PrintDirectionType.BottomFirst)
            {
                sb.AppendLine("ZB");
            }
            sb.AppendLine("N");
        }

        /// <summary>
        /// Maps a two-letter country code to the three-digit value used in the I8 command. The
        /// switch is case-sensitive, so "us" matches nothing. Unlisted countries return an empty
        /// string.
        /// </summary>
        private string GetEPLKDUCountryCode(string country)
        {
            string kduCountryCode = string.Empty;
            switch (country)
            {
                case "US":
                    {
                        kduCountryCode = "001";
                        break;
                    }
                case "BE":
                    {
                        kduCountryCode = "032";
                        break;
                    }
                case "CA":
                    {
                        kduCountryCode = "002";
                        break;
                    }
                case "DK":
                    {
                        kduCountryCode = "045";
                        break;
                    }
                case "FI":
                    {
                        kduCountryCode = "358";
                        break;
                    }
                case "FR":
                    {
                        kduCountryCode = "033";
                        break;
                    }
                case "DE":
                    {
                        kduCountryCode = "049";
                        break;
                    }
                case "NL":
                    {
                        kduCountryCode = "031";
                        break;
                    }
                case "IT":
                    {
                        kduCountryCode = "039";
                        break;
                    }
                // All of these countries share one code.
                case "BR":
                case "MX":
                case "CO":
                case "AR":
                case "PE":
                case "VE":
                case "CL":
                case "GT":
                case "EC":
                case "CU":
                case "BO":
                case "HT":
                case "DO":
                case "HN":
                case "PY":
                case "PR":
                case "SV":
                case "NI":
                case "CR":
                case "PA":
                case "UY":
                case "GP":
                case "MQ":
                case "GF":
                case "MF":
                case "BL":
                    {
                        kduCountryCode = "003";
                        break;
                    }
                case "NO":
                    {
                        kduCountryCode = "047";
                        break;
                    }
                case "PT":
                    {
                        kduCountryCode = "351";
                        break;
                    }
                case "ZA":
                    {
                        kduCountryCode = "027";
                        break;
                    }
                case "ES":
                    {
                        kduCountryCode = "034";
                        break;
                    }
                case "SE":
                    {
                        kduCountryCode = "046";
                        break;
                    }
                case "CH":
                    {
                        kduCountryCode = "041";
                        break;
                    }
                case "GB":
                    {
                        kduCountryCode = "044";
                        break;
                    }
            }

            return kduCountryCode;
        }

        /// <summary>
        /// Clears both outputs, then appends each template value in order. Variable text is
        /// resolved by special keys first, then by reflection on the consignment label, then on the
        /// piece label. Truncation to MaxLength happens only after every value has been joined.
        /// </summary>
        private void BuildStringValue(ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields, ref string value, ref bool isHighlighted)
        {
            value = string.Empty;
            isHighlighted = false;

            foreach (TemplateTextValue v in e.Values)
            {
                if (v.TextType == TextType.VariableText)
                {
                    string fromObject = string.Empty;
                    object obj = null;

                    // The special keys are checked in this order. "HAZARDOUS", "clusterCode",
                    // "option" and "transportDisplay" must match exactly, while any key containing
                    // "transitDepots" (such as "transitDepots[1]") goes to HandleDepots.
                    if (v.Value == "HAZARDOUS")
                    {
                        obj = HandleHazardous(con, v);
                    }
                    else if (v.Value.Contains("transitDepots"))
                    {
                        obj = HandleDepots(con, v);
                    }
                    else if (v.Value == "clusterCode")
                    {
                        obj = HandleClusterCode(con, v);
                    }
                    else if (v.Value == "option")
                    {
                        obj = HandleOptions(con, v);
                    }
                    else if (v.Value == "transportDisplay")
                    {
                        // transportDisplay is looked up on the consignment label only.
                        obj = (GetPropertyFromObject(con, v));
                        // When transportDisplay is missing, the text built so far is trimmed and
                        // loses its last character, which removes a trailing separator. For
                        // example, "ABC / " becomes "ABC ".
                        if (obj == null)
                        {
                            value = value.Trim();
                            if (value.Length > 0)
                                value = value.Substring(0, value.Length - 1);
                        }
                    }
                    else
                    {
                        obj = (GetPropertyFromObject(con, v));

                        // The piece label is consulted only when the consignment label gives null.
                        if (obj == null)
                        {
                            obj = (GetPropertyFromObject(p, v));
                        }
                    }

                    if (obj != null)
                    {
                        Type type = obj.GetType();

                        // Wrapper types are unwrapped to their Value. LabelRenderSettings can also
                        // turn on highlighting. Anything else is appended through its string form.
                        switch (obj)
                        {
                            case LabelRenderSettings _:
                                {
                                    fromObject += HandleLabelRenderSettings(obj, v, ref isHighlighted);
                                    break;
                                }
                            case ElementWithAttribute _:
                                {
                                    fromObject += HandleElementWithAttribute(obj, v);
                                    break;
                                }
                            case Barcode _:
                                {
                                    fromObject += HandleBarcode(obj, v);
                                    break;
                                }
                            default:
                                {
                                    fromObject += obj;
                                    break;
                                }
                        }
                        // Formatting uses en-US here, unlike GetValue, which uses the current
                        // culture. A resolved value that is not a date makes ToDateTime throw.
                        if (v.DateStringFormatSpecified && !string.IsNullOrWhiteSpace(v.DateStringFormat))
                        {
                            fromObject = Convert.ToDateTime(fromObject).ToString(v.DateStringFormat, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                        }

                        value += fromObject;
                        fromObject = string.Empty;
                    }
                }
                else if (v.TextType == TextType.ExtendedText)
                {
                    // Only the first extended field with a matching key is used. If no key
                    // matches, nothing is added.
                    PrintItemExtendedField extendedField = extendedFields.Find(k => k.Key == v.Value);
                    if (extendedField != null)
                    {
                        value += extendedField.Value;
                    }
                }
                else if (v.TextType == TextType.StaticText)
                {
                    value += v.Value;
                }
            }

            // For example, MaxLength 10 turns "ABCDEFGHIJKL" into "ABCDEFGHIJ". A MaxLength of 0
            // or less leaves the value untouched.
            if (e.MaxLengthSpecified == true && e.MaxLength > 0 && value.Length > e.MaxLength)
            {
                value = value.Substring(0, e.MaxLength);
            }
        }

        /// <summary>
        /// Takes the routing index from every digit in the key, so "transitDepots[2]" reads entry
        /// 2. A key with no digits, or an index at or beyond the routing count, returns null.
        /// </summary>
        private object HandleDepots(ConsignmentLabel con, TemplateTextValue v)
        {
            object obj = null;

            string numberOnly = new String(v.Value.Where(Char.IsDigit).ToArray());
            if (!string.IsNullOrWhiteSpace(numberOnly))
            {
                int x = int.Parse(numberOnly);

                if (con.Depots != null && con.Depots.Routing != null && con.Depots.Routing.Count() > x)
                {
                    object objDepot = con.Depots.Routing[x];

                    // The depot code is the base value. For example, a code of "D1" becomes "D1-3"
                    // when an action day of "3" is appended below.
                    obj = _Reflection.GetPropertyFromObjectByPropertyName(objDepot, "DepotCode");

                    Type type = objDepot.GetType();

                    // The type checks are exact, so only ActionDepot and SortDepot objects get a
                    // suffix; any other routing entry returns just its code.
                    if (type == typeof(ActionDepot))
                    {
                        object objDepotAttribute = _Reflection.GetPropertyFromObjectByPropertyName(objDepot, "ActionDayOfWeek");
                        if (objDepotAttribute != null && !string.IsNullOrWhiteSpace(objDepotAttribute.ToString()))
                        {
                            obj = obj + "-" + objDepotAttribute;
                        }
                    }
                    else if (type == typeof(SortDepot))
                    {
                        object objDepotAttribute = _Reflection.GetPropertyFromObjectByPropertyName(objDepot, "SortCellIndicator");
                        if (objDepotAttribute != null)
                        {
                            object objDepotRender = _Reflection.GetPropertyFromObjectByPropertyName(objDepotAttribute, "RenderInstructions");
                            object objDepotRenderValue = _Reflection.GetPropertyFromObjectByPropertyName(objDepotAttribute, "Value");
                            if (objDepotRender != null && !string.IsNullOrWhiteSpace(objDepotRender.ToString()))
                            {
                                // The sort cell value is appended unless its render instruction is
                                // blank or "no", or the value itself is blank.
                                if (objDepotRender.ToString() != "no" && objDepotRenderValue != null && !string.IsNullOrWhiteSpace(objDepotRenderValue.ToString()))
                                {
                                    obj = obj + "-" + objDepotRenderValue;
                                }
                            }
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Appends each option ID followed by a space, so options "A" and "B" give "A B ". With no
        /// options it returns null, and BuildStringValue then adds nothing.
        /// </summary>
        private object HandleOptions(ConsignmentLabel con, TemplateTextValue v)
        {
            object obj = null;
            if (con.Options != null && con.Options.Count > 0)
            {
                foreach (ElementWithAttribute estr in con.Options)
                {
                    obj += estr.ID + " ";
                }
            }

            return obj;
        }

        /// <summary>
        /// Prefers the cluster code. If it is blank, the delivery postal code is used instead; if
        /// both are blank, the result is null.
        /// </summary>
        private object HandleClusterCode(ConsignmentLabel con, TemplateTextValue v)
        {
            object obj = null;

            if (!string.IsNullOrWhiteSpace(con.ClusterCode))
            {
                obj = con.ClusterCode;
            }
            else if (!string.IsNullOrWhiteSpace(con.Delivery.Postalcode))
            {
                obj = con.Delivery.Postalcode;
            }

            return obj;
        }

        /// <summary>
        /// The first option whose ID is "hz" in any letter case yields a highlighted "HAZARDOUS"
        /// setting. BuildStringValue then appends that text and sets isHighlighted, which switches
        /// the text to reverse printing.
        /// </summary>
        private object HandleHazardous(ConsignmentLabel con, TemplateTextValue v)
        {
            object obj = null;
            if (con.Options != null && con.Options.Count > 0)
            {
                foreach (ElementWithAttribute estr in con.Options)
                {
                    if (estr.ID.ToLower() == "hz")
                    {
                        obj = new LabelRenderSettings { Value = "HAZARDOUS", RenderInstructions = "highlighted" };
                        break;
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Returns the barcode's Value, or an empty string when the object is not a Barcode or
        /// reading it throws.
        /// </summary>
        private string HandleBarcode(object obj, TemplateTextValue v)
        {
            string fromObject = string.Empty;

            try
            {
                Barcode lrs = obj as Barcode;
                if (lrs != null)
                {
                    fromObject += lrs.Value;
                }
            }
            catch (Exception)
            {

            }

            return fromObject;
        }

        /// <summary>
        /// Understands four key forms, tested in this order: "Name[i].Sub", "Name.Sub", "Name[i]"
        /// and plain "Name". Each lookup goes through _Reflection, and a null at any step yields
        /// null.
        /// </summary>
        private object GetPropertyFromObject(object obj, TemplateTextValue v)
        {
            object propertyValue = null;

            if (v.Value.Contains("]."))
            {
                string[] strList = v.Value.Split(Convert.ToChar("["));
                string propertyName = strList[0];
                object obj1 = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, propertyName);

                if (obj1 != null)
                {
                    // Trace for "items[2].code": the property name is "items", the sub-property is
                    // "code", and stripping "items", "[", "]." and "code" leaves "2". A leftover
                    // that is not a number makes Convert.ToInt32 throw.
                    string subPropertyName = v.Value.Split(Convert.ToChar("."))[1];
                    string rest = v.Value.Replace(propertyName, "").Replace("[", "").Replace("].", "").Replace(subPropertyName, "");
                    obj1 = _Reflection.GetPropertyFromListObjectByIndex(obj1, Convert.ToInt32(rest), subPropertyName);
                    if (obj1 != null)
                    {
                        propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj1, subPropertyName);
                    }
                }
            }
            else if (v.Value.Contains("."))
            {
                // Only the first two dot-separated parts are used, so "a.b.c" resolves a and then
                // b.
                object obj1 = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, v.Value.Split(Convert.ToChar("."))[0]);
                if (obj1 != null)
                {
                    propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj1, v.Value.Split(Convert.ToChar("."))[1]);
                }
            }
            else if (v.Value.Contains("["))
            {
                string[] strList = v.Value.Split(Convert.ToChar("["));
                string propertyName = strList[0];
                object obj1 = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, propertyName);
                if (obj1 != null)
                {
                    // For "items[3]", removing the name and both brackets leaves "3". The item
                    // itself is returned, with no sub-property.
                    string rest = v.Value.Replace(propertyName, "").Replace("[", "").Replace("]", "");
                    propertyValue = _Reflection.GetPropertyFromListObjectByIndex(obj1, Convert.ToInt32(rest), "");
                }
            }
            else
            {
                propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, v.Value);
            }
            return propertyValue;
        }

        /// <summary>
        /// Returns the element's Value, or an empty string when the object is not an
        /// ElementWithAttribute or reading it throws.
        /// </summary>
        private string HandleElementWithAttribute(object obj, TemplateTextValue v)
        {
            string fromObject = string.Empty;

            try
            {
                ElementWithAttribute lrs = obj as ElementWithAttribute;
                if (lrs != null)
                {
                    fromObject += lrs.Value;
                }
            }
            catch (Exception)
            {

            }

            return fromObject;
        }

        /// <summary>
        /// Only the render instructions "yes" and "highlighted" produce text, and only
        /// "highlighted" sets the flag. Any other instruction returns an empty string and leaves
        /// isHighlighted as it was.
        /// </summary>
        private string HandleLabelRenderSettings(object obj, TemplateTextValue v, ref bool isHighlighted)
        {
            string fromObject = string.Empty;

            try
            {
                LabelRenderSettings lrs = obj as LabelRenderSettings;
                if (lrs != null)
                {
                    switch (lrs.RenderInstructions)
                    {
                        case "yes":
                            {
                                fromObject += lrs.Value;
                                break;
                            }
                        case "highlighted":
                            {
                                fromObject += lrs.Value;
                                isHighlighted = true;
                                break;
                            }
                    }
                }
            }
            catch (Exception)
            {

            }

            return fromObject;
        }

        /// <summary>
        /// Resolves a single template value and appends it to value, which callers start empty.
        /// Variable text falls back to the piece label when the consignment label gives null or
        /// whitespace; BuildStringValue, by contrast, falls back only on null.
        /// </summary>
        private void GetValue(ConsignmentLabel con, PieceLabel p, List<PrintItemExtendedField> extendedFields, ref string value, TemplateTextValue v)
        {
            string fromObject = string.Empty;

            if (v.TextType == TextType.VariableText)
            {
                fromObject = GetPropertyValueFromObject(con, v);

                if (fromObject == null || string.IsNullOrWhiteSpace((fromObject)))
                {
                    fromObject = GetPropertyValueFromObject(p, v);
                }

                // ADDED FOR SPECIAL CASES SUCH AS PRODUCT_DATE which uses as a date format property
                if (v.DateStringFormatSpecified && !string.IsNullOrWhiteSpace(v.DateStringFormat))
                {
                    // No culture is passed, so the current culture shapes the output. A value that
                    // is not a date makes ToDateTime throw.
                    fromObject = Convert.ToDateTime(fromObject).ToString(v.DateStringFormat);
                }

                value += fromObject;
                fromObject = string.Empty;
            }
            else if (v.TextType == TextType.ExtendedText)
            {
                PrintItemExtendedField extendedField = extendedFields.Find(k => k.Key == v.Value);
                if (extendedField != null)
                {
                    value += extendedField.Value;
                }
            }
            else if (v.TextType == TextType.StaticText)
            {
                value += v.Value;
            }
        }
    }
}
