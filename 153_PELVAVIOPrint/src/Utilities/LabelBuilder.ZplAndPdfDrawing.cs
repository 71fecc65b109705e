/*
 * Turns template elements into label output in two forms: Zebra ZPL command lines appended to a
 * StringBuilder, and PdfSharp drawing with one PDF page per piece. On the ZPL side, the header
 * writes a setup form and then opens a label form, the element drawers append one field each, and
 * the footer sets the print quantity and closes the form. On the PDF side, BuildLabelPDF creates
 * the pages and DrawElements sends each element to a drawer by its type. Named regions are
 * expanded by shifting their element objects in place and shifting them back afterwards. Barcodes
 * and boxes treat the template Y as their bottom edge and subtract the height to get the top-left
 * corner. Barcode data comes from GetValue, and text comes from BuildStringValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using System.Windows;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// LabelBuilder builds ZPL and PDF labels
    /// </summary>
    internal partial class LabelBuilder
    {
        #region Register Label Building Engines

        //Used for Zebra Printers using the ZPL
        private void DrawZPLBarcode39Image(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            // Only the first value feeds a barcode. Without a specified height nothing is written,
            // because the height sets both the bar height and the upward shift of the origin.
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, extendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    // ^FO takes the top-left corner, while the template Y is the bottom edge; e.g.
                    // Y 400 with height 100 gives ^FO at y 300.
                    int startingY = (e.StartingPositionY - e.Height);
                    // The ^BY3 that follows sets the narrowest bar to three dots, and it stays in
                    // effect for the later barcodes in the same form.
                    string Data = "^FO" + e.StartingPositionX.ToString() + "," + startingY.ToString();
                    // The field data is the value as it is. The
                    // interpretation line is turned off (N), so no human-readable text is printed
                    // under the bars.
                    Data += "^BY3^B3N,N," + e.Height.ToString() + ",N,N" + "^FD" + Value + "^FS";
                    sb.AppendLine(Data);
                }
            }
        }

        /// <summary>
        /// Writes one ^ID command for storage device R:, with the first value's text appended as it
        /// is. Unlike the other drawers, the value is not resolved through GetValue and no ^FO
        /// origin is set.
        /// </summary>
        private void DrawZPLLogo(ref StringBuilder sb, TemplateElement e)
        {
            if (e != null && e.Values != null && e.Values.Count > 0)
            {
                string Data = "^IDR:" + e.Values[0].Value + "^FS";
                sb.AppendLine(Data);
            }
        }

        private void HandleCombinedElementZPL(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            // Rectangle must be non-null even when no box ends up drawn, and the font must be
            // specified and not NONE. An empty or whitespace built value writes nothing.
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string Value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(con, p, e, extendedFields, ref Value, ref isHighlighted);

                if (!string.IsNullOrWhiteSpace(Value))
                {
                    // Highlighted or reversed text gets a box behind it. A box from
                    // ZPLDrawRectangle such as 300x40 becomes ^GB300,0,40, a solid 300-wide bar 40
                    // dots thick.
                    if (isHighlighted || (e.PrintReversedSpecified && e.PrintReversed))
                    {
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified)
                        {
                            ZPLDrawRectangle(ref sb, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY,
                           e.Rectangle.Width, e.Rectangle.Height);
                        }
                       
                        // The box must come first: ZPLDrawString adds ^FR for this case, so the
                        // text inverts the black pixels already laid down and prints light on
                        // dark.
                        ZPLDrawString(ref sb, e, Value, isHighlighted);
                    }
                    else
                    {
                        ZPLDrawString(ref sb, e, Value, isHighlighted);
                    }
                }
            }
        }

        private void DrawZPLString(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            string Value = string.Empty;
            // Unlike the combined path, this one does no whitespace check, so an empty built value
            // still writes a field with empty ^FD data.
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                bool isHightLighted = false;
                BuildStringValue(con, p, e, extendedFields, ref Value, ref isHightLighted);
                ZPLDrawString(ref sb, e, Value, isHightLighted);
            }
        }

        private void ZPLDrawString(ref StringBuilder sb, TemplateElement e, string value, bool isHighlighted)
        {
            // ^FT places text by its baseline at the given point, so the Y is used without
            // subtracting a height, unlike the ^FO-based barcodes and boxes.
            string Data = "^FT" + e.StartingPositionX.ToString() + "," + e.StartingPositionY.ToString();
            Data += "^A" + PrintTemplateFontTypeHelper.GetZPLFontConversion(e.Font);

            //print reversed (inverted color pixels)
            if ((e.PrintReversedSpecified && e.PrintReversed) || isHighlighted)
            {
                // ^FR prints the field reversed, flipping whatever is already under it; this is
                // what makes highlighted text show against a drawn box.
                Data += "^FR";
            }

            // A single character above 127 switches the whole field to ^FH hex mode. Pure ASCII
            // text is written literally.
            bool anyHighAnsii = value.Any(c => c > 127);
            if (anyHighAnsii)
            {
                Data += "^FH" + "^FD" + BuildZPLDataHexString(value) + "^FS";
            }
            else
            {
                Data += "^FD" + value + "^FS";
            }

            sb.AppendLine(Data);
        }

        /// <summary>
        /// Used with ^FH, where an underscore followed by hex digits stands for one character.
        /// ASCII characters pass through unchanged, and every other character becomes "_" plus its
        /// code page 1252 byte as two lowercase hex digits. Example: "é" (U+00E9) becomes "_e9".
        /// </summary>
        private string BuildZPLDataHexString(string value)
        {
            StringBuilder sb = new StringBuilder();

            string chars = value;
            for (int i = 0; i < chars.Length; i++)
            {
                char character = chars[i];
                // Each UTF-16 char is handled on its own. Only the first byte the encoder returns
                // for that char is kept.
                if (character < 128)
                    sb.Append(character);
                else
                    sb.Append("_" + Encoding.GetEncoding(1252).GetBytes(new[] { character })[0].ToString("x2"));
            }

            return sb.ToString();
        }

        private void DrawZPLBarcode128CImage(ref StringBuilder sb, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            // Same guards as the Code 39 drawer: the first value must be non-blank and the height
            // specified.
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, extendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    // Bottom-edge Y is converted to the top-left ^FO origin, as in the Code 39
                    // drawer.
                    int startingY = (e.StartingPositionY - e.Height);
                    string Data = "^FO" + e.StartingPositionX.ToString() + "," + startingY.ToString();
                    // ^BCN,height,N,N draws Code 128 upright with no interpretation line. The >;
                    // prefix in the data invokes start code C, which packs digit pairs.
                    Data += "^BY3^BCN," + e.Height.ToString() + ",N,N^FD>;" + Value + "^FS";
                    sb.AppendLine(Data);
                }
            }
        }

        private void DrawZPLRectangle(ref StringBuilder sb, TemplateElement e)
        {
            // An element missing either width or height writes nothing.
            if (e.WidthSpecified && e.HeightSpecified)
            {
                ZPLDrawRectangle(ref sb, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
            }
        }

        private void ZPLDrawRectangle(ref StringBuilder sb, int startX, int startY, int width, int height)
        {
            string Data = "";
            // The template Y is the bottom edge; e.g. startY 300 and height 4 gives ^FO at y 296.
            int startingY = (startY - height);
            Data = "^FO" + startX.ToString() + "," + startingY.ToString();
            // ^GB takes width, height and border thickness. A zero height with the rectangle
            // height as thickness draws a solid horizontal bar; e.g. 500x4 gives ^GB500,0,4.
            if (width > height)
            {
                Data += "^GB" + width.ToString() + ",0," + height.ToString();
            }
            else if (width < height)
            {
                // For tall shapes the roles swap: e.g. width 4, height 200 gives ^GB0,200,4, a
                // vertical bar 4 dots thick.
                Data += "^GB0," + height.ToString() + "," + width.ToString();
            }
            // When width equals height neither branch runs, so only the ^FO origin and ^FS are
            // written and no box is drawn.
            Data += "^FS";

            sb.AppendLine(Data);
        }

        private void DrawZPLLine(ref StringBuilder sb, TemplateElement e)
        {
            // Width is the line thickness. Both ending coordinates must be specified.
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified)
            {
                // Lines use the start point directly as the ^FO origin, with no height
                // subtraction.
                string Data = "^FO" + e.StartingPositionX.ToString() + "," + e.StartingPositionY.ToString();

                int length = 0;
                // The X difference is checked first, so a line whose X and Y both change is drawn
                // horizontally with the X length only. E.g. (50,100) to (450,100) with width 3
                // gives ^GB400,0,3.
                if ((e.EndingPositionX - e.StartingPositionX) != 0)
                {
                    length = (e.EndingPositionX - e.StartingPositionX);
                    Data += "^GB" + length.ToString() + ",0," + e.Width.ToString();
                }
                else if ((e.EndingPositionY - e.StartingPositionY) != 0)
                {
                    // Vertical case: the length is the Y difference. If both differences are zero,
                    // only ^FO and ^FS are written.
                    length = (e.EndingPositionY - e.StartingPositionY);
                    Data += "^GB0," + length.ToString() + "," + e.Width.ToString();
                }

                Data += "^FS";
                sb.AppendLine(Data);
            }
        }

        /// <summary>
        /// Closes the label form the header opened: ^PQ1,0,1,Y prints one label with no pause
        /// between labels, and ^XZ ends the format.
        /// </summary>
        private static void BuildBelronoLabelZPLFooter(StringBuilder sb)
        {
            sb.AppendLine("^PQ1,0,1,Y");
            //end of current label
            sb.AppendLine("^XZ");
        }

        /// <summary>
        /// The first ^XA…^XZ pair is a separate setup format with printer settings. The second ^XA
        /// is left open for the element fields, and BuildBelronoLabelZPLFooter must close it.
        /// </summary>
        private void BuildBelronoLabelZPLHeader(PrintTemplate template, StringBuilder sb)
        {
            //beginning of current label
            sb.AppendLine("^XA");
            //Set character set to code page 1252
            sb.AppendLine("^CI27");
            //given the  unicode International Code designator 0 and PELVAVIO OLE Table ID 154
            //allows for the printing of the PELVAVIO logo and false heading for international shipments
            sb.AppendLine("^CI0,154,220");
            //select ZPL II mode
            sb.AppendLine("^SZ2");
            //..^JMA dpi mode xxdpi
            sb.AppendLine("^JMA");
            //..^MC map clear (Y)on (N)off
            sb.AppendLine("^MCY");
            //Print mirror image: off
            sb.AppendLine("^PMN");
            //..Backfeed sequence: normal
            sb.AppendLine("~JSN");
            //..Reprint on error
            sb.AppendLine("^JZY");
            //..Label Home
            sb.AppendLine("^LH0,0");
            //..label Reverse Print
            sb.AppendLine("^LRN");
            //end of setup form
            sb.AppendLine("^XZ");

            //beginning of label form
            sb.AppendLine("^XA");
            //..set the print width of the label

            if (template.Dimensions != null && template.Dimensions.Width > 0)
            {
                // The template width is in millimetres, as BuildLabelPDF also reads it.
                // Multiplying by 8 gives dots at 8 dots per mm; e.g. 100 mm gives ^PW800.
                sb.AppendLine("^PW" + (template.Dimensions.Width*8).ToString());
            }
            

            string PrintOrientation = ("^PO");

            // BottomFirst adds I, printing the label inverted 180 degrees. Otherwise a bare ^PO is
            // written.
            if (template.PrintDirection == PrintDirectionType.BottomFirst)
            {
                PrintOrientation += "I";
            }

            sb.AppendLine(PrintOrientation);

            // Sets code page 1252 again inside the label form, which the ^FH escapes from
            // BuildZPLDataHexString depend on.
            sb.AppendLine("^CI27");
        }


        #endregion

        #region Register Label Building Engines

        /// <summary>
        /// Returns the saved PDF bytes as an object. Each piece label of each consignment gets its
        /// own page, drawn with the consignment's first label set.
        /// </summary>
        private object BuildLabelPDF(ExpressLabelResponse label,
            PrintTemplate template, PrintItem request)
        {
            byte[] arrData = null;
            PdfDocument document = new PdfDocument();
            PdfPage page = null;
            XGraphics gfx = null;
            // ConsignmentLabels must hold at least one entry, or indexing it throws. A consignment
            // with no piece labels adds no pages.
            foreach (Consignment c in label.Consignments)
            {
                //Print first label set always
                ConsignmentLabel cl = c.ConsignmentLabels[0];
                foreach (PieceLabel pl in c.PieceLabels)
                {
                    // The page size comes from the template dimensions in millimetres.
                    page = document.AddPage();
                    page.Orientation = PdfSharp.PageOrientation.Portrait;
                    page.Width = XUnit.FromMillimeter(template.Dimensions.Width);
                    page.Height = XUnit.FromMillimeter(template.Dimensions.Height);
                    if (request.DocumentType == DocumentType.INVOICE)
                    {
                        // Setting Size after Width and Height replaces them, so invoices always
                        // come out A4 whatever the template says.
                        page.Size = PdfSharp.PageSize.A4;
                    }

                    // A fresh XGraphics is made per page, and all element drawing for that piece
                    // goes through it.
                    gfx = XGraphics.FromPdfPage(page);
                    if (template.Body != null && template.Body.Count > 0)
                    {
                        DrawElements(template.Body, request, ref gfx, cl, pl, template);
                    }
                }
            }
            // The whole document is saved into memory and copied out as a byte array.
            using (MemoryStream ms = new MemoryStream())
            {
                document.Save(ms);
                arrData = ms.ToArray();
            }
            return arrData;
        }

        /// <summary>
        /// Dispatches each element by type. Types without a case are skipped silently. The optional
        /// template is only needed to expand Region elements.
        /// </summary>
        private void DrawElements(List<TemplateElement> elements, PrintItem request, ref XGraphics gfx, ConsignmentLabel con, PieceLabel p,
            PrintTemplate template = null)
        {
            if (elements != null && elements.Count > 0)
            {
                foreach (TemplateElement e in elements)
                {
                    switch (e.ElementType)
                    {
                        case ElementType.Line:
                            DrawPDFLine(ref gfx, e);
                            break;
                        case ElementType.Rectangle:
                            DrawPDFRectangle(ref gfx, e);
                            break;
                        // All three barcode types share DrawPDFBarcodeImage, which picks the
                        // generator from ElementType.
                        case ElementType.Barcode_128C:
                        case ElementType.Barcode_39:
                        case ElementType.Barcode_PDF417:
                            DrawPDFBarcodeImage(ref gfx, con, p, e, request);
                            break;
                        case ElementType.Text:
                            DrawPDFString(ref gfx, con, p, e, request.ExtendedFields);
                            break;
                        case ElementType.Combined:
                            HandleCombinedElementPDF(ref gfx, con, p, e, request.ExtendedFields);
                            break;
                        // DrawPDFRegion calls back into this method without a template, so regions
                        // nested inside a region are not expanded; expansion is one level deep.
                        case ElementType.Region:
                            if (template != null)
                            {
                                DrawPDFRegion(ref gfx, con, p, e, request, template);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the region named by the placeholder element and draws its elements offset by
        /// the placeholder's starting point.
        /// </summary>
        private void DrawPDFRegion(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e, PrintItem request, PrintTemplate template)
        {
            if (!string.IsNullOrWhiteSpace(e.RegionName) && template.RegionsSpecified && template.Regions != null && template.Regions.Count > 0)
            {
                // When several regions share a name, FirstOrDefault takes the first one. An
                // unknown name draws nothing.
                Region region = template.Regions.FirstOrDefault(k => k.Name == e.RegionName);
                if (region != null && region.Elements != null && region.Elements.Count > 0)
                {
                    List<TemplateElement> elements = region.Elements;
                    // The region's elements are the template's own objects and are shifted in
                    // place. The second call below undoes the shift so the next page starts from
                    // the original positions; e.g. X 10 with placeholder X 200 draws at 210, then
                    // goes back to 10.
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY, true);
                    DrawElements(elements, request, ref gfx, con, p);
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY);
                }
            }
        }

        /// <summary>
        /// Adds or subtracts the offset on start points, on ending points that are specified, and
        /// on any attached Rectangle. Calling it with the same offsets and isAdding false reverses
        /// an earlier call with isAdding true.
        /// </summary>
        private void ModifyRegionElementsStartingPoint(ref List<TemplateElement> elements, int startingPositionX, int startingPositionY, bool isAdding = false)
        {
            if (elements != null && elements.Count > 0)
            {
                foreach (TemplateElement e in elements)
                {
                    // Offsets of zero or less are ignored in both directions, so adding and
                    // restoring stay symmetric.
                    if (startingPositionX > 0)
                    {
                        if (isAdding)
                        {
                            e.StartingPositionX += startingPositionX;
                            if (e.EndingPositionXSpecified)
                            {
                                e.EndingPositionX += startingPositionX;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionX += startingPositionX;
                            }
                        }
                        else
                        {
                            e.StartingPositionX -= startingPositionX;
                            if (e.EndingPositionXSpecified)
                            {
                                e.EndingPositionX -= startingPositionX;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionX -= startingPositionX;
                            }
                        }
                    }

                    if (startingPositionY > 0)
                    {
                        if (isAdding)
                        {
                            e.StartingPositionY += startingPositionY;
                            if (e.EndingPositionYSpecified)
                            {
                                e.EndingPositionY += startingPositionY;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionY += startingPositionY;
                            }
                        }
                        else
                        {
                            e.StartingPositionY -= startingPositionY;
                            if (e.EndingPositionYSpecified)
                            {
                                e.EndingPositionY -= startingPositionY;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionY -= startingPositionY;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the first value, renders it to an image through _Utilities, and places it in
        /// page units by dividing template units by XConversionRatio and YConversionRatio.
        /// </summary>
        private void DrawPDFBarcodeImage(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e, PrintItem request)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, request.ExtendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    byte[] image = null;
                    // The INVOICE document type only changes one boolean argument passed to each
                    // generator.
                    switch (e.ElementType)
                    {
                        case ElementType.Barcode_128C:
                            if (request.DocumentType == DocumentType.INVOICE)
                            {
                                image = _Utilities.GenerateBarCodeZXingCode128(Value, true, true);
                            }
                            else
                            {
                                image = _Utilities.GenerateBarCodeZXingCode128(Value, true, false);
                            }
                            break;
                        case ElementType.Barcode_39:
                            if (request.DocumentType == DocumentType.INVOICE)
                            {
                                image = _Utilities.GenerateBarCodeZXingCode39(Value, true, true, 0, 0);
                            }
                            else
                            {
                                image = _Utilities.GenerateBarCodeZXingCode39(Value, true, false, 0, 0);
                            }
                            break;
                        case ElementType.Barcode_PDF417:
                            // PDF417 data gets a trailing newline before it is encoded; the other
                            // symbologies do not.
                            Value += Environment.NewLine;
                            if (request.DocumentType == DocumentType.INVOICE)
                            {
                                image = _Utilities.GenerateBarCodeZXingPdf417(Value, true, 0, 0);
                            }
                            else
                            {
                                image = _Utilities.GenerateBarCodeZXingPdf417(Value, false, 0, 0);
                            }
                            break;
                    }
                    // The switch only sets an image for the three barcode types, which are the
                    // only ones DrawElements sends here.
                    Stream stream = new MemoryStream(image);
                    XImage cimg = XImage.FromStream(stream);
                    // Same bottom-edge to top-left conversion as the ZPL drawers.
                    int startingY = (e.StartingPositionY - e.Height);

                    if (e.RotationTypeSpecified)
						{
							double width = (e.Width / XConversionRatio);
							double height = (e.Height / YConversionRatio);
							// The pivot sits half a width right of the left edge and half a height
							// above the top edge. E.g. X 100 and width 40 put it at 120 in
							// template units before the ratio divides. The image's top-left corner
							// is then drawn at that pivot.
							double x = ((e.StartingPositionX / XConversionRatio) + (width / 2));
							double y = ((startingY / YConversionRatio) - (height / 2));

							gfx.RotateAtTransform(RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType), new XPoint(x, y)); //Rotate with above parameters
							gfx.DrawImage(cimg, x, y, width, height); //Draw Image
							// Rotating back by the negative angle about the same point cancels the
							// transform, so later elements on the page are not rotated.
							gfx.RotateAtTransform(-(RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType)), new XPoint(x, y));   //Rotate back to normal
						}
						else
						{
							// Without rotation, the image fills the element's box scaled to width
							// by height.
							gfx.DrawImage(cimg, (e.StartingPositionX / XConversionRatio), (startingY / YConversionRatio),
							(e.Width / XConversionRatio), (e.Height / YConversionRatio));
						}                        
                }
            }
        }

        /// <summary>
        /// Draws PDF417 always with the false flag and without the trailing newline that
        /// DrawPDFBarcodeImage adds, but otherwise follows the same placement and rotation steps.
        /// </summary>
        private void DrawPDFBarcodePDF417Image(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, extendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    byte[] image = _Utilities.GenerateBarCodeZXingPdf417(Value, false, 0, 0);
                    Stream stream = new MemoryStream(image);
                    XImage cimg = XImage.FromStream(stream);
                    int startingY = (e.StartingPositionY - e.Height);

                    if (e.RotationTypeSpecified)
						{
							double width = (e.Width / XConversionRatio);
							double height = (e.Height / YConversionRatio);
							double x = ((e.StartingPositionX / XConversionRatio) + (width / 2));
							double y = ((startingY / YConversionRatio) - (height / 2));

							gfx.RotateAtTransform(RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType), new XPoint(x, y)); //Rotate with above parameters
							gfx.DrawImage(cimg, x, y, width, height); //Draw Image
							gfx.RotateAtTransform(-(RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType)), new XPoint(x, y));   //Rotate back to normal
						}
						else
						{
							gfx.DrawImage(cimg, (e.StartingPositionX / XConversionRatio), (startingY / YConversionRatio),
							(e.Width / XConversionRatio), (e.Height / YConversionRatio));
						}                        
                }
            }
        }

        /// <summary>
        /// Draws Code 39 with fixed generator flags and no rotation support; placement matches
        /// DrawPDFBarcodeImage.
        /// </summary>
        private void DrawPDFBarcode39Image(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, extendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    byte[] image = _Utilities.GenerateBarCodeZXingCode39(Value, true, false, 0, 0);
                    Stream stream = new MemoryStream(image);
                    XImage cimg = XImage.FromStream(stream);
                    int startingY = (e.StartingPositionY - e.Height);
                    gfx.DrawImage(cimg, (e.StartingPositionX / XConversionRatio), (startingY / YConversionRatio),
                        (e.Width / XConversionRatio), (e.Height / YConversionRatio));
                }
            }
        }

        /// <summary>
        /// Draws Code 128 with fixed generator flags and no rotation support; placement matches
        /// DrawPDFBarcodeImage.
        /// </summary>
        private void DrawPDFBarcode128CImage(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e,
            List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string Value = string.Empty;
                GetValue(con, p, extendedFields, ref Value, e.Values[0]);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    byte[] image = _Utilities.GenerateBarCodeZXingCode128(Value, true, false);
                    Stream stream = new MemoryStream(image);
                    XImage cimg = XImage.FromStream(stream);
                    int startingY = (e.StartingPositionY - e.Height);                    
                    gfx.DrawImage(cimg, (e.StartingPositionX / XConversionRatio), (startingY / YConversionRatio),
                        (e.Width / XConversionRatio), (e.Height / YConversionRatio));
                }
            }
        }

        /// <summary>
        /// Mirrors HandleCombinedElementZPL. When highlighted or reversed, a box is drawn before
        /// the text, then PDFDrawString is given the highlight flag.
        /// </summary>
        private void HandleCombinedElementPDF(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string Value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(con, p, e, extendedFields, ref Value, ref isHighlighted);

                if (!string.IsNullOrWhiteSpace(Value))
                {
                    if (isHighlighted || (e.PrintReversedSpecified && e.PrintReversed))
                    {
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified)
                        {
                            PDFDrawRectangle(ref gfx, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY,
                           e.Rectangle.Width, e.Rectangle.Height);
                        }

                        PDFDrawString(ref gfx, e, Value, isHighlighted);
                    }
                    else
                    {
                        PDFDrawString(ref gfx, e, Value, isHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// The whole element goes to BuildStringValue, which also reports the highlight flag. As
        /// with the ZPL text path, an empty value is still passed on to PDFDrawString.
        /// </summary>
        private void DrawPDFString(ref XGraphics gfx, ConsignmentLabel con, PieceLabel p, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string Value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(con, p, e, extendedFields, ref Value, ref isHighlighted);
                PDFDrawString(ref gfx, e, Value, isHighlighted);
            }
        }

        #endregion
    }
}
