/*
 * Turns print-template elements into drawing commands on two surfaces: a PdfSharp XGraphics and a
 * WPF Canvas that is saved as an XPS file. On the XPS side, BuildLabelXPS makes one FixedPage for
 * each piece label of each consignment. It hands the template body to DrawElementsXPS, which
 * dispatches each element by ElementType to the line, rectangle, barcode, text, combined or region
 * methods. Regions recurse after their elements are shifted by the region's start point, and are
 * shifted back afterwards. Template coordinates are divided by conversion ratios, and a Y value
 * marks an element's bottom edge, so shapes and barcodes subtract their height to find the top.
 * Other helpers render pages to PNG files, rotate panels, and compute a scale transform and its
 * centre for a document type.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Utilities {
    /// <summary>
    /// Class that builds the Label given a response (Consignments information) and a list of Templates elements
    /// </summary>
    internal partial class LabelBuilder {

        #region "PDF Drawing Commands"

        /// <summary>
        /// Function to draw a string on a PDF
        /// </summary>
        private void PDFDrawString(ref XGraphics gfx, TemplateElement e, string value, bool isHighlighted) {

            // Get font data: face, size and style
            string fontFace = e.Font.ToString().Split('_')[0];
            // The font enum's name is split on underscores into face, size and style, in that
            // order. A member named like Face_10_Bold would give the face "Face", size 10 and
            // style "Bold". A name with fewer than three parts throws when the missing index is
            // read.
            double fontSize = Convert.ToDouble(e.Font.ToString().Split('_')[1]);
            string fontStyle = e.Font.ToString().Split('_')[2];

            // Text is black by default. It turns white when PrintReversed is both specified and
            // true, or when the value is highlighted, so that it reads against a black rectangle
            // drawn beneath it.
            XBrush fontColor = XBrushes.Black;
            if ((e.PrintReversedSpecified && e.PrintReversed) || isHighlighted) {
                fontColor = XBrushes.White;
            }

            // Rotated text is measured and drawn into a rectangle anchored at its top-left.
            // Unrotated text skips the measurement and is anchored at its bottom-left.
            if (e.RotationTypeSpecified) {
                double strWidth = gfx.MeasureString(value, _Utilities.GetFont(fontFace, fontSize, fontStyle)).Width;
                double strHeight = gfx.MeasureString(value, _Utilities.GetFont(fontFace, fontSize, fontStyle)).Height;
                
                // The measured height is taken off the template Y before that Y is divided by
                // YConversionRatio. This moves the anchor from the text's bottom to its top.
                double startingPositionY = (e.StartingPositionY - strHeight);
                double startingPositionX = (e.StartingPositionX / XConversionRatio);
                double startingPositionYpdf = (startingPositionY / YConversionRatio);                

                // The rotation pivots on the text rectangle's top-left corner. The matching
                // negative rotation below undoes it around the same point, so elements drawn later
                // on this XGraphics are not rotated.
                gfx.RotateAtTransform(RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType), new XPoint(startingPositionX, startingPositionYpdf));

                XRect strRec = new XRect(startingPositionX, startingPositionYpdf, (float)strWidth, (float)strHeight);
                // Rotated text is drawn over a white rectangle the size of the measured string,
                // unless it is reversed or highlighted, so the black box behind it stays visible.
                if (!((e.PrintReversedSpecified && e.PrintReversed) || isHighlighted)) {
                    gfx.DrawRectangle(XBrushes.White, strRec);
                }
                // TopLeft alignment places the string at the rectangle's origin, which is the
                // point the rotation pivots on.
                gfx.DrawString(value, _Utilities.GetFont(fontFace, fontSize, fontStyle), fontColor, strRec, XStringFormats.TopLeft);

                // This must run after DrawString and use the same pivot, or every following
                // element inherits the rotation.
                gfx.RotateAtTransform(-RotationTypeHelper.GetNumberOfDegreesConversion(e.RotationType), new XPoint(startingPositionX, startingPositionYpdf));

            } else {
                // With BottomLeft alignment the converted StartingPositionY acts as the bottom of
                // the text line.
                gfx.DrawString(value, _Utilities.GetFont(fontFace, fontSize, fontStyle), fontColor,
                    e.StartingPositionX / XConversionRatio, e.StartingPositionY / YConversionRatio
                    , XStringFormats.BottomLeft);
            }
        }

        /// <summary>
        /// Draw a line on a PDF
        /// </summary>
        private void DrawPDFLine(ref XGraphics gfx, TemplateElement e) {

            // A line is drawn only when its width and both end coordinates are specified;
            // otherwise the element is skipped silently.
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified) {
                // The pen width is the template width divided by 3 with integer arithmetic, so a
                // width of 5 gives 1 and a width of 2 gives 0.
                gfx.DrawLine(_Utilities.GetPen(e.Width / 3, "Solid"),
                            e.StartingPositionX / XConversionRatio, e.StartingPositionY / YConversionRatio,
                            e.EndingPositionX / XConversionRatio, e.EndingPositionY / YConversionRatio);
            }
        }

        /// <summary>
        /// Draw a rectangle on a PDF
        /// </summary>
        private void DrawPDFRectangle(ref XGraphics gfx, TemplateElement e) {

                // A rectangle needs both width and height specified; if either is missing, nothing
                // is drawn.
                if (e.WidthSpecified && e.HeightSpecified) {
                    PDFDrawRectangle(ref gfx, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
                }
        }

        /// <summary>
        /// Function draw rectangle
        /// </summary>
        private void PDFDrawRectangle(ref XGraphics gfx, int startX, int startY, int width, int height) {
            // The template Y is the rectangle's bottom edge, and the graphics call expects the
            // top. For example, startY 300 with height 100 gives a top of 200 before conversion.
            int realStartY = startY - height;
            // The fill is solid black, with no outline. This is the box that reversed or
            // highlighted white text sits on.
            gfx.DrawRectangle(XBrushes.Black, startX / XConversionRatio, realStartY / YConversionRatio, width / XConversionRatio, height / YConversionRatio);
        }

        #endregion

        #region "XPS Drawing Commands"

        /// <summary>
        /// Function that Builds the XPS label
        /// </summary>
        private object BuildLabelXPS(ExpressLabelResponse label, PrintTemplate template, PrintItem request) {
            // Holds the Base64 text of the finished XPS file, which is the method's result.
            string base64 = string.Empty;

            double docHeight = template.Dimensions.Height * 4;
            double docWidth = template.Dimensions.Width * 4;

            // Define the size of the document ie. selected paper type.
            System.Drawing.Size paperSize = GetPaperSize(request.DocumentType);

            // Define height and width of the document
            docHeight = paperSize.Height;
            // The page size actually used comes from GetPaperSize for the request's document type.
            docWidth = paperSize.Width;

            // Create a new document and FixedPage            
            FixedDocument document = new System.Windows.Documents.FixedDocument();
            // Every FixedPage below copies this page size, so all pages in the document share one
            // size.
            document.DocumentPaginator.PageSize = new System.Windows.Size(docWidth, docHeight);

            // Each piece label becomes its own page. All pages of a consignment share that
            // consignment's first ConsignmentLabel, so an empty ConsignmentLabels list throws
            // here.
            foreach (Consignment consigment in label.Consignments) {
                ConsignmentLabel conLabel = consigment.ConsignmentLabels[0];
                foreach (PieceLabel pl in consigment.PieceLabels) {
                    FixedPage page = new FixedPage();
                    page.Width = document.DocumentPaginator.PageSize.Width;
                    page.Height = document.DocumentPaginator.PageSize.Height;
                    Size size = new Size(page.Width, page.Height);
                    // Measure, Arrange and UpdateLayout give the page its full paper size before
                    // the canvas is added.
                    page.Measure(size);
                    page.Arrange(new Rect(new System.Windows.Point(), size));
                    page.UpdateLayout();


                    // The canvas fills the page, and every element is placed on it in absolute
                    // terms with Canvas.SetLeft and Canvas.SetTop.
                    Canvas canvas = new Canvas();
                    canvas.Width = page.Width;
                    canvas.Height = page.Height;

                    // A template with no body still yields a blank page for each piece.
                    if (template.Body != null && template.Body.Count > 0) {
                        DrawElementsXPS(template.Body, request, ref canvas, conLabel, pl, template);
                    }

                    page.Children.Add(canvas);

                    // FixedDocument takes pages only through a PageContent wrapper. The page is
                    // set as its child before it is added to the document.
                    PageContent pageContent = new PageContent();
                    pageContent.Child = page;
                    document.Pages.Add(pageContent);
                }
            }

            // Write the document
            string xpsFileName = System.IO.Path.Combine(request.FilePath, request.FileBaseName);
            // Any file already at this path is removed first, so the package opened next starts
            // empty rather than reopening an earlier one.
            if (File.Exists(xpsFileName)) {
                File.Delete(xpsFileName);
            }
            // The package is written and closed inside this block. GetBase64Encode runs only after
            // it, so it reads the complete file.
            using (XpsDocument xpsDoc = new XpsDocument(xpsFileName, FileAccess.ReadWrite)) {
                // Create a XPS document writer
                XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsDoc);
                xw.Write(document);
                // Close the XPS document
                xpsDoc.Close();
            }

            // Set the Base64 String.
            base64 = _Utilities.GetBase64Encode(xpsFileName);
            // The Base64 string is returned typed as object.
            return base64;
        }

        /// <summary>
        /// Save XPS document WPF output pages as PNG files.
        /// </summary>
        private string SaveDocumentPagesToImages(IDocumentPaginatorSource document, PrintItem request) {
            // Ends up holding the path of the last PNG written; with zero pages it holds the base
            // path with no page suffix.
            string paths = string.Empty;
            // The output directory is created on demand before any file is written into it.
            if (!Directory.Exists(request.FilePath)) {
                Directory.CreateDirectory(request.FilePath);
            }
            MemoryStream[] outputStreams = null;
            try {
                // Get file name
                paths = request.FileBaseName.Substring(0, request.FileBaseName.Length - 4);
                paths = System.IO.Path.Combine(request.FilePath, paths);
                string basePath = paths;
                //get pages
                int inputPageCount = document.DocumentPaginator.PageCount;
                // All pages are fetched from the paginator before any rendering starts.
                DocumentPage[] inputPages = new DocumentPage[inputPageCount];

                for (int i = 0; i < inputPageCount; ++i) {
                    inputPages[i] = document.DocumentPaginator.GetPage(i);
                }
                //prepare output
                outputStreams = new MemoryStream[inputPages.Count()];

                for (int i = 0; i < inputPages.Count(); i++)
                {
                    DocumentPage inputPage = inputPages[i];
                    outputStreams[i] = new MemoryStream();

                    // Each page is rendered at 96 DPI, with its pixel size cut down to whole
                    // numbers from the page size.
                    RenderTargetBitmap bmp = new RenderTargetBitmap((int)inputPage.Size.Width, (int)inputPage.Size.Height, 96.0, 96.0, PixelFormats.Default);
                    bmp.Render(inputPage.Visual);

                    PngBitmapEncoder png = new PngBitmapEncoder();
                    png.Frames.Add(BitmapFrame.Create(bmp));
                    using (MemoryStream memoryStream = new MemoryStream()) {
                        png.Save(memoryStream);
                        // Pages are numbered from 1. With base name "label.xps", the first page
                        // becomes labelPage_1.png in FilePath, and an existing file of that name
                        // is replaced.
                        paths = basePath + "Page_" + (i + 1) + ".png";
                        if (File.Exists(paths)) {
                            File.Delete(paths);
                        }
                        using (FileStream fileStream = new FileStream(paths, FileMode.Create)) {
                            // GetBuffer can be longer than the data it holds, so only
                            // memoryStream.Length bytes are written.
                            fileStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                            fileStream.Close();
                        }
                    }
                    outputStreams[i].Position = 0;
                }
                // Only the last page's path is returned, even though every page is saved.
                return paths;
            } catch (Exception ex) {
                throw ex;
            } finally {
                // The finally block closes every per-page MemoryStream, whether the loop finished
                // or threw.
                if (outputStreams != null) {
                    foreach (MemoryStream stream in outputStreams) {
                        stream.Close();
                        stream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Function draw elements inside the XPS document
        /// </summary>
        private void DrawElementsXPS(List<TemplateElement> elements, PrintItem request, ref Canvas canvas, ConsignmentLabel con,
          PieceLabel p, PrintTemplate template = null) {

            // A null or empty list draws nothing. Element types without a case here are skipped.
            if (elements != null && elements.Count > 0) {
                foreach (TemplateElement e in elements) {
                    switch (e.ElementType) {
                        case ElementType.Line:
                            DrawXPSLine(ref canvas, e);
                            break;
                        case ElementType.Rectangle:
                            DrawXPSRectangle(ref canvas, e);
                            break;
                        case ElementType.Barcode_128C:
                        case ElementType.Barcode_39:
                        case ElementType.Barcode_PDF417:
                            DrawXPSBarcodeImage(ref canvas, con, p, e, request);
                            break;
                        case ElementType.Text:
                            DrawXPSString(ref canvas, con, p, e, request.ExtendedFields);
                            break;
                        case ElementType.Combined:
                            HandleCombinedElementXPS(ref canvas, con, p, e, request.ExtendedFields);
                            break;
                        case ElementType.Region:
                            // A region is drawn only when a template is passed in. DrawXPSRegion
                            // recurses without one, so a region nested inside another region is
                            // not drawn.
                            if (template != null)
                                DrawXPSRegion(ref canvas, con, p, e, request, template);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the elements of a named template region, offset by this element's starting
        /// position.
        /// </summary>
        private void DrawXPSRegion(ref Canvas canvas, ConsignmentLabel con, PieceLabel p,  TemplateElement e, 
            PrintItem request, PrintTemplate template){
                // A blank region name, regions flagged as not specified, or an empty region list
                // all leave the canvas unchanged.
                if (!string.IsNullOrWhiteSpace(e.RegionName) && template.RegionsSpecified && template.Regions!=null && template.Regions.Count>0){
                    // Names are matched with ordinal equality, and only the first region with a
                    // matching name is used.
                    var region = template.Regions.FirstOrDefault(k => k.Name==e.RegionName);
                    if (region!=null && region.Elements!=null && region.Elements.Count>0){
                        // EnumEles is the region's own list, so the shift below changes the
                        // template's shared elements. Drawing has to sit between the shift and the
                        // shift back, so that the next piece page sees the original positions; if
                        // drawing throws, the shift back never runs.
                        List<TemplateElement> EnumEles = region.Elements;

                        //needs to modify all it's element Startingpositions
                        ModifyRegionElementsStartingPoint(ref EnumEles, e.StartingPositionX, e.StartingPositionY);

                        // No template is passed here, so regions inside this region are skipped by
                        // the dispatcher.
                        DrawElementsXPS(EnumEles, request, ref canvas, con, p);

                        //modify again the values once done
                        ModifyRegionElementsStartingPoint(ref EnumEles, e.StartingPositionX, e.StartingPositionY, false);

                    }

                }
        }

        /// <summary>
        /// Function draw a Bar code Image
        /// </summary>
        private void DrawXPSBarcodeImage(ref Canvas canvas, ConsignmentLabel con, PieceLabel p, TemplateElement e, PrintItem request) {
            // A barcode needs a non-blank first value and a specified height; without them it is
            // skipped.
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified) {

                // Get the barcode data
                string barCodeData=string.Empty;
                // GetValue resolves the element's first value against the consignment, piece and
                // extended fields, and writes the result into barCodeData.
                GetValue(con, p, request.ExtendedFields, ref barCodeData, e.Values[0]);

                // If the resolved data is blank, nothing is drawn, even though the template value
                // was not blank.
                if (!string.IsNullOrWhiteSpace(barCodeData)) {
                    bool isPDF417 = false;
                    byte[] finalImage = null;

                    switch (e.ElementType) {
                        case ElementType.Barcode_128C:
                            if (request.DocumentType == DocumentType.LABELS) {
                                // Gets thermal printer-friendly code
                                finalImage = _Utilities.GenerateBarCodeZXingCode128(barCodeData, true, true);
                            } else {
                                // Gets only data code
                                finalImage = _Utilities.GenerateBarCodeZXingCode128(barCodeData, true, false);
                            }
                            break;
                        case ElementType.Barcode_39:
                            if (request.DocumentType == DocumentType.LABELS) {
                                // Gets thermal printer-friendly code
                                finalImage = _Utilities.GenerateBarCodeZXingCode39(barCodeData, true, true);
                            } else {
                                // Gets only data code
                                finalImage = _Utilities.GenerateBarCodeZXingCode39(barCodeData, true, false);
                            }
                            break;
                        case ElementType.Barcode_PDF417:
                            // A newline is appended to the data before PDF417 encoding.
                            barCodeData = barCodeData + System.Environment.NewLine;
                            isPDF417 = true;

                            // The accent flag is set only for the LABELS document type and is
                            // passed to the PDF417 generator.
                            bool accent = false;
                            // if it's the six inch thermal use accent code gen                        
                            if (request.DocumentType == DocumentType.LABELS) {
                                accent = true;
                            }

                            int height = 0;
                            int width = 0;
                            // If width or height is not specified, the generator receives 0 for
                            // both sizes.
                            if (e.WidthSpecified && e.HeightSpecified) {
                                height = Convert.ToInt32(e.Height / XPSConversionRatio);
                                width = Convert.ToInt32(e.Width / XPSConversionRatio);
                            }

                            isPDF417 = true;
                            finalImage = _Utilities.GenerateBarCodeZXingPdf417(barCodeData, accent, width, height);
                            break;
                    }

                    // The template Y is the barcode's bottom edge, so its height is taken off to
                    // reach the top. For example, Y 500 with height 100 gives 400, which is then
                    // divided by XPSConversionRatio.
                    double RealStartY = e.StartingPositionY - e.Height;
                    double width1 = e.Width / XPSConversionRatio;
                    double height1 = e.Height / XPSConversionRatio;
                    // Vertical values here are also divided by XPSConversionRatio; one ratio
                    // serves both axes on the XPS side.
                    double top = RealStartY / XPSConversionRatio;
                    double left = e.StartingPositionX / XPSConversionRatio;

                    RotationType rotate = RotationType.ZeroDegrees;
                    if (e.RotationTypeSpecified) {
                        rotate = e.RotationType;

                        // ApplyRotation turns the panel about its top-left corner. For quarter
                        // turns the anchor moves right by half the width and up by half the height
                        // before rotation. DrawXPSImage adjusts this further for PDF417.
                        if (rotate == RotationType.NinetyDegrees || rotate == RotationType.TwoHundredSeventyDegrees) {
                            left += width1 / 2;
                            top -= height1 / 2;
                        }
                    }

                    // The image generated by the case that matched above is handed over together
                    // with the rotation and the PDF417 flag, which changes how DrawXPSImage sizes
                    // and places it.
                    DrawXPSImage(ref canvas, finalImage, left, top, width1, height1, rotate, isPDF417);
                }
            }
        }

        /// <summary>
        /// Handles combined elements by drawing a rectangle
        /// and writing text onto it.
        /// </summary>
        private void HandleCombinedElementXPS(ref Canvas canvas, ConsignmentLabel con, PieceLabel p,
            TemplateElement e, List<PrintItemExtendedField> extendedFields) {

            // A combined element needs a rectangle definition, at least one value and a real font;
            // otherwise nothing is drawn.
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE) {
                string value = string.Empty;
                bool isHighlighted = false;

                // Build value
                BuildStringValue(con, p, e, extendedFields, ref value, ref isHighlighted);

                // If value is valid draw the text
                if (!string.IsNullOrWhiteSpace(value)) {
                    // Drawcall
                    if (isHighlighted || (e.PrintReversedSpecified && e.PrintReversed)) {
                        // The black box is added to the canvas before the text. Later canvas
                        // children paint over earlier ones, so the white text shows on top of it.
                        // The box is skipped if the rectangle's size is not specified.
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified) {
                            XPSDrawRectangle(ref canvas, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY,
                                e.Rectangle.Width, e.Rectangle.Height);
                        }
                        XPSDrawString(ref canvas, e, value, isHighlighted);
                    } else {
                        // Without reverse or highlight, only the black text is drawn and no box is
                        // added.
                        XPSDrawString(ref canvas, e, value, isHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// Function draw a string inside the XPS document
        /// </summary>
        private void DrawXPSString(ref Canvas canvas, ConsignmentLabel con, PieceLabel p, TemplateElement e, 
            List<PrintItemExtendedField> extendedFields) {
            // Unlike the combined element, the built value is not checked for blank here, so an
            // empty TextBlock can be added.
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE) {
                string value = string.Empty;
                bool isHighlighted = false;

                // Build value
                BuildStringValue(con, p, e, extendedFields, ref value, ref isHighlighted);

                // Drawcall
                XPSDrawString(ref canvas, e, value, isHighlighted);
            }
        }

        /// <summary>
        /// Internal command to draw a string in XPS
        /// </summary>
        private void XPSDrawString(ref Canvas canvas, TemplateElement e, string value, bool isHighlighted) {

            // Get font data: face, size and style
            string fontFace = e.Font.ToString().Split('_')[0];
            // The point size is converted to device units as size / 72 × DPI. With a DPI of 96, a
            // 12 point font becomes 16.
            double fontSize = (Convert.ToDouble(e.Font.ToString().Split('_')[1]) / 72) * DPI;
            string fontStyle = e.Font.ToString().Split('_')[2];

            // The converted Y is treated as the text's bottom, and the font size is taken off to
            // get the top. For example, a converted Y of 200 with size 16 gives a top of 184.
            double top = e.StartingPositionY / XPSConversionRatio - fontSize;
            double left = e.StartingPositionX / XPSConversionRatio;

            FontStyle fontType = FontStyles.Normal;
            FontWeight fontWidth = FontWeights.Normal;

            // The style text is compared without regard to case. BOLD, ITALIC and UNDERLINE each
            // apply on their own, and any other style leaves the text normal.
            if (fontStyle.ToUpper() == "BOLD") {
                fontWidth = FontWeights.Bold;
            }
            if (fontStyle.ToUpper() == "ITALIC") {
                fontType = FontStyles.Italic;
            }

            SolidColorBrush fontColor = Brushes.Black;

            // The text panel's background is transparent, so any black box behind it shows
            // through.
            SolidColorBrush backgroundColor = Brushes.Transparent;
            if ((e.PrintReversedSpecified && e.PrintReversed) || isHighlighted) {
                fontColor = Brushes.White;
            }

            TextBlock text = new TextBlock();
            text.FontFamily = new System.Windows.Media.FontFamily(fontFace);
            text.FontStyle = fontType;
            text.FontWeight = fontWidth;
            text.Foreground = fontColor;
            text.FontSize = fontSize;
            text.Text = value;

            if (fontStyle.ToUpper() == "UNDERLINE") {
                text.TextDecorations.Add(TextDecorations.Underline);
            }

            // The TextBlock is wrapped in a DockPanel so that positioning and rotation act on the
            // panel as a whole.
            DockPanel dockStr = new DockPanel();
            dockStr.Children.Add(text);
            DockPanel.SetDock(text, Dock.Top);
            dockStr.Background = backgroundColor;
            canvas.Children.Add(dockStr);
            Canvas.SetLeft(dockStr, left);
            Canvas.SetTop(dockStr, top);

            // apply rotation
            if (e.RotationTypeSpecified) {
                if (e.RotationType != RotationType.ZeroDegrees) {
                    ApplyRotation(e.RotationType, dockStr);
                }
            }

        }

        /// <summary>
        /// Draw a Line inside a XPS document
        /// </summary>
        private void DrawXPSLine(ref Canvas canvas, TemplateElement e) {
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified) {

                double width = e.Width / XPSConversionRatio;
                double newHeight = (e.EndingPositionY - e.StartingPositionY) / XPSConversionRatio;
                double newWidth = (e.EndingPositionX - e.StartingPositionX) / XPSConversionRatio;
                double startingPositionY = e.StartingPositionY / XPSConversionRatio;
                double startingPositionX = e.StartingPositionX / XPSConversionRatio;

                Line line = new Line();
                line.X1 = 0;
                line.Y1 = 0;
                // Stroke thickness is the template width divided by XPSConversionRatio, the same
                // ratio used for positions.
                line.StrokeThickness = width;
                line.X2 = newWidth;
                line.Y2 = newHeight;
                line.Stroke = Brushes.Black;

                DockPanel dockStr = new DockPanel();
                dockStr.Children.Add(line);
                DockPanel.SetDock(line, Dock.Top);
                canvas.Children.Add(dockStr);
                Canvas.SetLeft(dockStr, startingPositionX);
                Canvas.SetTop(dockStr, startingPositionY);
            }
        }

        /// <summary>
        /// Function that draws a rectangle in the XPS document
        /// </summary>
        private void DrawXPSRectangle(ref Canvas canvas, TemplateElement e) {
            // A rectangle is drawn only when both width and height are specified.
            if (e.WidthSpecified && e.HeightSpecified) {
                XPSDrawRectangle(ref canvas, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
            }
        }

        /// <summary>
        /// Internal command that draws a rectangle
        /// </summary>
        private void XPSDrawRectangle(ref Canvas canvas, int startX, int startY, int width, int height) {
            // The template Y is the bottom edge; subtracting the height gives the top, as on the
            // PDF side.
            int realStartY = startY - height;
            Rectangle rect = new Rectangle();
            rect.Width = width / XPSConversionRatio;
            rect.Height = height / XPSConversionRatio;
            // Fill and stroke are both black, giving the solid box that reversed text sits on.
            rect.Fill = Brushes.Black;
            rect.Stroke = Brushes.Black;

            DockPanel dockStr = new DockPanel();
            dockStr.Children.Add(rect);
            DockPanel.SetDock(rect, Dock.Top);
            canvas.Children.Add(dockStr);
            Canvas.SetLeft(dockStr, startX / XPSConversionRatio);
            Canvas.SetTop(dockStr, realStartY / XPSConversionRatio);
        }

        /// <summary>
        /// Internal command that draws an image
        /// </summary>
        private void DrawXPSImage(ref Canvas canvas, byte[] imageBytes, double left, double top, double width, double height,
            RotationType rotate = RotationType.ZeroDegrees, bool isPDF417 = false) {

            // The image bytes are decoded into a BitmapImage. OnLoad caching reads the whole
            // stream during EndInit, which lets the MemoryStream be disposed when the using block
            // ends, and Freeze then makes the bitmap unchangeable.
            var imageURI = new BitmapImage();
            using (var ms = new MemoryStream(imageBytes)) {
                ms.Position = 0;
                imageURI.BeginInit();
                imageURI.CreateOptions = BitmapCreateOptions.None;
                imageURI.CacheOption = BitmapCacheOption.OnLoad;
                imageURI.UriSource = null;
                imageURI.StreamSource = ms;

                // Non-PDF417 images are decoded straight to the target size. PDF417 images keep
                // their generated resolution and are scaled by the Image control.
                if (!isPDF417) {
                    imageURI.DecodePixelHeight = Convert.ToInt32(height);
                    imageURI.DecodePixelWidth = Convert.ToInt32(width);
                }

                imageURI.EndInit();
                imageURI.Freeze();
            }

            var image = new Image();
            // High-quality scaling is applied to the resampling the Image control does when
            // display size and bitmap size differ.
            RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
            image.Source = imageURI;

            if (!isPDF417) {
                image.Width = width;
                image.Height = height;
            } else {

                // PDF417 images are enlarged to 1.5 times the width and 1.25 times the height; a
                // width of 100 and height of 40 become 150 and 50.
                image.Width = width * 1.5;
                image.Height = height * 1.25;

         
                if (rotate == RotationType.NinetyDegrees || rotate == RotationType.TwoHundredSeventyDegrees) {
                    // For rotated PDF417 the caller's half-width shift is replaced by an offset of
                    // 1.375 times the width from the element's left edge. The top is raised by 1.5
                    // times the already enlarged image height.
                    left += width * 1.375 - width / 2;
                    // As a worked case, width 100 gives left += 137.5 − 50 = 87.5, and height 40
                    // gives an enlarged height of 50, so top is reduced by 75.
                    top -= (image.Height * 1.5);
                }
            }

            // Draw on canvas inside a dock panel
            DockPanel dockStr = new DockPanel();
            dockStr.Children.Add(image);
            DockPanel.SetDock(image, Dock.Top);
            canvas.Children.Add(dockStr);
            Canvas.SetLeft(dockStr, left);
            Canvas.SetTop(dockStr, top);
            // The whole panel is rotated, so the image turns together with its position offsets.
            if (rotate != RotationType.ZeroDegrees) {
                ApplyRotation(rotate, dockStr);
            }
        }
        #endregion

        /// <summary>
        /// Rotates a DockPanel to a specific angle
        /// </summary>
        /// <param name="rt">Enum of 90, 180 and 270 to determine how much to rotate the DockPanel</param>
        /// <param name="ct">DockPanel in which is going to be rotated</param>
        private void ApplyRotation(RotationType rt, DockPanel ct) {
            // Maps the rotation enum to degrees. Any value without a case stays at 0, and no
            // transform is applied.
            int r = 0;
            switch (rt) {
                case RotationType.NinetyDegrees:
                    r = 90;
                    break;
                case RotationType.OneHundredEightyDegrees:
                    r = 180;
                    break;
                case RotationType.TwoHundredSeventyDegrees:
                    r = 270;
                    break;
                case RotationType.ZeroDegrees:
                    r = 0;
                    break;
            }

            // For zero degrees the panel's existing RenderTransform is left untouched.
            if (r > 0) {
                RotateTransform transform = new System.Windows.Media.RotateTransform(r);
                // A RotateTransform with no centre turns the panel about its top-left corner, and
                // positive angles turn clockwise in WPF.
                ct.RenderTransform = transform;
            }
        }

        /// <summary>
        /// Get transformation matrix to scale Document to fiting paper size
        /// </summary>
        /// <param name="docType">Type of document determine paper size</param>
        /// <returns>Transform Matrix</returns>
        private System.Windows.Media.ScaleTransform ScaleDocumentXPS(DocumentType docType) {
            // Builds a uniform scale for the document type, centred on the point
            // GetTransformCenter returns.
            System.Windows.Media.ScaleTransform transform = new ScaleTransform();
            // decrease printable area by margins:
            double rate = 0.47;
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point transformCenter = GetTransformCenter(docType);
            System.Drawing.Size paperSize = GetPaperSize(docType);
            System.Drawing.Size printableSize = GetPrintableSize(paperSize, docType);

            // CONNOTE, INVOICE, ADDRESSLABEL and ERRORDOCUMENT keep the fixed rate set above.
            // Every other type derives its rate from the printable and paper sizes.
            switch (docType) {
                case DocumentType.CONNOTE:
                case DocumentType.INVOICE:
                case DocumentType.ADDRESSLABEL:
                case DocumentType.ERRORDOCUMENT:
                    break;
                default:
                    // The larger of the height ratio and the width ratio is used. For paper
                    // 400×600 and printable 380×560, the ratios are 0.933 and 0.95, so the rate is
                    // 0.95.
                    rate = (double)printableSize.Height / (double)paperSize.Height;
                    if (rate < (double)printableSize.Width / (double)paperSize.Width) {
                        rate = (double)printableSize.Width / (double)paperSize.Width;
                    }
                    break;
            }

            // Both axes use the same rate, so the aspect ratio is kept while scaling about the
            // computed centre.
            transform = new ScaleTransform(rate, rate, transformCenter.X, transformCenter.Y);
            return transform;
        }

        /// <summary>
        /// Calculate offset to move transform center
        /// </summary>
        /// <param name="docType">type of document that determines the paper size to measure offset</param>
        /// <returns>origin X, Y coordinates</returns>
        private PELVAVIO.Shipping.BusinessObjects.Print.Template.Point GetTransformCenter(DocumentType docType) {
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point origin = new PELVAVIO.Shipping.BusinessObjects.Print.Template.Point();
            origin.X = 0;
            origin.Y = 0;

            System.Drawing.Size paperSize = GetPaperSize(docType);
            System.Drawing.Size printableSize = GetPrintableSize(paperSize, docType);
            // Each centre coordinate is twice the gap between paper and printable size on that
            // axis. A paper width of 400 with a printable width of 380 gives an X of 40.
            origin.X = (paperSize.Width - printableSize.Width) * 2;
            origin.Y = (paperSize.Height - printableSize.Height) * 2;

            // Both GetPaperSize and GetPrintableSize are called again here, so the result follows
            // whatever they return for the given document type.
            return origin;
        }
    }
}
